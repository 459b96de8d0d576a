/*
 * Drives the 3D cursor marker that previews where walls, elements, plates and roof pieces go. In
 * the work menu it is tinted by the current operation; while the left button is held (Main.fLMB)
 * it stretches from the fixed start point vecBegin to the snapped cursor to preview a wall
 * segment, publishing its scale, position and rotation in statics that OnGUI prints. With the
 * button up it snaps to Camera1.vecPoint on the grid, to a wall end, or to the roof cursor,
 * depending on Main.typeCursor and Main.numFloor. With the plate tool in add mode it takes the
 * plate's size and snaps like a slab. Every frame it stores its position in Main.aVecBuilding0[1].
 */
using UnityEngine;

//==============================================================
// Класс Pointer - работа с точкой 
//==============================================================
public class Pointer : MonoBehaviour
{
    //====================================================
    public GUIStyle gsCalc;

    //====================================================
    float angle;
    /// <summary>
    /// When set and the view is not 3D, the marker is shown at the stored vecPosition and
    /// vecRotation instead of following the cursor; when clear it is hidden in that view.
    /// </summary>
    public static bool fNear;

    /// <summary>
    /// Last computed preview transform; the statics keep it between frames and across instances.
    /// </summary>
    public static Vector3 vecPosition;
    public static Vector3 vecRotation;
    public static Vector3 vecScale;
    /// <summary>
    /// Base marker size: a small cube while idle, the full segment while dragging; Status scales it
    /// in modify mode.
    /// </summary>
    public static Vector3 vecScaleBase;
    /// <summary>
    /// Set to Main.wallWidth whenever the button is up with a wall tool; 0 until then.
    /// </summary>
    float scaleMin;
    /// <summary>
    /// Copied from Main.snap in Start; positions are rounded to 1/snap, so snap 10 gives a 0.1
    /// grid.
    /// </summary>
    float snap;
    float thickness = 0.02f;
    float scaleCommunication = 0.2f;//масштаб элементов коммуникаций
    Vector3 vecNorm;

    /// <summary>
    /// Start of the dragged segment at the current floor's mid-height; set once per drag.
    /// </summary>
    public static Vector3 vecBegin;
    public static Vector3 vecBeginNorm;
    Vector3 vecEnd;

    Shader shTransparentDiffuse;


    void Awake()
    {
        // Looked up in Awake so it is ready when Start assigns it to the material.
        shTransparentDiffuse = Shader.Find("Transparent/Diffuse");
    }

    //--------------------------------------------------------------
    // Start is called before the first frame update
    //--------------------------------------------------------------
    void Start()
    {
        snap = Main.snap;
        transform.eulerAngles = Vector3.zero;
        GetComponent<Renderer>().material.shader = shTransparentDiffuse;
    }
    //............................



    //--------------------------------------------------------------
    // Update is called once per frame
    //--------------------------------------------------------------
    void Update()
    {
        // Active in the work menu, or while an added building is being moved in any menu.
        if (Menu.sMenutype == "menuWork" || Main.fAddBuildingMove )
        {
            if (Menu.sMenutype == "menuWork")
            {

                // Floor number 10 stands for the roof; lower numbers use the wall status colours.
                if (Main.numFloor < 10)
                    Status();
                else
                    StatusRoof();





            //---------------------------------------------------------
            // Нажата ЛКМ
            //---------------------------------------------------------
                if (Main.fLMB)
                {

                    // First frame of a drag: clearing fLMBBegin and setting fLMBEnd makes this
                    // block run once, fixing the start point.
                    if (Main.fLMBBegin)
                    {
                        print("Main.fLMBBegin==true");
                        Main.fLMBBegin = false;
                        Main.fLMBEnd = true;

                        vecBegin = new Vector3(transform.position.x, Height(), transform.position.z);
                        vecEnd = transform.position;

                        vecScaleBase = new Vector3(scaleMin, Main.height[Main.numFloor], scaleMin);

                        transform.position = new Vector3(transform.position.x, Height(), transform.position.z);
                        Main.vecBlockScale = transform.localScale;

                        vecPosition = transform.position;
                    }


                    // On every drag frame the end point follows the cursor at the same mid-height
                    // and is snapped to the grid.
                    vecEnd = new Vector3(Camera1.vecPoint.x, Height(), Camera1.vecPoint.z);


                    //--------------------------------------------------
                    vecEnd = new Vector3(Mathf.Round(vecEnd.x * snap) / snap, vecEnd.y, Mathf.Round(vecEnd.z * snap) / snap);

                    Vector3 vecDist = vecEnd - vecBegin;
                    vecDist = vecDist.normalized;

                    // Vector3.Angle is unsigned (0–180), so the sign comes from x: end (0,1) from
                    // the start gives 0, (1,0) gives 90, (-1,0) gives -90; the marker is then
                    // turned by angle + 90.
                    angle = Vector3.Angle(Vector3.forward, vecEnd - vecBegin);
                    if (vecDist.x <= 0)
                        angle = -angle;
                    //.............................


                    //---------------------------------------------
                    // горизонтальные коммуникации
                    //--------------------------------------------
                    if (Main.numFloor > 0)
                    {
                        // Segment length is the start-to-end distance, height is the floor height
                        // and depth is wallWidth, or blockFundWidth on floor 0; start (0,0) and
                        // end (3,4) give length 5, centred at (1.5, 2).
                        vecScaleBase = new Vector3(Vector3.Distance(vecEnd, vecBegin), Main.height[Main.numFloor], Main.wallWidth);
                    }
                    else
                        vecScaleBase = new Vector3(Vector3.Distance(vecEnd, vecBegin), Main.height[Main.numFloor], Main.blockFundWidth);
                    //...............................

                    transform.localScale = vecScaleBase;

                    transform.eulerAngles = new Vector3(0, angle + 90, 0);
                    transform.position = (vecEnd + vecBegin) / 2;

                    //---------------------
                    vecScale = transform.localScale;
                    vecPosition = transform.position;
                    vecRotation = transform.eulerAngles;
                }//if (Main.fLMB)
                //..........................................................

                if (Main.fLMBElement)
                {

                    // Element mode turns the placement around the selected block Main.vecBlock by
                    // the wall rotation saved in vecRotation.
                    print("Main.fLMBElement==true");

                    if (Main.fLMBBegin)
                    {
                        Main.fLMBBegin = false;
                        Main.fLMBEnd = true;
                    }




                    // Horizontal distance only; y is ignored.
                    float dist = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(Main.vecBlock.x, 0, Main.vecBlock.z));

                    float distX = transform.position.x - Main.vecBlock.x;
                    float distZ = transform.position.z - Main.vecBlock.z;



                    // If the pointer lies more than a wall width to one side in x, the x sign
                    // picks the side; otherwise -90 is used when z is positive and x nonzero, and
                    // +90 in every other case.
                    if (Mathf.Abs(distX) > Main.wallWidth)
                    {
                        if (distX <= 0)
                            angle = vecRotation.y + 90;
                        else
                            angle = vecRotation.y - 90;
                    }
                    else
                    {
                        if ((distX > 0 && distZ > 0) || (distX < 0 && distZ > 0))
                            angle = vecRotation.y - 90;
                        else
                            angle = vecRotation.y + 90;
                    }



                    //----------------------------------------
                    if (vecRotation.y < 90 || vecRotation.y >= 270)
                        angle -= 180;

                    // After a 180-degree flip for wall rotations below 90 or from 270, the point
                    // lies on a circle of radius dist around the block: angle 90 and dist 2 give x
                    // + 2 at the same z.
                    vecPosition = new Vector3(Main.vecBlock.x + dist * Mathf.Sin(angle * Mathf.Deg2Rad), Height(), Main.vecBlock.z + dist * Mathf.Cos(angle * Mathf.Deg2Rad));



                    Main.vecElementRotate = vecRotation;
                    transform.eulerAngles = new Vector3(0, angle + 90, 0);

                }//if (Main.fLMBElement)
                //..........................................................
            }




            //---------------------------------------------------------
            // ЛКМ отжата - точка привязана к объекту
            //---------------------------------------------------------
            if (Menu.sMenutype == "menuWork" && !Main.fLMB || Main.fAddBuildingMove )
            {

                // With the button up the marker adopts the rotation of the block under the cursor.
                transform.eulerAngles = Main.vecBlockRotate;

                //---------------------
                // стены => не Фундамент и не крыша
                if (Main.numFloor != 10)
                {


                    // Wall tools (below 400) size the marker as a wallWidth square as tall as the
                    // block; communication tools use a fixed 0.2 cube.
                    if (Menu.typeWall < 400)
                    {
                        scaleMin = Main.wallWidth;
                        vecScaleBase = new Vector3(scaleMin, Main.vecBlockScale.y, scaleMin);
                    }
                    else
                        vecScaleBase = new Vector3(scaleCommunication, scaleCommunication, scaleCommunication);

                 


                    //---------------------------------------------------
                    // Если курсор НЕ на концах профиля
                    if (Main.typeCursor == "-")
                    {

                        // Walls snap x and z to the grid at the block's height; communications
                        // keep the cursor's height.
                        if (Menu.typeWall < 400)
                            transform.position = new Vector3(Mathf.Round(Camera1.vecPoint.x * snap) / snap, Main.vecBlock.y, Mathf.Round(Camera1.vecPoint.z * snap) / snap);
                        else
                            transform.position = new Vector3(Mathf.Round(Camera1.vecPoint.x * snap) / snap, Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z * snap) / snap);


                        transform.localScale = vecScaleBase;



                        // In the 2D view the marker appears only when fNear is set, at the stored
                        // transform; otherwise a zero scale hides it.
                        if (!Main.f3D)
                        {
                            if (fNear)
                            {
                                transform.localScale = new Vector3(scaleMin, scaleMin, scaleMin);
                                transform.position = vecPosition;
                                transform.eulerAngles = vecRotation;
                            }
                            else
                            {
                                transform.localScale = Vector3.zero;
                            }
                        }
                    }

                    

                    //---------------------------------------------------
                    // Если курсор на краю стены
                    else if (Main.typeCursor == "Kraj")
                    {
                        // On a wall end the marker widens to wallWidth + Marker.dWidth + 0.01 and
                        // is twice Height() tall, placed at the stored vecPosition.
                        transform.localScale = new Vector3(Main.wallWidth + Marker.dWidth + 0.01f, 2 * Height(), Main.wallWidth + Marker.dWidth + 0.01f);
                        transform.position = vecPosition;
                    }





                    else
                        transform.position = new Vector3(Camera1.vecPoint.x, Camera1.vecPoint.y, Camera1.vecPoint.z);



                    // Если курсор не на горизонтальной поверхности 
                    if (Camera1.vecNorm.y != 0 && Main.typeCursor != "Kraj" && Menu.typeWall < 400)
                        transform.position = new Vector3(Mathf.Round(transform.position.x * snap) / snap, transform.position.y + Main.vecBlockScale.y / 2, Mathf.Round(transform.position.z * snap) / snap);


                    // The edge flag is cleared each frame unless a modify drag is in progress.
                    if (!Main.fLMBMod)
                        Main.fBlockEdge = false;
                }
                //---------------------------------------------------------



                //-----------------------------------
                // Крыша
                if ((Main.numFloor == 10))
                {

                    // On the roof the marker follows the raw cursor and is 0.01 larger than
                    // Roof.scalePointWork on each axis.
                    transform.position = Camera1.vecPoint;
                    transform.localScale = new Vector3(Roof.scalePointWork.x + 0.01f, Roof.scalePointWork.y + 0.01f, Roof.scalePointWork.z + 0.01f);
                }
            }



            //-------------------------------------------
            if ((Menu.typeWall == 300) && (Main.operation == "add"))
            {

                // Runs after the blocks above, so in plate add mode the marker takes the plate
                // size and the slab snapping rules: widths 1 and 1.2 on a 0.1 grid, 1.5 on a 0.25
                // grid.
                transform.localScale = new Vector3(Main.plateLenght, Main.plateThickness, Main.plateWidth);

                if (Main.plateWidth == 1.0f || Main.plateWidth == 1.2f)
                    transform.position = new Vector3(Mathf.Round(Camera1.vecPoint.x * 10) / 10.0f, Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z * 10) / 10.0f);

                if (Main.plateWidth == 1.5f)
                    transform.position = new Vector3(Mathf.Round(Camera1.vecPoint.x * 4) / 4.0f, Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z * 4) / 4.0f);
            }
        }

        // Written every frame, whether or not any branch above ran.
        Main.aVecBuilding0[1] = transform.position;
    }//Update
    //...................





    void Corner()
    {
    }




    //------------------------------------------------------
    // Высота точки в зависимости от высоты этажа  и типа стены 
    //------------------------------------------------------
    float Height()
    {
        //--------------------------
        float height = 0;
        // Sums floor heights 1..numFloor, then subtracts half the current one to reach mid-height:
        // floor 2 with heights 3 and 2.8 gives 5.8 - 1.4 = 4.4; floor 0 gives -height[0] / 2.
        for (int i = 1; i <= Main.numFloor; i++)
            height += Main.height[i];
        //--------------------------

        //---------------------------
        height = height - Main.height[Main.numFloor] / 2;


        return height;
    }//Height
    //.......................




    void Status()
    {
        // Half-transparent tint by operation; in modify mode the cursor type also shapes the
        // marker from vecScaleBase.x: "hor" three times wider, "vert" three times taller, "move"
        // 1.5 times in both.
        if (Main.operation == "add")
            GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 1, 0.5f, 0.5f));

        if (Main.operation == "del")
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 0.6f, 0.6f, 0.5f));

        if (Main.operation == "mod")
        {
            GetComponent<Renderer>().material.SetColor("_Color", new Color(0.6f, 0.6f, 1, 0.5f));

            if (Main.typeCursor == "hor")
                transform.localScale = new Vector3(vecScaleBase.x * 3, vecScaleBase.x, vecScaleBase.z);

            if (Main.typeCursor == "vert")
                transform.localScale = new Vector3(vecScaleBase.x, vecScaleBase.x * 3, vecScaleBase.z);

            if (Main.typeCursor == "move")
                transform.localScale = new Vector3(vecScaleBase.x * 1.5f, vecScaleBase.x * 1.5f, vecScaleBase.z);
        }
    }//Status
    //.........................




    void StatusRoof()
    {
        // Roof add mode gets an opaque green tint; other roof operations keep the last colour.
        if (Main.operation == "add")
            GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 1, 0.5f));
    }








    /// <summary>
    /// While dragging, prints the segment's x, y and z scale and its angle, each rounded to two
    /// decimals (3.14159 → 3.14), in a strip at the top-left corner of the work area.
    /// </summary>
    void OnGUI()
    {
        if (Main.fLMB)
        {
            float a = Mathf.Round(vecScale.x * 100) / 100.0f;
            float w = Mathf.Round(vecScale.y * 100) / 100.0f;
            float d = Mathf.Round(vecScale.z * 100) / 100.0f;
            float g = Mathf.Round(angle * 100) / 100.0f;

            GUI.Box(new Rect(Menu.menuLeftWidth, Menu.menuTopHeight, 240, 30), " ", gsCalc);
            GUI.Label(new Rect(Menu.menuLeftWidth + 5, Menu.menuTopHeight + 3, 150, 30), "Д:" + a);
            GUI.Label(new Rect(Menu.menuLeftWidth + 55, Menu.menuTopHeight + 3, 150, 30), "Ш:" + w);
            GUI.Label(new Rect(Menu.menuLeftWidth + 105, Menu.menuTopHeight + 3, 150, 30), "В:" + d);
            GUI.Label(new Rect(Menu.menuLeftWidth + 155, Menu.menuTopHeight + 3, 150, 30), "Угол:" + g);
        }
    }
    //............................................
}//class
