/*
 * Builds and edits a roof surface from two marker sets, cubes in aKonek/vecKonek and spheres in
 * aKraj/vecKraj, each row indexed by numRoof. Update reads Main and Menu state every frame and
 * routes to mouse placement, dragging, default creation, resizing or reloading, then writes
 * vecRoof and vecRoofAng to this object's transform. Neighbour tables link each sphere to two
 * spheres and one cube. DrawLineKraj turns those links into edge objects and lineKrajBegin/End,
 * and DrawTriangles turns the edges into the cover mesh and roofArea. Several routines lower the
 * point counts to last indices around CalcNear4Point, whose loops are inclusive.
 */
using SimpleFileBrowser;
using System.Collections;
using System;
using UnityEngine;

public class Roof : MonoBehaviour
{
    /// <summary>
    /// Yaw in degrees of the ridge cylinder last drawn or rebuilt; CreatePointsValmovaya adds 90 to
    /// it to place the four spheres beside the ridge.
    /// </summary>
    private float angleLine;
    /// <summary>
    /// Set when house size, wall width or base height changed; tells ResizeRoof to derive the roof
    /// size from the house instead of keeping Main's roof size.
    /// </summary>
    private bool fChangeWall;
    /// <summary>
    /// Guards the one-time creation of the cover object, its mesh and its collider inside
    /// DrawTriangles.
    /// </summary>
    private bool fFirstEnter;
    /// <summary>
    /// Makes the master menu redraw the mesh once after Main.fPriceReadComplete turns true.
    /// </summary>
    private bool fFirstEnterLoadTexture;
    private int floorMaxPrev;
    /// <summary>
    /// Last floor number acted on; compared with Main.numFloor in work mode and with
    /// Main.numFloorMax in master mode, where -1 marks it as unset.
    /// </summary>
    private int floorPrev;
    private bool fMouseDown;
    private float height;
    /// <summary>
    /// Sum of the floor heights, the base from which CreateRoofValmovaya and ResizeRoof place the
    /// eaves at height0 - roofDown and the ridge at height0 plus the roof height.
    /// </summary>
    public static float height0;
    /// <summary>
    /// Cached house size, compared with Main on every master-menu frame to detect a change that
    /// starts ResizeRoof.
    /// </summary>
    private float houseLenght;
    private float houseWidth;
    /// <summary>
    /// Menu type seen in the previous frame, so Update can detect a switch from menuMaster to
    /// menuWork.
    /// </summary>
    private string menuType;
    private float roofDown;
    /// <summary>
    /// Material given to the cover mesh; DrawTriangles sets its _MainTex from Menu.texRoof on every
    /// redraw.
    /// </summary>
    public Material matRoof;
    /// <summary>
    /// Running minimum for the nearest-neighbour searches, reset to 400000 before each search so
    /// any real distance in the scene is smaller.
    /// </summary>
    private float rNear;
    /// <summary>
    /// Fixed end of the ridge line while it is drawn or dragged; the other end follows
    /// Camera1.vecPoint.
    /// </summary>
    private Vector3 vecKonekDown;
    private Vector3 vecAngle;
    /// <summary>
    /// Scratch midpoint shared by all the line-placing code.
    /// </summary>
    private Vector3 vecLine;
    private Vector3 vecScale;
    /// <summary>
    /// Position that Update writes to this object's transform each frame unless the operation is
    /// show.
    /// </summary>
    public static Vector3 vecRoof;
    /// <summary>
    /// Euler angles Update writes to this object each frame; Vertical sets a 90 degree roll so the
    /// object stands upright along an edge.
    /// </summary>
    public static Vector3 vecRoofAng;
    private float wallWidth;
    /// <summary>
    /// Object created by DrawTriangles that carries the roof mesh, its renderer and a trigger
    /// collider; it is kept at the world origin, so mesh vertices are world positions.
    /// </summary>
    private GameObject cover;
    private Mesh mesh;
    private MeshFilter meshFilter;
    private MeshRenderer meshRenderer;
    private MeshCollider meshCollider;
    /// <summary>
    /// Counts of cubes and spheres per roof row; these arrays hold 11 entries but the point arrays
    /// have only roofMax rows, so numRoof must stay below roofMax.
    /// </summary>
    public static int[] numKonekPoint = new int[11];
    public static int numKonekPointPrev = 0;
    public static int[] numKrajPoint = new int[11];
    public static int numKrajPointPrev = 0;

    /// <summary>
    /// Index of the marker being dragged, in aKonek when fMoveKonek is set and in aKraj when
    /// fMoveKraj is set.
    /// </summary>
    public static int numMove = 0;

    public static int numRoof = 1;
    public static int numRoofMax = 1;

    #region --Point and Line--
    static int pointMax = 8; //количество точек на одну крышу 2(конек) + 2(скаты) + 4(углы)
    static int roofMax = 3; //максимальное количество крыш
    /// <summary>
    /// Cube markers per roof row; indices 0 and 1, 2 and 3 and so on form ridge pairs, and each
    /// pair has one cylinder in line at its pair number.
    /// </summary>
    GameObject[, ] aKonek = new GameObject[roofMax, pointMax];
    /// <summary>
    /// Sphere markers per roof row; their positions become the first vertices of the mesh in
    /// DrawTriangles.
    /// </summary>
    GameObject[, ] aKraj = new GameObject[roofMax, pointMax];
    /// <summary>
    /// Offset that CreateRoof2Skatnaya uses as the start of its ridge.
    /// </summary>
    public static Vector3[] aBasePoint = new Vector3[roofMax];

    public static bool[] afPointNear = new bool[pointMax];

    /// <summary>
    /// For sphere i, the index of the nearest other sphere; together with aPointNearMore it defines
    /// the two edges drawn from i.
    /// </summary>
    public static int[] aPointNearLess = new int[pointMax];

    /// <summary>
    /// For sphere i, the nearest sphere other than aPointNearLess[i].
    /// </summary>
    public static int[] aPointNearMore = new int[pointMax];

    /// <summary>
    /// For sphere i, the mesh vertex index of its nearest cube: cube j is stored as j plus the
    /// sphere count because DrawTriangles lists all spheres before the cubes.
    /// </summary>
    public static int[] aPointNearKonek = new int[pointMax];

    /// <summary>
    /// For cube i, the index of the other cube in its ridge pair.
    /// </summary>
    public static int[] aPointNearKonekKonek = new int[pointMax];

    /// <summary>
    /// Together with Main.fLoad requests LoadRoof; Update clears it so the load starts once.
    /// </summary>
    public static bool fLoadRoof = false;

    /// <summary>
    /// Which marker set is being dragged; FindMovePoint sets both flags and MovePoint reads them.
    /// </summary>
    public static bool fMoveKonek = false;

    public static bool fMoveKraj = false;

    /// <summary>
    /// While set in mod mode and nothing is dragged yet, FindMovePoint looks for the marker named
    /// by Camera1.nameBlock.
    /// </summary>
    public static bool fMovePoint = false;

    public static bool fMovePointKraj = false;

    public static bool fShowRoof = true;

    /// <summary>
    /// Sphere index at the first end of edge k, written by DrawLineKraj and read by DrawTriangles
    /// and Vertical.
    /// </summary>
    public static int[, ] lineKrajBegin = new int[roofMax, pointMax];

    /// <summary>
    /// Sphere index at the other end of edge k.
    /// </summary>
    public static int[, ] lineKrajEnd = new int[roofMax, pointMax];

    /// <summary>
    /// Alpha of the white marker colour set by OpacityDimension.
    /// </summary>
    float alpha = 0.3f;
    public Color colorFon = new Color(0.2f, 0.5f, 0.6f, 0.5f);
    /// <summary>
    /// Cylinders drawn between ridge pairs, indexed by pair number.
    /// </summary>
    GameObject[, ] line = new GameObject[roofMax, pointMax];
    /// <summary>
    /// Sphere primitives stretched into edges; DrawLineKraj fills them in edge order, which need
    /// not match sphere order.
    /// </summary>
    GameObject[, ] lineKraj = new GameObject[roofMax, pointMax];
    /// <summary>
    /// Last roof material index drawn; a change in Menu.typeMaterialRoof triggers DrawTriangles.
    /// </summary>
    private int matPrev = 1;

    /// <summary>
    /// Cached roof sizes; only index 1 is ever compared with Main.
    /// </summary>
    private float[] aRoofHeight = new float[10];
    private float[] aRoofWidth = new float[10];
    private float[] aRoofLength = new float[10];

    /// <summary>
    /// Surface area summed by DrawTriangles, one Heron's-formula term per face; the duplicate back
    /// faces add nothing.
    /// </summary>
    public static float roofArea = 0;
    /// <summary>
    /// Marker scale outside roof editing; scalePointWork is the larger scale used on floor 10.
    /// </summary>
    public static Vector3 scalePointMaster = new Vector3(0.01f, 0.01f, 0.01f);
    public static Vector3 scalePointWork = new Vector3(0.5f, 0.5f, 0.5f);
    /// <summary>
    /// Cross-section of the edge objects; their length goes into the y scale instead.
    /// </summary>
    Vector3 scaleLine = new Vector3(0.01f, 0.01f, 0.01f);

    /// <summary>
    /// Number of edges drawn by the last DrawLineKraj; bounds the edge search in Vertical.
    /// </summary>
    private int[] numLineKraj = new int[11];

    /// <summary>
    /// Index of the ridge cylinder currently drawn or moved, equal to the cube count or dragged
    /// cube index divided by two.
    /// </summary>
    private int[] numLineKonek = new int[11];
    /// <summary>
    /// Snap factor: dragged markers are rounded to multiples of 1/round, so with 5 a coordinate of
    /// 1.37 becomes round(6.85)/5 = 1.4.
    /// </summary>
    private float round = 5;

    /// <summary>
    /// Operation seen in the previous frame, used to redraw once on entering show.
    /// </summary>
    private string operationPrev = "-";
    /// <summary>
    /// Euler angles of each edge and ridge object after orienting; Vertical reads their y values.
    /// </summary>
    Vector3[, ] vecLineRotateKraj = new Vector3[roofMax, pointMax];
    Vector3[, ] vecLineRotateKonek = new Vector3[roofMax, pointMax];
    /// <summary>
    /// Positions of cubes and spheres that the neighbour searches read; MovePoint copies each
    /// dragged marker's snapped position back here.
    /// </summary>
    public static Vector3[,] vecKonek = new Vector3[roofMax, pointMax];
    public static Vector3[,] vecKraj = new Vector3[roofMax, pointMax];
    /// <summary>
    /// Clicks at or above this screen height are ignored by CreatePoints.
    /// </summary>
    int MenuHeight = Screen.height - 95;

    bool[] fTriangle = new bool[10];
    #endregion
    void Start()
    {
        // In master mode floorPrev is forced to -1 so it differs from any real floor number and
        // the first comparison in Update fires.
        floorPrev = Main.numFloor;
        floorMaxPrev = Main.numFloorMax;
        if (Menu.sMenutype == "menuMaster")
        {
            floorPrev = -1;
        }

        // Tints this object's own renderer, which is separate from the cover mesh.
        GetComponent<Renderer>().material.SetColor("_Color", colorFon);
        CalcHeightRoof();

        menuType = Menu.sMenutype;
    }

    // Update is called once per frame

    void Update()
    {
        // All roof work is skipped while Main.fSiteRoof is false, including the transform writes
        // at the end.
        if (Main.fSiteRoof)
        {

            // Floor number 10 is roof editing: only here are markers enlarged, the mesh redrawn on
            // a material change, CalcHeightRoof checked every frame and, in the work menu, mouse
            // placement handled.
            if (Main.numFloor == 10)
            {
                // On entering floor 10 in the work menu the markers switch to the work scale once,
                // guarded by floorPrev.
                if (floorPrev != Main.numFloor && Menu.sMenutype == "menuWork")
                {
                    floorPrev = Main.numFloor;
                    OpacityDimension();
                }
                if (matPrev != Menu.typeMaterialRoof)
                {
                    matPrev = Menu.typeMaterialRoof;
                    DrawTriangles();
                }

                CalcHeightRoof();
                if (Menu.sMenutype == "menuWork") CreatePoints();
            }
            else
            {
                // Off floor 10 the object is sent to y -30 through vecRoof, which is applied below
                // unless in show.
                vecRoof = new Vector3(0, -30, 0);
                // && binds tighter than ||, so this fires when the floor changed in the work menu,
                // or when the previous frame was the master menu and this one is work.
                if (floorPrev != Main.numFloor && Menu.sMenutype == "menuWork" || menuType == "menuMaster" && Menu.sMenutype == "menuWork")
                {
                    menuType = Menu.sMenutype;
                    floorPrev = Main.numFloor;
                    OpacityDimension();
                    DrawTriangles();
                }
            }

            // Updated after both comparisons above, so they saw the previous frame's value.
            menuType = Menu.sMenutype;

            if (Main.operation == "add" || Main.operation == "show")
            {
                vecRoofAng = new Vector3(0, 0, 0);
            }
            // Dragging happens only in mod mode on floor 10; a marker is picked on one frame and
            // moved on later ones.
            if (Main.operation == "mod" && Main.numFloor == 10)
            {
                // Picking runs only while nothing is being dragged, so the chosen marker stays
                // fixed for the whole drag.
                if (!fMoveKonek && !fMoveKraj && fMovePoint)
                {
                    FindMovePoint();
                }
                // Each frame of a drag moves the marker, redraws its lines and rebuilds the mesh.
                if (fMoveKonek || fMoveKraj)
                {
                    MovePoint();
                    DrawTriangles();
                }
                // typeDirect 0 is the vertical move, where Vertical stands this object upright
                // along an edge; otherwise it stays flat.
                if (Menu.typeDirect == 0)
                {
                    Vertical();
                }
                else
                {
                    vecRoofAng = Vector3.zero;
                }
            }

            // Main's sizes are cached, the flag cleared so creation starts once, and DeleteRoof
            // runs before the coroutine so the previous markers are gone.
            if (Main.fCreateRoof) //when apply first button create roof
            {
                houseLenght = Main.houseLenght;
                houseWidth = Main.houseWidth;
                aRoofWidth[1] = Main.aRoofWidth[1];
                aRoofLength[1] = Main.aRoofLength[1];
                aRoofHeight[1] = Main.aRoofHeight[1];
                roofDown = Main.roofDown;
                Main.fCreateRoof = false;
                DeleteRoof();
                StartCoroutine(CreateRoofValmovaya());
            }
            // In the master menu the roof follows Main's sizes: three checks below start
            // ResizeRoof, each with its own fChangeWall setting.
            if (Menu.sMenutype == "menuMaster")
            {
                floorPrev = -1;
                CalcHeightRoof();

                // A house, wall or base-height change makes ResizeRoof size the roof from the
                // house, e.g. house length 12 and wall 0.4 give roof length 13.4.
                if (houseLenght != Main.houseLenght || houseWidth != Main.houseWidth || wallWidth != Main.wallWidth || height0 != Main.aRoofHeight0[1])
                {
                    fChangeWall = true;
                    houseLenght = Main.houseLenght;
                    houseWidth = Main.houseWidth;
                    wallWidth = Main.wallWidth;
                    height0 = Main.aRoofHeight0[1];
                    StartCoroutine(ResizeRoof());
                }
                // A roof-size change keeps Main's roof sizes as entered.
                if (aRoofWidth[1] != Main.aRoofWidth[1] || aRoofLength[1] != Main.aRoofLength[1] || aRoofHeight[1] != Main.aRoofHeight[1] || roofDown != Main.roofDown)
                {
                    fChangeWall = false;
                    aRoofWidth[1] = Main.aRoofWidth[1];
                    aRoofLength[1] = Main.aRoofLength[1];
                    aRoofHeight[1] = Main.aRoofHeight[1];
                    roofDown = Main.roofDown;
                    StartCoroutine(ResizeRoof());
                }
                // floorPrev was set to -1 just above, so this check passes on every master-menu
                // frame unless Main.numFloorMax is -1, starting ResizeRoof again each frame.
                if (floorPrev != Main.numFloorMax)
                {
                    floorPrev = Main.numFloorMax;
                    fChangeWall = false;
                    aRoofWidth[1] = Main.aRoofWidth[1];
                    aRoofLength[1] = Main.aRoofLength[1];
                    aRoofHeight[1] = Main.aRoofHeight[1];
                    roofDown = Main.roofDown;
                    StartCoroutine(ResizeRoof());
                }
                if (!fFirstEnterLoadTexture && Main.fPriceReadComplete)
                {
                    fFirstEnterLoadTexture = true;
                    DrawTriangles();
                }
            }
            // DeleteRoof zeroes vecKonek, vecKraj and the neighbour tables before LoadRoof starts,
            // so the rebuild is right only for data written after this point, which LoadRoof waits
            // for through Main.fLoadData.
            if (Main.fLoad && fLoadRoof) //when you open a file
            {
                fLoadRoof = false;
                DeleteRoof();
                StartCoroutine(LoadRoof());
            }
            // In show the object goes to y -100, and the mesh is redrawn only on the frame the
            // operation switches to show.
            if (Main.operation == "show")
            {
                transform.position = new Vector3(0, -100, 0);
                if (operationPrev != Main.operation)
                {
                    OpacityDimension();
                    DrawTriangles();
                }
            }
            else
            {
                transform.position = vecRoof;
            }

            operationPrev = Main.operation;
            // Angles are written every frame from vecRoofAng, so any rotation set on this
            // transform elsewhere lasts only until the next Update.
            transform.eulerAngles = vecRoofAng;
        }
        
    }
    void CreatePoints()
    {
        // Points are placed only in add mode; presses within the left 120 pixels or at or above
        // MenuHeight are ignored.
        if (Main.operation == "add")
        {
            if (Input.GetKeyDown(KeyCode.Mouse0) && (Input.mousePosition.x > 120) && (Input.mousePosition.y < MenuHeight))
            {
                fMouseDown = true;
                // typeRoof 1 or 10 places a cube on press, up to four cubes, that is two ridge
                // pairs.
                if (Menu.typeRoof == 1 || Menu.typeRoof == 10)
                {
                    if (numKonekPoint[numRoof] < 4)
                    {
                        aKonek[numRoof, numKonekPoint[numRoof]] = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        aKonek[numRoof, numKonekPoint[numRoof]].transform.position = Camera1.vecPoint;
                        aKonek[numRoof, numKonekPoint[numRoof]].transform.localScale = scalePointMaster;
                        aKonek[numRoof, numKonekPoint[numRoof]].layer = Main.layerRoofBlock;
                        aKonek[numRoof, numKonekPoint[numRoof]].name = "aKonek" + numKonekPoint[numRoof];
                        // The press point is the fixed end for the drag below; the partner index
                        // points to the next cube, which the release creates.
                        vecKonekDown = Camera1.vecPoint;
                        vecKonek[numRoof, numKonekPoint[numRoof]] = aKonek[numRoof, numKonekPoint[numRoof]].transform.position;
                        aPointNearKonekKonek[numKonekPoint[numRoof]] = numKonekPoint[numRoof] + 1;

                        numKonekPoint[numRoof]++;
                        numLineKonek[numRoof] = Convert.ToInt16(numKonekPoint[numRoof] / 2);
                        line[numRoof, numLineKonek[numRoof]] = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                        line[numRoof, numLineKonek[numRoof]].layer = Main.layerRoofLine;
                        line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90, 0, 0);
                    }
                }
                // typeRoof 2 adds one sphere at the click and links it into the outline through
                // CalcNear1Point before the edges and mesh are redrawn.
                if (Menu.typeRoof == 2)
                {
                    vecKraj[numRoof, numKrajPoint[numRoof]] = Camera1.vecPoint;
                    AddKrajPoint();
                    CalcNear1Point();
                    numKrajPoint[numRoof]++; // новая точка - в счете до рисования (CalcNear1Point считает ее так)
                    DrawLineKraj();
                    DrawTriangles();
                }
            }
            // While the button is held, the open ridge cylinder stretches from the press point to
            // the mouse.
            if (Menu.typeRoof == 1)
            {

                if (Input.GetKey(KeyCode.Mouse0) && (Input.mousePosition.x > Camera1.mouseBorderLeft) && (Input.mousePosition.y < Camera1.mouseBorderUp))
                {
                    Vector3 forwardRoof = transform.forward;

                    // The cylinder sits at the midpoint of the drag but at the mouse height.
                    vecLine = (vecKonekDown + Camera1.vecPoint) / 2;
                    line[numRoof, numLineKonek[numRoof]].transform.position = new Vector3(vecLine.x, Camera1.vecPoint.y, vecLine.z);
                    Vector3 vecDirect = (vecKonekDown - Camera1.vecPoint).normalized;

                    float directionDot = Vector3.Dot(vecDirect, transform.forward);
                    angleLine = Vector3.Angle(forwardRoof, Camera1.vecPoint - vecKonekDown);
                    // The two clauses together cover every z, so the angle is negated exactly when
                    // the direction's x is zero or positive.
                    if ((vecDirect.x >= 0 && vecDirect.z <= 0) || (vecDirect.x >= 0 && vecDirect.z >= 0))
                    {
                        angleLine = -angleLine;
                    }
                    line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90, angleLine, 0);
                    // Unity's cylinder primitive is two units tall, so half the distance as y
                    // scale spans the full gap.
                    line[numRoof, numLineKonek[numRoof]].transform.localScale = new Vector3(0.1f, Vector3.Distance(vecKonekDown, Camera1.vecPoint) / 2, 0.1f);

                }
            }
            if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                // Release makes the second cube of a pair only while fewer than two cubes are
                // counted, so only the first ridge gets its second cube this way.
                if (fMouseDown && Menu.typeRoof == 1 && numKonekPoint[numRoof] < 2)
                {
                    aKonek[numRoof, numKonekPoint[numRoof]] = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    aKonek[numRoof, numKonekPoint[numRoof]].transform.position = Camera1.vecPoint;
                    aKonek[numRoof, numKonekPoint[numRoof]].transform.localScale = scalePointMaster;
                    aKonek[numRoof, numKonekPoint[numRoof]].layer = Main.layerRoofBlock;
                    aKonek[numRoof, numKonekPoint[numRoof]].name = "aKonek" + numKonekPoint[numRoof];
                    vecKonek[numRoof, numKonekPoint[numRoof]] = aKonek[numRoof, numKonekPoint[numRoof]].transform.position;
                    aPointNearKonekKonek[numKonekPoint[numRoof]] = numKonekPoint[numRoof] - 1;
                    print("GetKeyUp");

                    // A ridge shorter than one unit is discarded; the released cube was never
                    // counted, so one decrement removes the pressed cube from the count.
                    if (Vector3.Distance(aKonek[numRoof, numKonekPoint[numRoof]].transform.position, aKonek[numRoof, numKonekPoint[numRoof] - 1].transform.position) < 1)
                    {
                        Destroy(aKonek[numRoof, numKonekPoint[numRoof]]);
                        Destroy(aKonek[numRoof, numKonekPoint[numRoof] - 1]);
                        Destroy(line[numRoof, numLineKonek[numRoof]].gameObject);
                        numKonekPoint[numRoof]--;
                        numLineKonek[numRoof]--;
                    }
                    else
                    {
                        // Otherwise the released cube is counted and CreatePointsValmovaya adds
                        // four spheres around the pair.
                        numKonekPoint[numRoof]++;
                        StartCoroutine(CreatePointsValmovaya());
                    }

                }
                // Every release clears the press flag and redraws the mesh, even when nothing was
                // placed.
                fMouseDown = false;
                DrawTriangles();
            }
        }
    }
    /// <summary>
    /// Recomputes the neighbour tables for every sphere with inclusive loops, so callers first set
    /// numKrajPoint and numKonekPoint to the last index, not the count. For a rectangle with sides
    /// 6 and 10, each corner's nearest is the corner 6 away and the second the corner 10 away,
    /// never the diagonal, so the links trace the outline. Ties keep the lower index because the
    /// comparison is strict.
    /// </summary>
    void CalcNear4Point()
    {
        float distance = 400000;

        aPointNearLess[0] = 0;
        afPointNear[0] = true;
        for (int i = 0; i <= numKrajPoint[numRoof]; i++)
        {
            rNear = 400000;
            for (int j = 0; j <= numKrajPoint[numRoof]; j++)
            {
                if (i != j)
                {
                    distance = Vector3.Distance(vecKraj[numRoof, i], vecKraj[numRoof, j]);
                    if (distance < rNear)
                    {
                        rNear = distance;
                        aPointNearLess[i] = j;
                    }
                }
            }
        }
        // The second pass takes the nearest sphere that is not already aPointNearLess[i].
        distance = 400000;
        for (int i = 0; i <= numKrajPoint[numRoof]; i++)
        {
            rNear = 400000;
            for (int j = 0; j <= numKrajPoint[numRoof]; j++)
            {
                if (i != j)
                {
                    distance = Vector3.Distance(vecKraj[numRoof, i], vecKraj[numRoof, j]);
                    if (distance < rNear)
                    {
                        if (aPointNearLess[i] != j)
                        {
                            rNear = distance;
                            aPointNearMore[i] = j;
                        }
                    }
                }
            }
            // The third pass finds the nearest cube; adding numKrajPoint + 1 turns the last index
            // back into the count, e.g. with spheres 0 to 3 cube 0 becomes vertex 4 and cube 1
            // vertex 5, matching DrawTriangles.
            rNear = 400000;
            for (int j = 0; j <= numKonekPoint[numRoof]; j++)
            {
                distance = Vector3.Distance(vecKraj[numRoof, i], vecKonek[numRoof, j]);
                if (distance < rNear)
                {
                    rNear = distance;
                    aPointNearKonek[i] = j + numKrajPoint[numRoof] + 1;
                }
            }
        }
    }
    /// <summary>
    /// Links only the sphere at index numKrajPoint, which callers have stored but not yet counted,
    /// so the exclusive loops scan the existing spheres and cubes. With fewer than two existing
    /// spheres, aPointNearMore for the new slot is not written and keeps its old value.
    /// </summary>
    void CalcNear1Point()
    {
        float distance = 400000;
        aPointNearLess[numKrajPoint[numRoof]] = 0;
        rNear = 400000;
        for (int i = 0; i < numKrajPoint[numRoof]; i++)
        {
            distance = Vector3.Distance(vecKraj[numRoof, numKrajPoint[numRoof]], vecKraj[numRoof, i]);
            if (distance < rNear)
            {
                rNear = distance;
                aPointNearLess[numKrajPoint[numRoof]] = i;
            }
        }
        rNear = 400000;
        for (int i = 0; i < numKrajPoint[numRoof]; i++)
        {
            distance = Vector3.Distance(vecKraj[numRoof, numKrajPoint[numRoof]], vecKraj[numRoof, i]);
            if (distance < rNear)
            {
                if (aPointNearLess[numKrajPoint[numRoof]] != i)
                {
                    rNear = distance;
                    aPointNearMore[numKrajPoint[numRoof]] = i;
                }
            }
        }
        rNear = 400000;
        for (int j = 0; j < numKonekPoint[numRoof]; j++)
        {
            distance = Vector3.Distance(vecKraj[numRoof, numKrajPoint[numRoof]], vecKonek[numRoof, j]);
            if (distance < rNear)
            {
                rNear = distance;
                // The cube's vertex index is j plus the new sphere count, the same layout
                // CalcNear4Point produces.
                aPointNearKonek[numKrajPoint[numRoof]] = j + numKrajPoint[numRoof] + 1;
            }
        }

        // Adding a sphere pushes every cube one vertex further along in DrawTriangles, so the
        // stored cube indices of the existing spheres shift by one.
        for (int i = 0; i < numKrajPoint[numRoof]; i++)
        {
            aPointNearKonek[i]++;
        }
        // Outside the master menu the new sphere's two neighbours drop their link to each other
        // and link to it instead, splitting that edge: if 0 and 1 were linked and new sphere 4 has
        // nearest 0 and 1, each replaces the other with 4, giving edges 0-4 and 4-1.
        if (Menu.sMenutype != "menuMaster")
        {

            int iPointLess = aPointNearLess[numKrajPoint[numRoof]];
            int iPointMore = aPointNearMore[numKrajPoint[numRoof]];
            if (aPointNearMore[iPointMore] == aPointNearLess[numKrajPoint[numRoof]] || aPointNearMore[iPointMore] == aPointNearMore[numKrajPoint[numRoof]])
            {
                aPointNearMore[iPointMore] = numKrajPoint[numRoof];
            }
            if (aPointNearMore[iPointLess] == aPointNearLess[numKrajPoint[numRoof]] || aPointNearMore[iPointLess] == aPointNearMore[numKrajPoint[numRoof]])
            {
                aPointNearMore[iPointLess] = numKrajPoint[numRoof];
            }
            if (aPointNearLess[iPointMore] == aPointNearLess[numKrajPoint[numRoof]] || aPointNearLess[iPointMore] == aPointNearMore[numKrajPoint[numRoof]])
            {
                aPointNearLess[iPointMore] = numKrajPoint[numRoof];
            }
            if (aPointNearLess[iPointLess] == aPointNearLess[numKrajPoint[numRoof]] || aPointNearLess[iPointLess] == aPointNearMore[numKrajPoint[numRoof]])
            {
                aPointNearLess[iPointLess] = numKrajPoint[numRoof];
            }
        }

        // Debug output of the neighbour tables to the console.
        for (int i = 0; i < numKrajPoint[numRoof]; i++)
        {
            print("1P n" + i + " NearKonek " + aPointNearKonek[i] + " NearM " + aPointNearMore[i] + " NearL " + aPointNearLess[i]);
        }
    }
    /// <summary>
    /// The base height is the sum of Main.height from floor 1 to numFloorMax, e.g. 3 and 2.8 give
    /// 5.8. It is recomputed, and the object laid flat at that height, when Main.fNextFloor is set,
    /// typeDirect is 1, or floor 10 is in add or del mode; fNextFloor is cleared so that trigger
    /// counts once.
    /// </summary>
    void CalcHeightRoof()
    {
        if (Main.fNextFloor || Menu.typeDirect == 1 || (Main.numFloor == 10 && Main.operation == "add") || (Main.numFloor == 10 && Main.operation == "del"))
        {
            Main.aRoofHeight0[1] = 0;
            Main.fNextFloor = false;
            for (int j = 1; j <= Main.numFloorMax; j++)
            {
                Main.aRoofHeight0[1] += Main.height[j];
            }
            height0 = Main.aRoofHeight0[1];
            vecRoof = new Vector3(0, height0, 0);
            vecRoofAng = Vector3.zero;

        }
        // The master menu always recomputes the base but parks the object at y -35.
        if (Menu.sMenutype == "menuMaster")
        {

            Main.aRoofHeight0[1] = 0;

            for (int j = 1; j <= Main.numFloorMax; j++)
            {
                Main.aRoofHeight0[1] += Main.height[j];
            }
            height0 = Main.aRoofHeight0[1];
            vecRoof = new Vector3(0, -35, 0);
        }
    }

    /// <summary>
    /// Places four spheres two units to either side of the last ridge pair, perpendicular to it and
    /// at the cubes' heights. With angleLine 0, a is 90 degrees, so pos1 is (2,0,0) and pos0 is
    /// (-2,0,0).
    /// </summary>
    private IEnumerator CreatePointsValmovaya()
    {
        float a;
        Vector3 pos1 = new Vector3();
        Vector3 pos0 = new Vector3();
        a = angleLine + 90;
        line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90, angleLine, 0);
        a *= Mathf.Deg2Rad;
        float x = 2 * Mathf.Sin(a);
        float y = 0;
        float z = 2 * Mathf.Cos(a);
        pos1 = new Vector3(x, y, z);
        x = -2 * Mathf.Sin(a);
        z = -2 * Mathf.Cos(a);
        pos0 = new Vector3(x, y, z);
        // Spheres go first cube plus pos1, second cube plus pos1, second cube plus pos0, first
        // cube plus pos0, walking round the rectangle so consecutive spheres are adjacent corners.
        vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 2] + pos1;
        print("CreatePoints0 " + numKrajPoint);
        AddKrajPoint();
        // The count rises after each of the first three spheres only, leaving numKrajPoint at the
        // last index for CalcNear4Point.
        numKrajPoint[numRoof]++;
        vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 1] + pos1;
        print("CreatePoints1 " + numKrajPoint[numRoof]);
        AddKrajPoint();
        numKrajPoint[numRoof]++;
        vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 1] + pos0;
        print("CreatePoints2 " + numKrajPoint[numRoof]);
        AddKrajPoint();
        numKrajPoint[numRoof]++;
        vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 2] + pos0;
        print("CreatePoints3 " + numKrajPoint[numRoof]);
        AddKrajPoint();
        numKonekPoint[numRoof]--; // CalcNear4Point считает точки по последнему номеру, как при создании крыши
        CalcNear4Point();
        numKonekPoint[numRoof]++;
        // DrawLineKraj runs with the fourth sphere uncounted; when its neighbours are the adjacent
        // corners both have lower indices, so their rows still draw its edges.
        DrawLineKraj();
        yield return new WaitForEndOfFrame();
        // The fourth sphere is counted only after the frame ends.
        numKrajPoint[numRoof]++;
    }
    /// <summary>
    /// Same placement as CreatePointsValmovaya, but numKonekPoint is not lowered around
    /// CalcNear4Point.
    /// </summary>
    private IEnumerator CreatePoints2skatnaya()
    {
        float a;
        Vector3 pos1 = new Vector3();
        Vector3 pos0 = new Vector3();
        a = angleLine + 90;
        line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90, angleLine, 0);
        a *= Mathf.Deg2Rad;
        float x = 2 * Mathf.Sin(a);
        float y = 0;
        float z = 2 * Mathf.Cos(a);
        pos1 = new Vector3(x, y, z);
        x = -2 * Mathf.Sin(a);
        z = -2 * Mathf.Cos(a);
        pos0 = new Vector3(x, y, z);
        vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 2] + pos1;
        print("Cre atePoints0 " + numKrajPoint);
        AddKrajPoint();
        numKrajPoint[numRoof]++;
        vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 1] + pos1;
        print("Cre atePoints1 " + numKrajPoint);
        AddKrajPoint();
        numKrajPoint[numRoof]++;
        vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 1] + pos0;
        print("Cre atePoints2 " + numKrajPoint);
        AddKrajPoint();
        numKrajPoint[numRoof]++;
        vecKraj[numRoof, numKrajPoint[numRoof]] = vecKonek[numRoof, numKonekPoint[numRoof] - 2] + pos0;
        print("Cre atePoints3 " + numKrajPoint);
        AddKrajPoint();
        CalcNear4Point();
        DrawLineKraj();


        yield return new WaitForEndOfFrame();
        numKrajPoint[numRoof]++;
    }
    /// <summary>
    /// Needs vecKraj at the current index set first. Creates the sphere marker there and an edge
    /// object in the same lineKraj slot; the name carries roof and index so FindMovePoint can match
    /// it. Callers raise numKrajPoint afterwards.
    /// </summary>
    void AddKrajPoint()
    {
        aKraj[numRoof, numKrajPoint[numRoof]] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        aKraj[numRoof, numKrajPoint[numRoof]].transform.position = vecKraj[numRoof, numKrajPoint[numRoof]];
        aKraj[numRoof, numKrajPoint[numRoof]].transform.localScale = scalePointMaster;
        aKraj[numRoof, numKrajPoint[numRoof]].layer = Main.layerRoofBlock;
        aKraj[numRoof, numKrajPoint[numRoof]].name = "aKraj" + numRoof + "p" + numKrajPoint[numRoof];
        lineKraj[numRoof, numKrajPoint[numRoof]] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        lineKraj[numRoof, numKrajPoint[numRoof]].layer = Main.layerRoofLine;
    }
    /// <summary>
    /// Matches Camera1.nameBlock against marker names and records the set and index in fMoveKonek,
    /// fMoveKraj and numMove, switching Menu.typeRoof to 1 or 2 to match. The loops do not stop at
    /// a match, so a later marker with the same name wins.
    /// </summary>
    void FindMovePoint()
    {
        if (fMovePoint)
        {
            for (int i = 0; i < numKonekPoint[numRoof]; i++)
            {
                if (aKonek[numRoof, i].name == Camera1.nameBlock)
                {
                    fMoveKonek = true;
                    fMoveKraj = false;
                    numMove = i;
                    Menu.typeRoof = 1;
                    // A cube's fixed end is its pair partner: odd index 3 takes cube 2, even index
                    // 2 takes cube 3.
                    if (numMove % 2 != 0)
                    {
                        vecKonekDown = aKonek[numRoof, numMove - 1].transform.position;
                    }
                    else
                    {
                        vecKonekDown = aKonek[numRoof, numMove + 1].transform.position;
                    }
                }



            }
            for (int i = 0; i < numKrajPoint[numRoof]; i++)
            {
                if (aKraj[numRoof, i].name == Camera1.nameBlock)
                {
                    fMoveKonek = false;
                    fMoveKraj = true;
                    numMove = i;
                    Menu.typeRoof = 2;
                }
            }
        }

    }

    /// <summary>
    /// Moves the dragged marker along one axis group: typeDirect 0 takes only the mouse height,
    /// typeDirect 1 only its x and z. The guide object is placed to match, the marker snapped to
    /// 1/round steps and its position copied to vecKonek or vecKraj. Neighbour links are not
    /// recomputed, so a drag never changes which spheres are joined.
    /// </summary>
    void MovePoint()
    {
        if (fMoveKonek)
        {
            if (Menu.typeDirect == 0)
            {
                aKonek[numRoof, numMove].transform.position = new Vector3(aKonek[numRoof, numMove].transform.position.x, Camera1.vecPoint.y, aKonek[numRoof, numMove].transform.position.z);
                vecRoof = new Vector3(aKraj[numRoof, numMove].transform.position.x, 0, aKraj[numRoof, numMove].transform.position.z);
            }
            if (Menu.typeDirect == 1)
            {
                vecRoofAng = Vector3.zero;
                aKonek[numRoof, numMove].transform.position = new Vector3(Camera1.vecPoint.x, aKonek[numRoof, numMove].transform.position.y, Camera1.vecPoint.z);
                vecRoof = new Vector3(0, aKonek[numRoof, numMove].transform.position.y, 0);
            }
            // Each coordinate becomes round(v * 5) / 5, e.g. 2.93 gives round(14.65) / 5 = 3.0.
            aKonek[numRoof, numMove].transform.position = new Vector3(Mathf.Round(aKonek[numRoof, numMove].transform.position.x * round) / round, Mathf.Round(aKonek[numRoof, numMove].transform.position.y * round) / round, Mathf.Round(aKonek[numRoof, numMove].transform.position.z * round) / round);
            vecKonek[numRoof, numMove] = aKonek[numRoof, numMove].transform.position;
            DrawLine();
        }
        if (fMoveKraj)
        {
            if (Menu.typeDirect == 0)
            {
                aKraj[numRoof, numMove].transform.position = new Vector3(aKraj[numRoof, numMove].transform.position.x, Camera1.vecPoint.y, aKraj[numRoof, numMove].transform.position.z);
                vecRoof = new Vector3(transform.position.x, 0, transform.position.z);
            }
            if (Menu.typeDirect == 1)
            {
                aKraj[numRoof, numMove].transform.position = new Vector3(Camera1.vecPoint.x, aKraj[numRoof, numMove].transform.position.y, Camera1.vecPoint.z);
                vecRoofAng = Vector3.zero;
                vecRoof = new Vector3(0, aKraj[numRoof, numMove].transform.position.y, 0);
            }

            aKraj[numRoof, numMove].transform.position = new Vector3(Mathf.Round(aKraj[numRoof, numMove].transform.position.x * round) / round, Mathf.Round(aKraj[numRoof, numMove].transform.position.y * round) / round, Mathf.Round(aKraj[numRoof, numMove].transform.position.z * round) / round);
            vecKraj[numRoof, numMove] = aKraj[numRoof, numMove].transform.position;
            DrawLineKraj();
        }
    }

    /// <summary>
    /// Draws each link once, from its lower-indexed end: the pair (i, j) is drawn when i &lt; j.
    /// For a rectangle 0-1-2-3, sphere 0 draws its edges to 1 and 3, sphere 1 draws 1-2, sphere 2
    /// draws 2-3 and sphere 3 draws nothing, four edges in slots 0 to 3.
    /// </summary>
    void DrawLineKraj()
    {
        int numLinePoint = 0;
        for (int i = 0; i < numKrajPoint[numRoof]; i++)
        {
            if (i < aPointNearLess[i])
            {
                // Each edge object sits at the midpoint, looks at one end, then pitches 90 degrees
                // so its local y axis runs along the edge; a unit sphere scaled to the full length
                // in y then spans it.
                lineKraj[numRoof, numLinePoint].transform.eulerAngles = new Vector3(90, 0, 0);
                Vector3 forwardRoof = transform.forward;
                vecLine = (vecKraj[numRoof, i] + vecKraj[numRoof, aPointNearLess[i]]) / 2;
                lineKraj[numRoof, numLinePoint].transform.position = vecLine;
                lineKrajBegin[numRoof, numLinePoint] = i;
                lineKrajEnd[numRoof, numLinePoint] = aPointNearLess[i];
                lineKraj[numRoof, numLinePoint].transform.LookAt(vecKraj[numRoof, i]);
                lineKraj[numRoof, numLinePoint].transform.eulerAngles += new Vector3(90, 0, 0);
                // The resulting angles are kept for Vertical.
                vecLineRotateKraj[numRoof, numLinePoint] = lineKraj[numRoof, numLinePoint].transform.eulerAngles;
                lineKraj[numRoof, numLinePoint].transform.localScale = new Vector3(scaleLine.x, Vector3.Distance(vecKraj[numRoof, i], vecKraj[numRoof, aPointNearLess[i]]), scaleLine.z);
                numLinePoint++;
            }

            if (i < aPointNearMore[i])
            {
                lineKraj[numRoof, numLinePoint].transform.eulerAngles = new Vector3(90, 0, 0);
                Vector3 forwardRoof = transform.forward;
                vecLine = (vecKraj[numRoof, i] + vecKraj[numRoof, aPointNearMore[i]]) / 2;
                lineKraj[numRoof, numLinePoint].transform.position = vecLine;
                lineKrajBegin[numRoof, numLinePoint] = i;
                lineKrajEnd[numRoof, numLinePoint] = aPointNearMore[i];
                lineKraj[numRoof, numLinePoint].transform.LookAt(vecKraj[numRoof, i]);
                lineKraj[numRoof, numLinePoint].transform.eulerAngles += new Vector3(90, 0, 0);
                vecLineRotateKraj[numRoof, numLinePoint] = lineKraj[numRoof, numLinePoint].transform.eulerAngles;
                lineKraj[numRoof, numLinePoint].transform.localScale = new Vector3(scaleLine.x, Vector3.Distance(vecKraj[numRoof, i], vecKraj[numRoof, aPointNearMore[i]]), scaleLine.z);
                numLinePoint++;
            }
        }
        numLineKraj[numRoof] = numLinePoint;
    }

    void DrawLine()
    {
        if (fMovePoint && fMoveKonek)
        {
            numLineKonek[numRoof] = Convert.ToInt16(numMove / 2);
        }
        else
        {
            numLineKonek[numRoof] = Convert.ToInt16(numKonekPoint[numRoof] / 2);
        }
        vecLine = (aKonek[numRoof, numMove].transform.position + vecKonekDown) / 2;
        line[numRoof, numLineKonek[numRoof]].transform.position = vecLine;
        line[numRoof, numLineKonek[numRoof]].transform.LookAt(aKonek[numRoof, numMove].transform.position);
        line[numRoof, numLineKonek[numRoof]].transform.eulerAngles += new Vector3(90, 0, 0);
        vecLineRotateKonek[numRoof, numLineKonek[numRoof]] = line[numRoof, numLineKonek[numRoof]].transform.eulerAngles;
        line[numRoof, numLineKonek[numRoof]].transform.localScale = new Vector3(scaleLine.x, Vector3.Distance(vecKonekDown, Camera1.vecPoint) / 2, scaleLine.z);
    }
    /// <summary>
    /// Computes an upright placement for this object during a vertical drag: yaw along a chosen
    /// edge, roll 90, position at the edge midpoint at y 0. tLine0 and tLine1 are both this
    /// object's own Transform, so LookAt moves and turns it until Update writes vecRoof and
    /// vecRoofAng.
    /// </summary>
    void Vertical()
    {
        //start Tilt Horisontal roof
        Transform tLine0 = GetComponent<Transform>();
        Transform tLine1 = GetComponent<Transform>();
        bool firstLine = false;

        // An unset angle2 of 720 exceeds any folded angle1, so a single matching edge is always
        // chosen.
        int lineK0 = 10, lineK1 = 10;
        float lineRotate0 = 123, lineRotate1 = 123;
        float angle1 = 560, angle2 = 720;

        if (Menu.typeRoof == 1)
        {
            firstLine = true;
            tLine0.position = line[numRoof, 0].transform.position;
            angle1 = AngleFrom0To90(angle1);
            angle2 = angle1 + 2;
            lineRotate0 = vecLineRotateKonek[numRoof, 0].y;
            if (angle1 < angle2)
            {
                vecRoofAng = new Vector3(0, lineRotate0, 90);
                vecRoof = new Vector3(line[numRoof, 0].transform.position.x, 0, line[numRoof, 0].transform.position.z);
            }
            else
            {
                vecRoofAng = new Vector3(0, lineRotate1, 90);
                vecRoof = new Vector3(line[numRoof, 0].transform.position.x, 0, line[numRoof, 0].transform.position.z);
            }
        }

        // For a sphere drag, every edge starting or ending at the dragged sphere is measured as
        // the yaw toward the camera minus the edge yaw minus 90, folded into 0 to 90; the first
        // fills slot 0 and later ones overwrite slot 1.
        if (Menu.typeRoof == 2)
        {
            for (int i = 0; i < numLineKraj[numRoof]; i++)
            {
                if (lineKrajBegin[numRoof, i] == numMove)
                {
                    if (!firstLine)
                    {
                        lineK0 = i;
                        firstLine = true;
                        tLine0.position = lineKraj[numRoof, i].transform.position;
                        tLine0.LookAt(new Vector3(Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
                        angle1 = tLine0.eulerAngles.y - vecLineRotateKraj[numRoof, i].y - 90;
                        angle1 = AngleFrom0To90(angle1);
                        lineRotate0 = vecLineRotateKraj[numRoof, i].y;
                    }
                    else
                    {
                        lineK1 = i;
                        tLine1.position = lineKraj[numRoof, i].transform.position;
                        tLine1.LookAt(new Vector3(Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
                        angle2 = tLine1.eulerAngles.y - vecLineRotateKraj[numRoof, i].y - 90;
                        angle2 = AngleFrom0To90(angle2);
                        lineRotate1 = vecLineRotateKraj[numRoof, i].y;
                    }
                }
                if (lineKrajEnd[numRoof, i] == numMove)
                {
                    if (!firstLine)
                    {
                        lineK0 = i;
                        tLine0.position = lineKraj[numRoof, i].transform.position;
                        tLine0.LookAt(new Vector3(Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
                        angle1 = tLine0.eulerAngles.y - vecLineRotateKraj[numRoof, i].y - 90;
                        angle1 = AngleFrom0To90(angle1);
                        lineRotate0 = vecLineRotateKraj[numRoof, i].y;
                        firstLine = true;
                    }
                    else
                    {
                        lineK1 = i;
                        tLine1.position = lineKraj[numRoof, i].transform.position;
                        tLine1.LookAt(new Vector3(Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
                        angle2 = tLine1.eulerAngles.y - vecLineRotateKraj[numRoof, i].y - 90;
                        angle2 = AngleFrom0To90(angle2);
                        lineRotate1 = vecLineRotateKraj[numRoof, i].y;
                    }
                }
            }
            // Yaws above 180 drop by 180, since an upright plane turned half a revolution lies in
            // the same place.
            if (lineRotate0 > 180)
            {
                lineRotate0 = lineRotate0 - 180;
            }
            if (lineRotate1 > 180)
            {
                lineRotate1 = lineRotate1 - 180;
            }
            // The edge with the smaller folded angle wins, the one whose perpendicular points most
            // nearly toward the camera.
            if (angle1 < angle2)
            {
                vecRoofAng = new Vector3(0, lineRotate0, 90);
                vecRoof = new Vector3(lineKraj[numRoof, lineK0].transform.position.x, 0, lineKraj[numRoof, lineK0].transform.position.z);
            }
            else
            {
                vecRoofAng = new Vector3(0, lineRotate1, 90);
                vecRoof = new Vector3(lineKraj[numRoof, lineK1].transform.position.x, 0, lineKraj[numRoof, lineK1].transform.position.z);
            }
        }
    }
    /// <summary>
    /// Folds an angle by taking its magnitude and subtracting 180 up to three times until it lies
    /// within 90. Examples: -250 gives 250, then 70; 560 gives 380, 200, then 20. Inputs with
    /// magnitude up to 630 land in 0 to 90.
    /// </summary>
    float AngleFrom0To90(float angle)
    {
        if (System.Math.Abs(angle) <= 90)
        {
            return System.Math.Abs(angle);
        }
        angle = System.Math.Abs(angle);
        angle -= 180;
        if (System.Math.Abs(angle) <= 90)
        {
            return System.Math.Abs(angle);
        }

        angle = System.Math.Abs(angle);
        angle -= 180;
        if (System.Math.Abs(angle) <= 90)
        {
            return System.Math.Abs(angle);
        }
        angle = System.Math.Abs(angle);
        angle -= 180;
        return System.Math.Abs(angle);
    }
    #region Texture
    void DrawTrianglesInit()
    {
    }
    /// <summary>
    /// Rebuilds the cover mesh from the current markers: vertices are the spheres first, then the
    /// cubes, the numbering aPointNearKonek stores. The triangle buffer holds (pointCount + 1) * 2
    /// triangles of three ints each.
    /// </summary>
    void DrawTriangles()
    {
        Transform tLook = GetComponent<Transform>();
        int pointCount = numKonekPoint[numRoof] + numKrajPoint[numRoof];
        int[] triangles = new int[(pointCount + 1) * 3 * 2];
        Vector3[] normals = new Vector3[pointCount];
        Vector3[] vertices = new Vector3[pointCount];
        Vector2[] uv = new Vector2[pointCount];
        // Off floor 10 in the work menu and outside show only this zeroing applies and the vertex
        // array stays all zero, so the mesh collapses to a point.
        if (Main.numFloor != 10 && Menu.sMenutype == "menuWork" || Main.numFloor == 10 && Menu.sMenutype == "menuWork" && !fShowRoof)
        {
            for (int i = 0; i < pointCount * 2; i++)
            {
                triangles[i * 3] = 0;
                triangles[i * 3 + 1] = 0;
                triangles[i * 3 + 2] = 0;
            }
        }
        // The mesh is built on floor 10, in the master menu or in show.
        if (Main.numFloor == 10 || Menu.sMenutype == "menuMaster" || Main.operation == "show")
        {
            if (!fFirstEnter)
            {
                fFirstEnter = true;
                // One-time creation; the collider shares the same Mesh object, which is refilled
                // on each call.
                cover = new GameObject("cover", typeof(MeshFilter), typeof(MeshRenderer));
                mesh = new Mesh();
                meshFilter = cover.GetComponent<MeshFilter>();
                meshRenderer = cover.GetComponent<MeshRenderer>();
                cover.gameObject.AddComponent<MeshCollider>();
                cover.GetComponent<MeshCollider>().sharedMesh = mesh;
                meshCollider = cover.GetComponent<MeshCollider>();
                meshCollider.isTrigger = true;
            }
            // Kept at the origin so marker world positions serve directly as vertices.
            cover.transform.position = Vector3.zero;
            if (numKrajPoint[numRoof] > 0)
            {
                for (int i = 0; i < numKrajPoint[numRoof]; i++)
                {
                    Vector3 posKraj = aKraj[numRoof, i].transform.position;
                    vertices[i] = posKraj;
                    normals[i] = Vector3.up / 3;
                    // Texture coordinates grow with world x and z, so texture scale is tied to
                    // world units rather than roof size.
                    uv[i] = new Vector2(posKraj.x, posKraj.z);
                }
            }
            for (int i = numKrajPoint[numRoof]; i < pointCount; i++)
            {
                Vector3 posKonek = aKonek[numRoof, i - numKrajPoint[numRoof]].transform.position;
                vertices[i] = posKonek;
                tLook.position = vertices[i];
                tLook.LookAt(new Vector3(Camera1.cameraX, Camera1.cameraY, Camera1.cameraZ));
                normals[i] = Vector3.up / 3;
                uv[i] = new Vector2(posKonek.x, posKonek.z);
            }
            // One pass per edge slot from 0 to numKrajPoint - 1, which matches the edge count when
            // the outline is a closed ring with as many edges as spheres.
            int numTriangle = 0;
            roofArea = 0;
            for (int i = 0; i < numKrajPoint[numRoof]; i++)
            {
                int begin = lineKrajBegin[numRoof, i];
                int end = lineKrajEnd[numRoof, i];
                int konekBegin = aPointNearKonek[begin];
                int konekEnd = aPointNearKonek[end];

                // Each face is written twice with opposite winding so it shows from both sides;
                // only the first copy adds to roofArea.
                triangles[numTriangle * 3] = begin;
                triangles[numTriangle * 3 + 1] = konekBegin;
                triangles[numTriangle * 3 + 2] = end;
                roofArea += AreaOfTriangle(vertices[begin], vertices[konekBegin], vertices[end]);
                numTriangle++;
                triangles[numTriangle * 3] = konekBegin;
                triangles[numTriangle * 3 + 1] = begin;
                triangles[numTriangle * 3 + 2] = end;
                numTriangle++;
                // If the edge's ends hang on different cubes the face is a trapezoid and needs a
                // second triangle. In the default roof corners 0 and 1 both take cube vertex 4,
                // giving one end triangle, while corners 1 and 2 take vertices 4 and 5, giving
                // triangles 1-4-2 and 2-4-5.
                if (konekBegin != konekEnd)
                {
                    triangles[numTriangle * 3] = end;
                    triangles[numTriangle * 3 + 1] = konekBegin;
                    triangles[numTriangle * 3 + 2] = konekEnd;
                    roofArea += AreaOfTriangle(vertices[end], vertices[konekBegin], vertices[konekEnd]);
                    numTriangle++;
                    triangles[numTriangle * 3] = konekBegin;
                    triangles[numTriangle * 3 + 1] = end;
                    triangles[numTriangle * 3 + 2] = konekEnd;
                    numTriangle++;
                }
            }
        }
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uv;
        mesh.normals = normals;
        mesh.RecalculateBounds();
        meshFilter.mesh = mesh;
        // The texture is chosen by Menu.typeMaterialRoof on each redraw.
        matRoof.SetTexture("_MainTex", Menu.texRoof[Menu.typeMaterialRoof]);
        meshRenderer.material = matRoof;
    }
    void CalcPoint()
    {
    }

    /// <summary>
    /// Sets every counted marker to white at alpha 0.3; off floor 10 they shrink to
    /// scalePointMaster, on floor 10 they grow to scalePointWork.
    /// </summary>
    void OpacityDimension()
    {
        if (Main.numFloor != 10)
        {
            {
                for (int i = 0; i < numKonekPoint[numRoof]; i++)
                {
                    aKonek[numRoof, i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, alpha));
                    aKonek[numRoof, i].transform.localScale = scalePointMaster;
                }

                for (int i = 0; i < numKrajPoint[numRoof]; i++)
                {
                    aKraj[numRoof, i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, alpha));
                    aKraj[numRoof, i].transform.localScale = scalePointMaster;
                }
            }
        }
        else
        {
            for (int i = 0; i < numKonekPoint[numRoof]; i++)
            {
                aKonek[numRoof, i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, alpha));
                aKonek[numRoof, i].transform.localScale = scalePointWork;
            }

            for (int i = 0; i < numKrajPoint[numRoof]; i++)
            {
                aKraj[numRoof, i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, alpha));
                aKraj[numRoof, i].transform.localScale = scalePointWork;
            }
        }
    }
    #endregion
    /// <summary>
    /// Destroys the current row's markers and line objects and zeroes its positions and neighbour
    /// tables, but leaves the counts unchanged; CreateRoofValmovaya sets them again and LoadRoof
    /// reads them.
    /// </summary>
    void DeleteRoof()
    {
        for (int i = 0; i < numKonekPoint[numRoof]; i++)
        {
            Destroy(aKonek[numRoof, i]);
            vecKonek[numRoof, i] = Vector3.zero;
            aPointNearKonekKonek[i] = 0;
        }
        for (int i = 0; i < numKrajPoint[numRoof]; i++)
        {
            Destroy(aKraj[numRoof, i]);
            Destroy(lineKraj[numRoof, i]);
            vecKraj[numRoof, i] = Vector3.zero;
            aPointNearKonek[i] = 0;
            aPointNearLess[i] = 0;
            aPointNearMore[i] = 0;
        }
        for (int i = 0; i < numLineKonek[numRoof]; i++)
        {
            Destroy(line[numRoof, i]);
            vecLineRotateKonek[numRoof, i] = Vector3.zero;
        }
        for (int i = 0; i < numLineKraj[numRoof]; i++)
        {
            Destroy(line[numRoof, i]);
            vecLineRotateKraj[numRoof, i] = Vector3.zero;
            lineKrajBegin[numRoof, i] = 0;
        }
    }
    /// <summary>
    /// Waits until Main.fLoadData, then recreates markers from vecKonek, vecKraj and the current
    /// counts without rerunning the neighbour search, so the aPointNear tables must already
    /// describe the outline.
    /// </summary>
    IEnumerator LoadRoof()
    {
        while (!Main.fLoadData) //ждем завершения загрузки данных
        {
            yield return new WaitForEndOfFrame();
        }
        print("numKrajPoint2 " + numKrajPoint);
        for (int i = 0; i < numKonekPoint[numRoof]; i++)
        {

            aKonek[numRoof, i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
            aKonek[numRoof, i].transform.position = vecKonek[numRoof, i];
            aKonek[numRoof, i].transform.localScale = scalePointMaster;
            aKonek[numRoof, i].layer = Main.layerRoofBlock;
            aKonek[numRoof, i].name = "aKonek" + i;
            // Pairs are rebuilt by parity: even cube i pairs with i + 1, odd with i - 1, and each
            // odd cube closes pair i / 2 with a cylinder.
            if (i % 2 == 0)
            {
                aPointNearKonekKonek[i] = i + 1;
            }
            if (i % 2 == 1)
            {
                Vector3 forwardRoof = transform.forward;
                aPointNearKonekKonek[i] = i - 1;
                numLineKonek[numRoof] = Convert.ToInt16(i / 2);
                line[numRoof, numLineKonek[numRoof]] = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90, 0, 0);
                line[numRoof, numLineKonek[numRoof]].layer = Main.layerRoofLine;
                Vector3 vecDirect = (vecKonek[numRoof, i] - vecKonek[numRoof, i - 1]).normalized;

                angleLine = Vector3.Angle(forwardRoof, vecKonek[numRoof, i - 1] - vecKonek[numRoof, i]);
                if ((vecDirect.x >= 0 && vecDirect.z <= 0) || (vecDirect.x >= 0 && vecDirect.z >= 0))
                {
                    angleLine = -angleLine;
                }
                vecLine = (vecKonek[numRoof, i - 1] + vecKonek[numRoof, i]) / 2;
                // The cylinder's height is taken from Camera1.vecPoint rather than from the cubes.
                line[numRoof, numLineKonek[numRoof]].transform.position = new Vector3(vecLine.x, Camera1.vecPoint.y, vecLine.z);
                line[numRoof, numLineKonek[numRoof]].transform.eulerAngles = new Vector3(90, angleLine, 0);
                line[numRoof, numLineKonek[numRoof]].transform.localScale = new Vector3(0.1f, Vector3.Distance(vecKonek[numRoof, i - 1], vecKonek[numRoof, i]) / 2, 0.1f);
            }


        }
        for (int i = 0; i < numKrajPoint[numRoof]; i++)
        {

            aKraj[numRoof, i] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            aKraj[numRoof, i].transform.position = vecKraj[numRoof, i];
            aKraj[numRoof, i].transform.localScale = scalePointMaster;
            aKraj[numRoof, i].layer = Main.layerRoofBlock;
            aKraj[numRoof, i].name = "aKraj" + i;
            lineKraj[numRoof, i] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            lineKraj[numRoof, i].layer = Main.layerRoofLine;
        }
        for (int i = 0; i < numKrajPoint[numRoof]; i++)
        {
            DrawLineKraj();
        }
        DrawTriangles();
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Builds the default roof: two cubes on a ridge along z and four corner spheres round the
    /// house centre. Counts start at the last indices, 1 and 3, for CalcNear4Point and become the
    /// real 2 and 4 after the edges are drawn.
    /// </summary>
    IEnumerator CreateRoofValmovaya()
    {
        numKonekPoint[numRoof] = 1;
        numKrajPoint[numRoof] = 3;
        numLineKonek[numRoof] = 1;
        wallWidth = Main.wallWidth;
        yield return new WaitForEndOfFrame();
        aKonek[numRoof, 0] = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // Example: houseWidth 10, houseLenght 12, aRoofLength 13, height0 6 and aRoofHeight 3 put
        // the cubes at (5, 9, 6 - 4.33) and (5, 9, 6 + 4.33).
        vecKonek[numRoof, 0] = new Vector3(Main.houseWidth / 2, height0 + Main.aRoofHeight[1], (Main.houseLenght / 2) - (Main.aRoofLength[1] / 3));
        aKonek[numRoof, 0].transform.position = vecKonek[numRoof, 0];
        aKonek[numRoof, 0].transform.localScale = scalePointMaster;
        aKonek[numRoof, 0].layer = Main.layerRoofBlock;
        aKonek[numRoof, 0].name = "aKonek" + 0;
        aPointNearKonekKonek[0] = 1;
        aKonek[numRoof, 1] = GameObject.CreatePrimitive(PrimitiveType.Cube);
        vecKonek[numRoof, 1] = new Vector3(Main.houseWidth / 2, height0 + Main.aRoofHeight[1], (Main.houseLenght / 2) + (Main.aRoofLength[1] / 3));
        aKonek[numRoof, 1].transform.position = vecKonek[numRoof, 1];
        aKonek[numRoof, 1].transform.localScale = scalePointMaster;
        aKonek[numRoof, 1].layer = Main.layerRoofBlock;
        aKonek[numRoof, 1].name = "aKonek" + 1;
        aPointNearKonekKonek[1] = 0; ;
        Vector3 forwardRoof = transform.forward;
        line[numRoof, 1] = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        line[numRoof, 1].layer = Main.layerRoofLine;
        line[numRoof, 0] = line[numRoof, 1]; // конек читают как линию 0 (DrawLine, Vertical)
        Vector3 vecDirect = (vecKonek[numRoof, 1] - vecKonek[numRoof, 0]).normalized;
        float directionDot = Vector3.Dot(vecDirect, transform.forward);
        line[numRoof, 1].transform.eulerAngles = new Vector3(90, 0, 0);
        vecLine = (vecKonek[numRoof, 1] + vecKonek[numRoof, 0]) / 2;
        line[numRoof, 1].transform.position = vecLine;
        // Angle between this object's forward axis and the ridge, negated for a non-negative x
        // direction as in CreatePoints.
        angleLine = Vector3.Angle(forwardRoof, vecKonek[numRoof, 0] - vecKonek[numRoof, 1]);
        if ((vecDirect.x >= 0 && vecDirect.z <= 0) || (vecDirect.x >= 0 && vecDirect.z >= 0))
        {
            angleLine = -angleLine;
        }
        vecLine = (vecKonek[numRoof, 0] + vecKonek[numRoof, 1]) / 2;
        line[numRoof, 1].transform.position = new Vector3(vecLine.x, vecLine.y, vecLine.z);
        // The LookAt turn is replaced by the fixed pitch and yaw set next.
        line[numRoof, 1].transform.LookAt(aKonek[numRoof, 1].transform.position);
        line[numRoof, 1].transform.eulerAngles = new Vector3(90, angleLine, 0);
        line[numRoof, 1].transform.localScale = new Vector3(0.1f, Vector3.Distance(vecKonek[numRoof, 0], vecKonek[numRoof, 1]) / 2, 0.1f);
        aKraj[numRoof, 0] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        // Corners: with aRoofWidth 11, roofDown 0.5 and the sizes above, x is 5 ± 5.5, z is 6 ±
        // 6.5 and y is 5.5, ordered round the rectangle 0 (-,-), 1 (+,-), 2 (+,+), 3 (-,+).
        vecKraj[numRoof, 0] = new Vector3((Main.houseWidth / 2) - (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) - (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 0].transform.position = vecKraj[numRoof, 0];
        aKraj[numRoof, 0].transform.localScale = scalePointMaster;
        aKraj[numRoof, 0].layer = Main.layerRoofBlock;
        aKraj[numRoof, 0].name = "aKraj" + 0;
        aKraj[numRoof, 1] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        vecKraj[numRoof, 1] = new Vector3((Main.houseWidth / 2) + (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) - (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 1].transform.position = vecKraj[numRoof, 1];
        aKraj[numRoof, 1].transform.localScale = scalePointMaster;
        aKraj[numRoof, 1].layer = Main.layerRoofBlock;
        aKraj[numRoof, 1].name = "aKraj" + 1;
        aKraj[numRoof, 2] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        vecKraj[numRoof, 2] = new Vector3((Main.houseWidth / 2) + (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) + (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 2].transform.position = vecKraj[numRoof, 2];
        aKraj[numRoof, 2].transform.localScale = scalePointMaster;
        aKraj[numRoof, 2].layer = Main.layerRoofBlock;
        aKraj[numRoof, 2].name = "aKraj" + 2;
        aKraj[numRoof, 3] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        vecKraj[numRoof, 3] = new Vector3((Main.houseWidth / 2) - (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) + (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 3].transform.position = vecKraj[numRoof, 3];
        aKraj[numRoof, 3].transform.localScale = scalePointMaster;
        aKraj[numRoof, 3].layer = Main.layerRoofBlock;
        aKraj[numRoof, 3].name = "aKraj" + 3;
        CalcNear4Point();
        // The inclusive loop creates one edge object per corner, four in all, before the count is
        // raised.
        for (int i = 0; i <= numKrajPoint[numRoof]; i++)
        {
            lineKraj[numRoof, i] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            lineKraj[numRoof, i].layer = Main.layerRoofLine;
            lineKraj[numRoof, i].name = "lineKraj" + i;
        }
        DrawLineKraj();
        numKrajPoint[numRoof] = 4;
        numKonekPoint[numRoof] = 2;
        yield return new WaitForEndOfFrame();
        DrawTriangles();
        yield return new WaitForEndOfFrame();

        // These are Main's counters; this class's numRoof is not changed, so the row index used
        // here stays the same.
        Main.numRoofMax++;
        Main.numRoof++;
    }

    /// <summary>
    /// Same construction as CreateRoofValmovaya but anchored at aBasePoint: the ridge runs from the
    /// base point along z for the full house length.
    /// </summary>
    IEnumerator CreateRoof2Skatnaya()
    {
        numKonekPoint[numRoof] = 1;
        numKrajPoint[numRoof] = 3;
        numLineKonek[numRoof] = 1;
        wallWidth = Main.wallWidth;
        // The base point's x and z equal numRoof, e.g. (1, roof height, 1) for row 1.
        aBasePoint[numRoof] = new Vector3(numRoof, Main.aRoofHeight[1], numRoof);


        print("Creat eRoof()");
        yield return new WaitForEndOfFrame();

        aKonek[numRoof, 0] = GameObject.CreatePrimitive(PrimitiveType.Cube);

        print("Create Roof11111-------()");
        vecKonek[numRoof, 0] = new Vector3(aBasePoint[numRoof].x, height0 + Main.aRoofHeight[1], aBasePoint[numRoof].z);
        print("Create Roof111111-------()");
        aKonek[numRoof, 0].transform.position = vecKonek[numRoof, 0];
        print("Create Roof1111111-------()");
        aKonek[numRoof, 0].transform.localScale = scalePointMaster;
        aKonek[numRoof, 0].layer = Main.layerRoofBlock;
        aKonek[numRoof, 0].name = "aKonek" + 0;
        aPointNearKonekKonek[0] = 1;
        print("Creat eRoof11-------()");
        aKonek[numRoof, 1] = GameObject.CreatePrimitive(PrimitiveType.Cube);
        vecKonek[numRoof, 1] = new Vector3(aBasePoint[numRoof].x, height0 + Main.aRoofHeight[1], Main.houseLenght + aBasePoint[numRoof].z);
        aKonek[numRoof, 1].transform.position = vecKonek[numRoof, 1];
        aKonek[numRoof, 1].transform.localScale = scalePointMaster;
        aKonek[numRoof, 1].layer = Main.layerRoofBlock;
        aKonek[numRoof, 1].name = "aKonek" + 1;
        aPointNearKonekKonek[1] = 0; ;
        Vector3 forwardRoof = transform.forward;
        line[numRoof, 1] = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        line[numRoof, 1].layer = Main.layerRoofLine;
        Vector3 vecDirect = (vecKonek[numRoof, 1] - vecKonek[numRoof, 0]).normalized;
        float directionDot = Vector3.Dot(vecDirect, transform.forward);
        line[numRoof, 1].transform.eulerAngles = new Vector3(90, 0, 0);
        vecLine = (vecKonek[numRoof, 1] + vecKonek[numRoof, 0]) / 2;
        line[numRoof, 1].transform.position = vecLine;

        print("CreateRoof-------()");

        angleLine = Vector3.Angle(forwardRoof, vecKonek[numRoof, 0] - vecKonek[numRoof, 1]);
        if ((vecDirect.x >= 0 && vecDirect.z <= 0) || (vecDirect.x >= 0 && vecDirect.z >= 0))
        {
            angleLine = -angleLine;
        }
        print("dir" + vecDirect + " direc" + directionDot + " angleLine" + angleLine);
        vecLine = (vecKonek[numRoof, 0] + vecKonek[numRoof, 1]) / 2;
        line[numRoof, 1].transform.position = new Vector3(vecLine.x, vecLine.y, vecLine.z);
        line[numRoof, 1].transform.LookAt(aKonek[numRoof, 1].transform.position);
        line[numRoof, 1].transform.eulerAngles = new Vector3(90, angleLine, 0);
        line[numRoof, 1].transform.localScale = new Vector3(0.1f, Vector3.Distance(vecKonek[numRoof, 0], vecKonek[numRoof, 1]) / 2, 0.1f);
        aKraj[numRoof, 0] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        // Corner 0 adds the base offset in x and z, corner 1 in x only, corners 2 and 3 not at
        // all.
        vecKraj[numRoof, 0] = new Vector3((Main.houseWidth / 2) - (Main.aRoofWidth[1] / 2) + aBasePoint[numRoof].x, height0 - Main.roofDown, (Main.houseLenght / 2) - (Main.aRoofLength[1] / 2) + aBasePoint[numRoof].z);
        aKraj[numRoof, 0].transform.position = vecKraj[numRoof, 0];
        aKraj[numRoof, 0].transform.localScale = scalePointMaster;
        aKraj[numRoof, 0].layer = Main.layerRoofBlock;
        aKraj[numRoof, 0].name = "aKraj" + 0;
        aKraj[numRoof, 1] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        vecKraj[numRoof, 1] = new Vector3((Main.houseWidth / 2) + (Main.aRoofWidth[1] / 2) + aBasePoint[numRoof].x, height0 - Main.roofDown, (Main.houseLenght / 2) - (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 1].transform.position = vecKraj[numRoof, 1];
        aKraj[numRoof, 1].transform.localScale = scalePointMaster;
        aKraj[numRoof, 1].layer = Main.layerRoofBlock;
        aKraj[numRoof, 1].name = "aKraj" + 1;
        aKraj[numRoof, 2] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        vecKraj[numRoof, 2] = new Vector3((Main.houseWidth / 2) + (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) + (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 2].transform.position = vecKraj[numRoof, 2];
        aKraj[numRoof, 2].transform.localScale = scalePointMaster;
        aKraj[numRoof, 2].layer = Main.layerRoofBlock;
        aKraj[numRoof, 2].name = "aKraj" + 2;
        aKraj[numRoof, 3] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        vecKraj[numRoof, 3] = new Vector3((Main.houseWidth / 2) - (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) + (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 3].transform.position = vecKraj[numRoof, 3];
        aKraj[numRoof, 3].transform.localScale = scalePointMaster;
        aKraj[numRoof, 3].layer = Main.layerRoofBlock;
        aKraj[numRoof, 3].name = "aKraj" + 3;
        print("CreateRoof2()");
        CalcNear4Point();
        for (int i = 0; i <= numKrajPoint[numRoof]; i++)
        {
            lineKraj[numRoof, i] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            lineKraj[numRoof, i].layer = Main.layerRoofLine;
            lineKraj[numRoof, i].name = "lineKraj" + i;
        }
        DrawLineKraj();
        numKrajPoint[numRoof] = 4;
        numKonekPoint[numRoof] = 2;
        yield return new WaitForEndOfFrame();
        DrawTriangles();
        yield return new WaitForEndOfFrame();

        Main.numRoofMax++;
        Main.numRoof++;
    }
    /// <summary>
    /// Moves the existing markers of the default roof to Main's current sizes with the same layout
    /// as CreateRoofValmovaya, so the objects that routine created must exist. Main's roof counters
    /// are not incremented here.
    /// </summary>
    IEnumerator ResizeRoof()
    {
        numKonekPoint[numRoof] = 1;
        numKrajPoint[numRoof] = 3;
        if (fChangeWall)
        {
            // Roof length and width become house size plus wall width plus 1 and are written back
            // to Main.
            Main.aRoofLength[1] = houseLenght + wallWidth + 1;
            Main.aRoofWidth[1] = houseWidth + wallWidth + 1;
        }
        // Refreshes height0 before the positions below use it.
        CalcHeightRoof();
        vecKonek[numRoof, 0] = new Vector3(Main.houseWidth / 2, height0 + Main.aRoofHeight[1], (Main.houseLenght / 2) - (Main.aRoofLength[1] / 3));
        aKonek[numRoof, 0].transform.position = vecKonek[numRoof, 0];
        aKonek[numRoof, 0].transform.localScale = scalePointMaster;
        aKonek[numRoof, 0].layer = Main.layerRoofBlock;
        aKonek[numRoof, 0].name = "aKonek" + 0;
        aPointNearKonekKonek[0] = 1;
        vecKonek[numRoof, 1] = new Vector3(Main.houseWidth / 2, height0 + Main.aRoofHeight[1], (Main.houseLenght / 2) + (Main.aRoofLength[1] / 3));
        aKonek[numRoof, 1].transform.position = vecKonek[numRoof, 1];
        aKonek[numRoof, 1].transform.localScale = scalePointMaster;
        aKonek[numRoof, 1].layer = Main.layerRoofBlock;
        aKonek[numRoof, 1].name = "aKonek" + 1;
        aPointNearKonekKonek[1] = 0; ;
        Vector3 forwardRoof = transform.forward;
        line[numRoof, 1].layer = Main.layerRoofLine;
        Vector3 vecDirect = (vecKonek[numRoof, 1] - vecKonek[numRoof, 0]).normalized;
        float directionDot = Vector3.Dot(vecDirect, transform.forward);
        angleLine = Vector3.Angle(forwardRoof, vecKonek[numRoof, 0] - vecKonek[numRoof, 1]);
        if ((vecDirect.x >= 0 && vecDirect.z <= 0) || (vecDirect.x >= 0 && vecDirect.z >= 0))
        {
            angleLine = -angleLine;
        }
        vecLine = (vecKonek[numRoof, 0] + vecKonek[numRoof, 1]) / 2;
        line[numRoof, 1].transform.position = new Vector3(vecLine.x, vecLine.y, vecLine.z);
        line[numRoof, 1].transform.LookAt(aKonek[numRoof, 1].transform.position);
        // Unlike creation, the ridge here is oriented by LookAt plus a 90 degree pitch.
        line[numRoof, 1].transform.eulerAngles += new Vector3(90, 0, 0);
        line[numRoof, 1].transform.localScale = new Vector3(0.1f, Vector3.Distance(vecKonek[numRoof, 0], vecKonek[numRoof, 1]) / 2, 0.1f);

        vecKraj[numRoof, 0] = new Vector3((Main.houseWidth / 2) - (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) - (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 0].transform.position = vecKraj[numRoof, 0];
        aKraj[numRoof, 0].transform.localScale = scalePointMaster;
        aKraj[numRoof, 0].layer = Main.layerRoofBlock;
        aKraj[numRoof, 0].name = "aKraj" + 0;
        vecKraj[numRoof, 1] = new Vector3((Main.houseWidth / 2) + (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) - (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 1].transform.position = vecKraj[numRoof, 1];
        aKraj[numRoof, 1].transform.localScale = scalePointMaster;
        aKraj[numRoof, 1].layer = Main.layerRoofBlock;
        aKraj[numRoof, 1].name = "aKraj" + 1;
        vecKraj[numRoof, 2] = new Vector3((Main.houseWidth / 2) + (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) + (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 2].transform.position = vecKraj[numRoof, 2];
        aKraj[numRoof, 2].transform.localScale = scalePointMaster;
        aKraj[numRoof, 2].layer = Main.layerRoofBlock;
        aKraj[numRoof, 2].name = "aKraj" + 2;
        vecKraj[numRoof, 3] = new Vector3((Main.houseWidth / 2) - (Main.aRoofWidth[1] / 2), height0 - Main.roofDown, (Main.houseLenght / 2) + (Main.aRoofLength[1] / 2));
        aKraj[numRoof, 3].transform.position = vecKraj[numRoof, 3];
        aKraj[numRoof, 3].transform.localScale = scalePointMaster;
        aKraj[numRoof, 3].layer = Main.layerRoofBlock;
        aKraj[numRoof, 3].name = "aKraj" + 3;

        CalcNear4Point();
        for (int i = 0; i <= numKrajPoint[numRoof]; i++)
        {
            lineKraj[numRoof, i].layer = Main.layerRoofLine;
            lineKraj[numRoof, i].name = "lineKraj" + i;
        }
        DrawLineKraj();
        numKrajPoint[numRoof] = 4;
        numKonekPoint[numRoof] = 2;
        yield return new WaitForEndOfFrame();
        DrawTriangles();
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Heron's formula: for sides 3, 4 and 5, p is 6 and the area is sqrt(6 * 3 * 2 * 1) = 6.
    /// Collinear points give zero.
    /// </summary>
    public float AreaOfTriangle(Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float a = Vector3.Distance(p1, p2);
        float b = Vector3.Distance(p2, p3);
        float c = Vector3.Distance(p3, p1);
        float p = (a + b + c) * 0.5f;
        return Mathf.Sqrt(p * (p - a) * (p - b) * (p - c));
    }
    void OnGUI()
    {
    }
}
