/*
 * Places and keeps one pipe-like block in the scene. It reads placement, diameter and floor from
 * static state in Main, Pointer, Menu and Camera1, and writes its own transform back into Main's
 * per-index arrays. Start takes an index from Main.num, sizes the object from the pointer for a
 * new placement or from the saved arrays on load, sets its layer by floor, and stores the result
 * through SaveData. Each frame, Update runs Status, IsCorner, MenuPos and Text, then handles the
 * delete flags and, while the block is hovered, publishes its position and selection to Main.
 */
using System;
using UnityEngine;

public class Communication : MonoBehaviour
{
    bool fModify;
    int floor = 1;
    float lenght;
    /// <summary>
    /// Reassigned in Start, which then increments Main.num so that the next instance receives the
    /// next index.
    /// </summary>
    int num = Main.num;
    int diametr = 16;
    /// <summary>
    /// Diameter divided by 100, for example 16 becomes 0.16. Start uses it as the x and z scale of
    /// a new placement.
    /// </summary>
    float diametrScale = 0.16f;
    /// <summary>
    /// Distance in world units from an end within which IsCorner treats the hit point as being at
    /// that end.
    /// </summary>
    float cornerWidth = 1f;
    float height;
    int menuX;
    int menuY;
    public float temp = 2f;
    string modOperation;
    int numAddBuilding;
    string parentNext;
    string parentPrev;
    string tagBlock = "";
    string typeS;
    int type;
    public Texture2D[] tex = new Texture2D[texMax];
    Shader shDiffuse;
    Shader shTransparentDiffuse;
    /// <summary>
    /// Grid divisions per unit used by MoveBlock, which rounds to 1/snap. With snap 4, a point at x
    /// 2.37 gives Round(9.48)/4 = 2.25.
    /// </summary>
    int snap;
    string sideMove = "-";
    public TextMesh textMesh = new TextMesh();
    Vector3 vecMouse;
    Vector3 vecMouseDelta;
    Vector3 vecMousePrev;
    /// <summary>
    /// Side fills these: vecLeft and vecRight are world-space end points along x, while vecFront
    /// and vecRear are half-z offsets relative to the position.
    /// </summary>
    Vector3 vecFront;
    Vector3 vecLeft;
    Vector3 vecRear;
    Vector3 vecRight;
    Vector3 vecPoint;
    /// <summary>
    /// Baseline position and scale, captured on the click that starts a "mod" operation.
    /// </summary>
    Vector3 vecPosition0;
    Vector3 vecPosition;
    Vector3 vecScale0;
    float width;
    static int texMax = 35;

    void Start()
    {
        // Both shaders are looked up once, and Status switches between them every frame.
        shDiffuse = Shader.Find("Diffuse");
        shTransparentDiffuse = Shader.Find("Transparent/Diffuse");
        snap = Main.snap;
        num = Main.num;
        Main.num++;
        // Diameter of the pipe currently selected in Main.otoleniePipe.
        diametr = Main.otoleniePipe[Main.otoplenieArrNum];
        diametrScale = Main.otoleniePipe[Main.otoplenieArrNum] / 100f;

        floor = Main.numFloor;

        if (Menu.sMenutype == "menuWork")
        {
            if (!Main.fLoad)
            {
                print(" P.vecSc:" + Pointer.vecScale);
                transform.position = Pointer.vecPosition;
                // The y scale is half the pointer length, matching CalculateSV, which doubles y to
                // get the length: a pointer x of 6 gives a y scale of 3. The z rotation of 90
                // degrees lays the object's y axis horizontal.
                transform.localScale = new Vector3(diametrScale, Pointer.vecScale.x / 2f, diametrScale);
                transform.eulerAngles = new Vector3(Pointer.vecRotation.x, Pointer.vecRotation.y, 90f);
                // Reset so that the next placement does not reuse these values.
                Pointer.vecScale = Vector3.zero;
                Pointer.vecPosition = Vector3.zero;
                Pointer.vecRotation = Vector3.zero;

                // During foundation generation, the Main block arrays at this same index override
                // the pointer placement. The y value is lowered by half of height[1] plus half of
                // height[0].
                if (Main.fFundGenBegin)
                {
                    floor = 0;
                    gameObject.layer = Main.layerFundament;
                    transform.position = new Vector3(Main.aVecBlock[num].x, Main.aVecBlock[num].y - Main.height[1] / 2f - Main.height[0] / 2f, Main.aVecBlock[num].z);
                    transform.localScale = new Vector3(Main.aVecBlockScale[num].x, Main.height[0], Main.aVecBlockScale[num].z);
                    transform.eulerAngles = Main.aVecBlockRotate[num];
                }
                Main.aBlockFloor[num] = floor;

                // The type comes from Menu.typeWall and is stored by index with the floor.
                type = Menu.typeWall;
                Main.aBlockType[num] = type;
            }
            else
            {
                // On load, scale, rotation, floor and type come from the arrays. Position is not
                // assigned here.
                transform.localScale = Main.aVecBlockScale[num];
                transform.eulerAngles = Main.aVecBlockRotate[num];
                floor = Main.aBlockFloor[num];
                type = Main.aBlockType[num];
            }
        }

        // Only floors 0 to 3 change the layer; any other value leaves it as it is.
        if (floor == 0)
        {
            gameObject.layer = Main.layerFundament;
        }
        if (floor == 1)
        {
            gameObject.layer = Main.layerFloor1;
        }
        if (floor == 2)
        {
            gameObject.layer = Main.layerFloor2;
        }
        if (floor == 3)
        {
            gameObject.layer = Main.layerFloor3;
        }

        // Camera1.nameBlock is compared with this name to detect hover.
        name = "Communication" + Convert.ToString(num);
        parentPrev = Camera1.nameBlock;
        Main.parent = name;
        Main.vecParent = transform.position;

        Side();
        CalculateSV();

        // Parent clears this flag on the object whose name equals Main.parentPrev.
        Main.fNewBlock = true;

        if (floor > 0)
        {
            GetComponent<Renderer>().material.SetTexture("_MainTex", Menu.texWall[1]);
        }
        else
        {
            GetComponent<Renderer>().material.SetTexture("_MainTex", Menu.texWall[0]);
        }

        // A zero scale means there is nothing to place. Destroy takes effect after the frame, so
        // the rest of Start still runs and SaveData stores the zero scale.
        if (transform.localScale == Vector3.zero)
        {
            Main.fLMBEnd = false;
            Destroy(gameObject);
        }

        height = transform.localScale.y;
        vecPosition = transform.position;

        Main.aCommunicationName[num] = name;
        SaveData();
        Main.fLMBEnd = false;
        Main.fLoadPart = false;
        print("Communication Main.fLMB" + Main.fLMB + " Main.fLMBEnd" + Main.fLMBEnd);
    }

    void Update()
    {
        Status();
        IsCorner();
        MenuPos();
        Text();
        // A zero scale in the array marks the entry as deleted. This check is skipped while a
        // building is being added.
        if ((Main.fLoad && Main.fLoadDelete) && !Main.fAddBuilding)
        {
            print("Comm--fLoadDe letefLoadDe lete");
            Main.aVecCommunicationScale[num] = Vector3.zero;
            Destroy(gameObject);
        }

        // Foundation regeneration removes only floor-0 blocks.
        if (Main.fFundGenDelete && floor == 0)
        {
            print("Comm--fFundGenDe lete");
            Main.aVecCommunicationScale[num] = Vector3.zero;
            Destroy(gameObject);
        }

        // Runs only while the block is hovered and no mouse-stroke flag is set.
        if ((Menu.sMenutype == "menuWork" && Camera1.nameBlock == name && !((Main.fLMB || Main.fLMBWrite || Main.fLMBEnd) || Main.fLMBBegin)))
        {
            Main.vecCommunication = transform.position;
            Main.parent = name;
            if ((Main.operation == "add" || Main.operation == "del"))
            {
                Main.numCommunicationCurr = num;
            }
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                Main.numCommunicationCurrSelect = num;
            }
            Main.vecCommunicationParent = transform.position;
            Main.vecCommunicationScale = transform.localScale;
            Pointer.vecRotation = transform.eulerAngles;
        }

    }

    /// <summary>
    /// When hovered, checks whether the hit point lies within cornerWidth of either end of the
    /// longer axis. If so, it stores a corner point and sets Main.fBorder. On the x axis, the
    /// corner is inset by half of blockFundWidth: position x 0, scale x 10 and width 0.4 give a
    /// left end of -5 and a corner at -4.8. When the block is shorter than 2 × cornerWidth, both
    /// checks can match and the second one wins.
    /// </summary>
    void IsCorner()
    {
        if (Camera1.nameBlock == name)
        {
            Main.fBorder = false;

            if (transform.localScale.x > transform.localScale.z)
            {
                if (Mathf.Abs(vecLeft.x - Camera1.vecPoint.x) < cornerWidth)
                {
                    if ((vecLeft.z - Camera1.vecPoint.z) > 0)
                    {
                        // The side of the hit point relative to the centre line selects the front
                        // or rear half-z offset.
                        Main.vecCommunicationCorner = new Vector3(transform.position.x - transform.localScale.x / 2f + Main.blockFundWidth / 2f, transform.position.y, transform.position.z - vecFront.z);
                    }
                    else
                    {
                        Main.vecCommunicationCorner = new Vector3(transform.position.x - transform.localScale.x / 2f + Main.blockFundWidth / 2f, transform.position.y, transform.position.z - vecRear.z);
                    }
                    Main.fBorder = true;
                }

                if (Mathf.Abs(vecRight.x - Camera1.vecPoint.x) < cornerWidth)
                {
                    if ((vecLeft.z - Camera1.vecPoint.z) > 0)
                    {
                        Main.vecCommunicationCorner = new Vector3(transform.position.x + transform.localScale.x / 2f - Main.blockFundWidth / 2f, transform.position.y, transform.position.z - vecFront.z);
                    }
                    else
                    {
                        Main.vecCommunicationCorner = new Vector3(transform.position.x + transform.localScale.x / 2f - Main.blockFundWidth / 2f, transform.position.y, transform.position.z - vecRear.z);
                    }
                    Main.fBorder = true;
                }
            }
            if (transform.localScale.z > transform.localScale.x)
            {
                // On the z axis, the ends are computed from the transform directly, and the corner
                // is inset by half the x scale.
                if (Mathf.Abs(transform.position.z - transform.localScale.z / 2f - Camera1.vecPoint.z) < cornerWidth)
                {
                    if ((vecLeft.x - Camera1.vecPoint.x) < 0)
                    {
                        Main.vecCommunicationCorner = new Vector3(transform.position.x + vecFront.x, transform.position.y, transform.position.z - transform.localScale.z / 2f + transform.localScale.x / 2f);
                    }
                    else
                    {
                        Main.vecCommunicationCorner = new Vector3(transform.position.x + vecRear.x, transform.position.y, transform.position.z - transform.localScale.z / 2f + transform.localScale.x / 2f);
                    }
                    Main.fBorder = true;
                }

                if (Mathf.Abs(transform.position.z + transform.localScale.z / 2f - Camera1.vecPoint.z) < cornerWidth)
                {
                    if ((vecLeft.x - Camera1.vecPoint.x) < 0)
                    {
                        Main.vecCommunicationCorner = new Vector3(transform.position.x + vecFront.x, transform.position.y, transform.position.z + transform.localScale.z / 2f - transform.localScale.x / 2f);
                    }
                    else
                    {
                        Main.vecCommunicationCorner = new Vector3(transform.position.x + vecRear.x, transform.position.y, transform.position.z + transform.localScale.z / 2f - transform.localScale.x / 2f);
                    }
                    Main.fBorder = true;
                }
            }
            if (!Main.fLMBEnd)
            {
                Pointer.vecRotation = transform.eulerAngles;
            }
        }
    }

    void OnCollider()
    {
    }

    /// <summary>
    /// Sets texture, transparency and tint for the current operation, and drives the delete, move
    /// and resize logic of the "mod" operation.
    /// </summary>
    void Status()
    {
        if (floor == 0)
        {
            GetComponent<Renderer>().material.SetTexture("_MainTex", Menu.texWall[0]);
        }
        // Upper floors retexture only when ChangeTypeMaterial returns true.
        if (floor >= 1 && ChangeTypeMaterial())
        {
            GetComponent<Renderer>().material.mainTexture = Menu.texWall[1];
        }

        // The block is opaque on the current floor, in "show" or in menuMaster. Otherwise it
        // becomes transparent with alpha Main.transparent.
        if ((floor == Main.numFloor || Main.operation == "show") || Menu.sMenutype == "menuMaster")
        {
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
            GetComponent<Renderer>().material.shader = shDiffuse;
        }
        else
        {
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, Main.transparent));
            GetComponent<Renderer>().material.shader = shTransparentDiffuse;
        }
        // Hover tints: green for "add", red for "del". A click while in "del" zeroes the entry and
        // destroys the block.
        if (Camera1.nameBlock == name)
        {
            if (Main.operation == "add")
            {
                GetComponent<Renderer>().material.SetColor("_Color", new Color(0.6f, 1f, 0.6f, 1f));
            }
            if (Main.operation == "del")
            {
                GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 0.6f, 0.6f, 1f));

                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    Main.aVecCommunicationScale[num] = Vector3.zero;
                    Destroy(gameObject);
                }
            }
            // A click on the hovered block in "mod" makes it Main.nameModify and records the
            // baseline and the mouse start.
            if ((Main.operation == "mod" && Main.elementOver == 0) && Menu.typeWall != 300)
            {
                GetComponent<Renderer>().material.SetColor("_Color", new Color(0.6f, 0.6f, 1f, 1f));
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    Main.fModifyBegin = false;
                    Main.nameModify = name;
                    Main.numCommunicationCurr = num;
                    vecScale0 = transform.localScale;
                    vecPosition0 = transform.position;
                    vecMousePrev = new Vector3(Camera1.vecPoint.x, 0, Camera1.vecPoint.z);
                }
                // On the first such frame, this records the parent links and the start position
                // that MoveBlock measures its delta from.
                if (!Main.fModifyBegin)
                {
                    Main.fModifyBegin = true;
                    Main.vecCommunicationParentBegin = transform.position;
                    Main.parentCommunicationNext = parentNext;
                    Main.parentCommunication = Camera1.nameBlock;
                    Main.parentCommunicationPrev = parentPrev;
                    GetComponent<Renderer>().material.SetColor("_Color", new Color(0.5f, 0.7f, 1f));
                }
                // While the button is held, the choice between move and modify is locked once
                // made. It resets to "-" when fLMBMod clears.
                if (Main.fLMBMod)
                {
                    if (!Main.fBlockEdge || Main.typeCursor == "Kraj")
                    {
                        if (modOperation != "modify")
                        {
                            modOperation = "move";
                        }
                    }
                    else
                    {

                        if (modOperation != "move")
                        {
                            modOperation = "modify";
                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            {
                                vecScale0 = transform.localScale;
                                vecPosition0 = transform.position;
                            }
                        }
                    }
                }
            }
            if (!Main.fLMBEnd)
            {
                Pointer.vecRotation = transform.eulerAngles;
            }
        }
        else if ((Main.operation == "mod" && Main.elementOver == 0) && Menu.typeWall != 300)
        {
            // Blocks that are not hovered also reset their baselines on click and switch to
            // "modify" while the button is held, so only the hovered block can reach "move".
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                vecScale0 = transform.localScale;
                vecPosition0 = transform.position;
                sideMove = "-";
            }
            if (Main.fLMBMod)
            {
                modOperation = "modify";
            }
        }
        if (Main.operation == "mod" && Main.elementOver == 0)
        {
            if (!Main.fLMBMod)
            {
                modOperation = "-";
            }
            // Moving applies only while Camera1 enables it and the cursor is not at an edge.
            if (modOperation == "move" && Camera1.fModMoveEnable && !Main.fBlockEdge)
            {
                MoveBlock();
            }
        }
        if (Main.operation == "mod")
        {
            // A marker drag on the block at Main.numBlockCurr copies the shared block transform
            // into this object through MoveSide.
            if ((Camera1.fModMarkerEnable && num == Main.numBlockCurr))
            {
                MoveSide();
            }
            if (name == Main.nameModify && !Camera1.fModMarkerMove)
            {
                // The block being modified, when not moved by a marker, is reset from the Main
                // block arrays at its index.
                transform.position = Main.aVecBlock[num];
                transform.localScale = Main.aVecBlockScale[num];
                transform.eulerAngles = Main.aVecBlockRotate[num];
            }
        }
    }

    /// <summary>
    /// When a new block exists, the object named Main.parentPrev records it as its next block and
    /// clears the flag, so only one object takes it.
    /// </summary>
    void Parent()
    {
        if (Main.fNewBlock)
        {
            if (name == Main.parentPrev)
            {
                Main.fNewBlock = false;
                parentNext = Main.parent;
            }
        }
    }

    void MoveSide()
    {
        // Side is recomputed after the copy so that the ends match the new transform before
        // SaveData stores it.
        transform.position = Main.vecBlock;
        transform.localScale = Main.vecBlockScale;
        transform.eulerAngles = Main.vecBlockRotate;
        Side();
        SaveData();
    }

    void MoveBlock()
    {
        // Snaps x and z to the grid and keeps y. The offset from the recorded start position is
        // published as a delta.
        transform.position = new Vector3(Mathf.Round(Camera1.vecPoint.x * snap) / snap, transform.position.y, Mathf.Round(Camera1.vecPoint.z * snap) / snap);
        Main.vecCommunicationParentDelta = transform.position - Main.vecCommunicationParentBegin;
        Main.vecCommunicationParent = transform.position;
        SaveData();
    }

    void Side()
    {
        vecLeft = transform.position - new Vector3(transform.localScale.x / 2f, 0f, 0f);
        vecRight = (transform.position + new Vector3(transform.localScale.x / 2f, 0f, 0f));
        vecFront = new Vector3(0, 0, transform.localScale.z / 2f);
        vecRear = new Vector3(0, 0, -transform.localScale.z / 2f);
    }


    void CalculateSV()
    {
        // Length is twice the y scale, for example y 3 gives 6. MenuPos overwrites this value
        // every frame.
        lenght = transform.localScale.y * 2;
    }

    bool ChangeTypeMaterial()
    {
        // True in menuMaster for typeWall below 100. In menuWork, true only on the click frame
        // while the block is hovered during "mod".
        if ((Menu.sMenutype == "menuMaster" && Menu.typeWall < 100) || ((((Menu.sMenutype == "menuWork" && Menu.typeWall < 100) && Camera1.nameBlock == name) && Input.GetKeyDown(KeyCode.Mouse0)) && Main.operation == "mod"))
        {
            return true;
        }
        return false;
    }

    void MenuPos()
    {
        // Takes the larger absolute horizontal scale as the length. On a tie, such as x and z both
        // 0.16, z is used.
        if (Math.Abs(transform.localScale.x) > Math.Abs(transform.localScale.z))
        {
            lenght = transform.localScale.x;
            width = transform.localScale.z;
        }
        else
        {
            lenght = transform.localScale.z;
            width = transform.localScale.x;
        }
    }

    void Text()
    {
        // Writes fixed text and position to textMesh every frame.
        textMesh.text = "12343452365346";
        textMesh.transform.position = new Vector3(1f, 2f, 1f);
    }

    void SaveData()
    {
        // Writing is skipped only while the marker is enabled but not moving. This lets MoveSide
        // store its result only during an actual marker move.
        if (!Camera1.fModMarkerEnable || Camera1.fModMarkerMove)
        {
            Main.aVecCommunication[num] = transform.position;
            Main.aVecCommunicationScale[num] = transform.localScale;
            Main.aVecCommunicationRotate[num] = transform.eulerAngles;
            Main.aCommunicationType[num] = type;
        }
    }
}
