/*
 * Drives one wall or foundation block of a house plan, tied by the index num to per-block slots in
 * the static arrays of Main and Calculate. Start takes the next index from Main.num and sizes and
 * places the block. In work mode it uses the first-block default, the Pointer values, generated
 * foundation data or loaded data; in other menu modes it uses the house perimeter. It then sets
 * the layer by floor and writes position, scale, rotation and type back through SaveData. Each
 * frame Update calls Status for colouring and add, delete and modify clicks, IsCorner for corner
 * snapping and MenuPos for footprint size. In master mode Update calls Resize again whenever house
 * or wall settings in Main differ from the cached copies. ToDestroy zeroes the shared slot before
 * destroying the object.
 */
using System;
using UnityEngine;

public class Block : MonoBehaviour
{
    /// <summary>
    /// IsCorner treats the cursor as near a corner when its distance to a block end along the long
    /// axis is below this value.
    /// </summary>
    float cornerWidth = 1; //точность поиска углов (кол-во ед.измерения)
    int floor = 1; //номер этажа, на котором размещается данный блок
    /// <summary>
    /// Start reads Main.num again and then increments it, so the value that counts is the one read
    /// in Start. It indexes every per-block array in Main and Calculate.
    /// </summary>
    int num = Main.num; //номер данного блока в массиве aVecBlock
    string tagBlock = ""; //human метка
    /// <summary>
    /// texMax is static and its initializer runs before any instance is built, so this array gets
    /// 35 slots.
    /// </summary>
    public Texture2D[] tex = new Texture2D[texMax]; //масссив текстур, которые будут наложены
    public TextMesh textMesh = new TextMesh(); //подпись
    /// <summary>
    /// Indexed by type in Side and Resize, so type must lie in 0..69 for this 70-entry table. Side
    /// and Resize both multiply by the factor twice. For type 0 and a 4-unit block, scaleMax is 4 *
    /// 1.05 = 4.2 and the texture repeat is 4.2 * 1.05 = 4.41.
    /// </summary>
    float[] scaleTex = new float[] //коэффициенты растяжения текстуры под каждый из типов блоков (стены - дома, фундамента)
    {
        1.05f, 0.95f, 2.7f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f,
        1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f,
        1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f,
        1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f,
        1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f,
        1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f,
        1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f, 1.05f
    };
    string sideMove = "-"; //ед.измерения
    public float temp = 2.0f;
    private static int texMax = 35;

    private bool fModify;
    /// <summary>
    /// Set each frame by MenuPos to the larger horizontal scale component.
    /// </summary>
    private float lenght;
    private float height;
    /// <summary>
    /// Copies of Main.houseLenght and Main.houseWidth taken at the last Resize; Update compares
    /// them with Main to detect a house size change.
    /// </summary>
    private float houseLenght;
    private float houseWidth;
    private int menuX;
    private int menuY;
    /// <summary>
    /// Holds "modify", "move" or "-". Status chooses the value, and a chosen operation holds until
    /// Main.fLMBMod clears and resets it to "-".
    /// </summary>
    private string modOperation;
    private int numAddBuilding;
    private string parentNext;
    private string parentPrev;
    private string typeS;
    private int type;
    private string sBlockPos;
    /// <summary>
    /// scaleMax is the texture repeat along the block's length and scaleAvr the repeat across it;
    /// Side and Resize fill both.
    /// </summary>
    private float scaleMax;
    private float scaleAvr;
    private Shader shDiffuse;
    private Shader shTransparentDiffuse;
    private Renderer rend;
    /// <summary>
    /// Grid divisor for MoveBlock, which rounds positions to steps of 1/snap.
    /// </summary>
    private int snap;
    private Vector3 vecMouse;
    private Vector3 vecMouseDelta;
    private Vector3 vecMousePrev;
    /// <summary>
    /// vecLeft and vecRight are world points at the x ends; vecFront and vecRear are half-depth
    /// offsets along z. Side fills all four, and IsCorner reads them.
    /// </summary>
    private Vector3 vecFront;
    private Vector3 vecLeft;
    private Vector3 vecRear;
    private Vector3 vecRight;
    private Vector3 vecPoint;
    /// <summary>
    /// vecPosition0 and vecScale0 hold the block's state at the click that starts a modify drag.
    /// </summary>
    private Vector3 vecPosition0;
    private Vector3 vecPosition;
    private Vector3 vecScale0;
    /// <summary>
    /// Resize sets this to the wall or foundation thickness, but MenuPos overwrites it every frame
    /// with the smaller horizontal scale. So the check in Update compares Main.wallWidth with the
    /// block's actual footprint thickness.
    /// </summary>
    private float width;

    private void Start()
    {
        // Cached for the shader swaps in Status.
        rend = GetComponent<Renderer>();
        // Both shaders are looked up by name once here; Status switches between them for opaque
        // and see-through display.
        shDiffuse = Shader.Find("Diffuse");
        shTransparentDiffuse = Shader.Find("Transparent/Diffuse");
        snap = Main.snap;
        // Take the shared counter and advance it so the next Block created gets the next slot.
        num = Main.num;
        Main.num++;
        floor = Main.numFloor;
        numAddBuilding = Main.numAddBuilding;
        // "menuWork" places single blocks freely; any other menu lays blocks out automatically
        // from the house settings.
        if (Menu.sMenutype == "menuWork")
        {
            if (!Main.fLoad)
            {
                // Blocks 0 and 1 get a fixed first-floor size, raised by half the floor height so
                // their bottom sits at y = 0.
                if (num < 2)
                {
                    floor = 1;
                    transform.localScale = new Vector3(6.4f, Main.height[floor], Main.blockFundWidth);
                    transform.position = new Vector3(6.4f, Main.height[floor] / 2, Main.blockFundWidth);
                }
                else
                {
                    print(" P.vecSc:" + Pointer.vecScale);
                    // Copy the transform prepared in Pointer, then zero Pointer so a later block
                    // cannot reuse it. If nothing was prepared, the scale stays zero and the check
                    // near the end of Start removes the block.
                    transform.position = Pointer.vecPosition;
                    transform.localScale = Pointer.vecScale;
                    transform.eulerAngles = Pointer.vecRotation;
                    Pointer.vecScale = Vector3.zero;
                    Pointer.vecPosition = Vector3.zero;
                    Pointer.vecRotation = Vector3.zero;

                    // During foundation generation this block goes under the wall stored at the
                    // same index. Its centre drops by half the first-floor height plus half the
                    // foundation height. Example: wall centre 1.5, height[1] = 3, height[0] = 0.5
                    // gives 1.5 - 1.5 - 0.25 = -0.25, so the slab spans -0.5..0.
                    if (Main.fFundGenBegin)
                    {
                        floor = 0;
                        gameObject.layer = Main.layerFundament;
                        transform.position = new Vector3(Main.aVecBlock[num].x,
                            Main.aVecBlock[num].y - Main.height[1] / 2 - Main.height[0] / 2,
                            Main.aVecBlock[num].z);
                        transform.localScale = new Vector3(Main.aVecBlockScale[num].x, Main.height[0], Main.aVecBlockScale[num].z);
                        transform.eulerAngles = Main.aVecBlockRotate[num];
                    }

                    Main.aBlockFloor[num] = floor;

                    type = Menu.typeWall;
                    // Gas-block dimensions are stored per block from the currently selected list
                    // entries, so later menu changes do not alter this block.
                    if (type == Menu.typeWallGazoblock)
                    {
                        Main.aBlockTypeGazoblockLenght[num] = Main.GazoblockLenght[Main.GazoblocklenghtNum];// хранение длины гаозоблока
                        Main.aBlockTypeGazoblockWidth[num] = Main.wallGazoblockWidth[Main.wallGazoblockWidthNum];
                        Main.aBlockTypeGazoblockHeight[num] = Main.GazoblockHeight[Main.GazoblockHeightNum];
                    }

                    Debug.Log("type: " + type + "Main.aBlockTypeGazoblockLenght[" + num + "]=" + Main.aBlockTypeGazoblockLenght[num]);

                    Main.aBlockType[num] = type;
                }
            }
            else
            {
                // Loading restores scale, rotation, floor and type from the arrays; this branch
                // does not set position.
                transform.localScale = Main.aVecBlockScale[num];
                transform.eulerAngles = Main.aVecBlockRotate[num];
                floor = Main.aBlockFloor[num];
                type = Main.aBlockType[num];
            }
        }
        else
        {
            // sBlockPos picks which side of the house perimeter Resize puts this block on.
            sBlockPos = Main.sBlockPos;
            // Blocks of the main house (numAddBuilding 0) are laid out from the house size; blocks
            // of an added building copy their stored position and scale.
            if (numAddBuilding == 0)
            {
                Main.aBlockFloor[num] = floor;

                Resize();
            }
            else
            {
                floor = Main.aBlockFloor[num];
                ResizeAddBuilding();
            }
        }

        // Floors 0 to 3 map to their own layers; any other floor keeps the object's current layer.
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

        // Selection elsewhere compares Camera1.nameBlock with this name, so the name must stay
        // unique per index.
        this.name = "Block" + Convert.ToString(num);
        // Remembers the block that was hovered when this one was created; Status passes it on as
        // Main.parentPrev when modifying.
        parentPrev = Camera1.nameBlock;
        Main.parent = this.name;
        Main.vecParent = transform.position;
        // Side must run before texturing and saving because it sets the edge vectors and the
        // texture repeat from the current scale.
        Side(); //контуры сторон блока
        CalculateSV();
        Main.fNewBlock = true;
        if (floor > 0)
        {
            GetComponent<Renderer>().material.SetTexture("_MainTex", Menu.texWall[1]);
        }
        else
        {
            GetComponent<Renderer>().material.SetTexture("_MainTex", Menu.texWall[0]);
        }
        // A zero scale means no size was supplied. Clear the load and click flags so input carries
        // on, then remove the block before it is registered.
        if (transform.localScale == Vector3.zero)
        {
            Main.fLMBEnd = false;
            Main.fLoadPart = false;
            ToDestroy();  //Remove
            return;
        }
        // Cached so Update can spot a change in Main.height[floor].
        height = transform.localScale.y;
        vecPosition = transform.position;
        Main.aBlockName[num] = name;

        // Write transform and type to the shared arrays before marking the slot as present.
        SaveData();
        Main.aBlockIs[num] = true;
        Main.fLMBEnd = false;
        Main.fLoadPart = false;
    }

    private void Update()
    {
        // Status runs first so colour and modify input are settled before corner detection and
        // footprint measurement run in the same frame.
        Status();
        IsCorner();
        MenuPos();
        Text();

        // A load-delete request clears every block except while an added building is active.
        // Zeroing the stored scale marks the slot as deleted in the saved data.
        if (Main.fLoad == true && Main.fLoadDelete == true && Main.fAddBuilding == false)
        {
            print("fLoadDe letefLoadDe lete");
            Main.aVecBlockScale[num] = Vector3.zero; //при удалении              
            ToDestroy();  //Remove
        }

        // Foundation regeneration removes only floor-0 blocks, leaving walls in place.
        if (Main.fFundGenDelete == true && floor == 0)
        {
            print("fFundGenDe lete");
            Main.aVecBlockScale[num] = Vector3.zero; //при удалении              
            ToDestroy();  //Remove
        }

        if (Menu.sMenutype == "menuMaster")
        {
            // Since && binds tighter than ||, each floor test pairs only with its own comparison.
            // Example: a floor-3 block after numFloorMax drops to 2 meets floor > numFloorMax, so
            // Resize removes it.
            if (houseLenght != Main.houseLenght
                || houseWidth != Main.houseWidth
                || floor > 0 && width != Main.wallWidth
                || type != Menu.typeWall && Menu.typeWall < 100
                || height != Main.height[floor] && floor != 0
                || floor > Main.numFloorMax
                || floor == 0 && width != Main.blockFundWidth
                || floor == 0 && height != Main.height[0]
                )   //изменились размеры дома
            {
                if (numAddBuilding == 0)
                {
                    Resize();

                }
                else
                {
                    ResizeAddBuilding(); // Размещение
                }
                // The top floor also casts rays upward from its top face with MansardaBlock.
                if (floor == Main.numFloorMax)
                {
                    MansardaBlock();
                }
            }
        }

        if (Menu.sMenutype == "menuWork" || Main.fAddBuildingMove == true)
        {
            // The hovered block publishes its position, scale and rotation when no mouse phase is
            // active, so the pointer and new blocks can copy them.
            if (Camera1.nameBlock == name
                    && Main.fLMB == false
                    && Main.fLMBWrite == false
                    && Main.fLMBEnd == false
                    && Main.fLMBBegin == false)
            {
                Main.vecBlock = transform.position;
                Main.parent = name;
                if (Main.operation == "add" 
                    || Main.operation == "del")
                {
                    Main.numBlockCurr = num;
                }

                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    Main.numBlockCurrSelect = num;

                }
                Main.vecParent = transform.position;
                Main.vecBlockScale = transform.localScale;
                Pointer.vecRotation = transform.eulerAngles;
            }

            // Parsed as (hovered && mod && click) || stored height differs. A mismatch between
            // Main.aVecBlockScale[num].y and the current scale therefore re-applies the stored
            // height on any frame, then re-centres the block vertically and saves it.
            if (Camera1.nameBlock == name
                 && Main.operation == "mod"
                 && Input.GetKeyDown(KeyCode.Mouse0)
                || Main.aVecBlockScale[num].y != transform.localScale.y)
            {
                print(Menu.sMenutype);
                Main.vecBlockScale.y = Main.height[floor]; 

                transform.localScale = new Vector3(transform.localScale.x, Main.aVecBlockScale[num].y, transform.localScale.z);
                Main.aVecBlockScale[num] = transform.localScale;
                Main.vecBlockScale = transform.localScale;
                print("nameBl:" + Camera1.nameBlock + " lScale" + transform.localScale);
                Height();
                SaveData();
            }
        }
        // While an added building is moved, each of its blocks sits at its stored offset plus that
        // building's origin, so the whole building moves together.
        if (numAddBuilding > 0 && Main.fAddBuildingMove == true)
        {
            transform.position = Main.aVecBlock[num] + Main.aVecBuilding0[numAddBuilding];
            print("num" + num + " 0:" + Main.aVecBlock[num] + " VecBuild " + Main.aVecBuilding0[numAddBuilding]);
        }
    }

    private void IsCorner()//присутствие курсора pointer_new вблизи от угла блока
    {
        // Only the block under the cursor looks for corners; Main.fBorder is cleared first and set
        // again only if an end is within reach.
        if (Camera1.nameBlock == name) //если блок - активный
        {
            Main.fBorder = false; //нет нахождения курсора вблизи угла

            // Block long along x: the near end is chosen by x, and the side by the cursor's z
            // against the block's centre line. Example: position (5,1,0), scale (10,3,0.4),
            // blockFundWidth 0.4, cursor (0.5,*,0.1). |0 - 0.5| < 1 and 0 - 0.1 is not above 0, so
            // the corner is (5 - 5 + 0.2, 1, 0 + 0.2) = (0.2, 1, 0.2).
            if (transform.localScale.x > transform.localScale.z) //горизонтальный размер(длина) больше чем высота
            {
                if (Mathf.Abs(vecLeft.x - Camera1.vecPoint.x) < cornerWidth)//точка стыка близко к левой стороне
                {
                    if ((vecLeft.z - Camera1.vecPoint.z) > 0) //точка стыка выше прямой pointer_new
                    {
                        Main.vecBlockCorner = new Vector3(
                            (transform.position.x - transform.localScale.x / 2 + Main.blockFundWidth / 2),
                            transform.position.y,
                            (transform.position.z - vecFront.z));
                    }
                    else //точка стыка ниже прямой pointer_new
                    {
                        Main.vecBlockCorner = new Vector3(
                            (transform.position.x - transform.localScale.x / 2 + Main.blockFundWidth / 2),
                            transform.position.y,
                            (transform.position.z - vecRear.z));
                    }
                    Main.fBorder = true;
                }
                // If the block is shorter than twice cornerWidth, both ends can match, and this
                // right-end result replaces the left-end one.
                if (Mathf.Abs(vecRight.x - Camera1.vecPoint.x) < cornerWidth)//точка стыка близко к правой стороне
                {
                    if ((vecLeft.z - Camera1.vecPoint.z) > 0) //точка стыка выше прямой pointer_new
                    {
                        Main.vecBlockCorner = new Vector3(
                            (transform.position.x + transform.localScale.x / 2 - Main.blockFundWidth / 2),
                            transform.position.y,
                            (transform.position.z - vecFront.z));
                    }
                    else //точка стыка ниже прямой pointer_new
                    {
                        Main.vecBlockCorner = new Vector3(
                            (transform.position.x + transform.localScale.x / 2 - Main.blockFundWidth / 2),
                            transform.position.y,
                            (transform.position.z - vecRear.z));
                    }
                    Main.fBorder = true;
                }
            }
            // Block long along z: the ends are found from position.z ± scale.z/2 and are inset by
            // half the block's own x thickness. A block with equal x and z scale matches neither
            // branch and reports no corner.
            if (transform.localScale.z > transform.localScale.x) //вертикальный размер (вниз-вверх) больше чем горизонтальный
            {
                if (Mathf.Abs(transform.position.z - transform.localScale.z / 2 - Camera1.vecPoint.z) < cornerWidth)//точка стыка близко к левой стороне
                {
                    if ((vecLeft.x - Camera1.vecPoint.x) < 0) //точка стыка выше прямой pointer_new
                    {
                        Main.vecBlockCorner = new Vector3(
                            transform.position.x + vecFront.x,
                            transform.position.y,
                            transform.position.z - transform.localScale.z / 2 + transform.localScale.x / 2);
                    }
                    else //точка стыка ниже прямой pointer_new
                    {
                        Main.vecBlockCorner = new Vector3(
                            transform.position.x + vecRear.x,
                            transform.position.y,
                            transform.position.z - transform.localScale.z / 2 + transform.localScale.x / 2);
                    }
                    Main.fBorder = true;
                }

                if (Mathf.Abs(transform.position.z + transform.localScale.z / 2 - Camera1.vecPoint.z) < cornerWidth)//точка стыка близко к правой стороне
                {
                    if ((vecLeft.x - Camera1.vecPoint.x) < 0) //точка стыка выше прямой pointer_new
                    {
                        Main.vecBlockCorner = new Vector3(
                            transform.position.x + vecFront.x,
                            transform.position.y,
                            transform.position.z + transform.localScale.z / 2 - transform.localScale.x / 2);
                    }
                    else //точка стыка ниже прямой pointer_new
                    {
                        Main.vecBlockCorner = new Vector3(
                            transform.position.x + vecRear.x,
                            transform.position.y,
                            transform.position.z + transform.localScale.z / 2 - transform.localScale.x / 2);
                    }
                    Main.fBorder = true;
                }
            }
            // While a click is not finishing, the pointer keeps this block's rotation so new
            // pieces line up with it.
            if (Main.fLMBEnd == false)
            {
                Pointer.vecRotation = transform.eulerAngles;
            }
        }
    }//borders

    private void OnCollider()
    {
    }

    private void Status() //окраска блока, удаление и тд
    {
        // Floor 0 gets the foundation texture again every frame.
        if (floor == 0) //фундамент отличается от стен текстурой
        {
            GetComponent<Renderer>().material.SetTexture(
                "_MainTex", Menu.texWall[0]);
        }
        // Walls take the current wall texture whenever ChangeTypeMaterial reports a type change.
        if (floor >= 1 && ChangeTypeMaterial() == true)
            GetComponent<Renderer>().material.mainTexture = Menu.texWall[1];


        //Выделение текущего блока
        if (floor == Main.numFloor 
            || Main.operation == "show" 
            || Menu.sMenutype == "menuMaster")//ниже 2 строчки одинаковы по действию
        {
            // Blocks on the current floor, or in show or master mode, are drawn opaque; all others
            // use the transparent shader with alpha Main.transparent.
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));// непрозрачность блоков currentFloor
            rend.material.shader = shDiffuse;
        }
        else
        {
            rend.material.shader = shTransparentDiffuse;
            GetComponent<Renderer>().material.SetColor(
                "_Color", new Color(1f, 1f, 1f, Main.transparent)); //полупрозрачность блоков не currentFloor
        }

        // The hovered block's tint for the current operation is set after the floor colour and
        // replaces it.
        if (Camera1.nameBlock == name)
        {
            //подсветка и изменение при размещении
            if (Main.operation == "add")
            {
                GetComponent<Renderer>().material.SetColor("_Color", new Color(.6f, 1f, .6f, 1f)); //зеленоватая подсветка указанного блока
            }

            if (Main.operation == "del")
            {
                GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, .6f, .6f, 1f)); //красно-оранжевый
                // A click in delete mode zeroes the stored scale so the slot reads as deleted,
                // then destroys the block.
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    Main.aVecBlockScale[num] = Vector3.zero; //при удалении              
                    ToDestroy();  //Удаление
                }

            }
            // In modify mode, when no other element is hovered and the wall type is not 300, a
            // click snapshots scale, position and the clicked ground point as the drag start.
            if (Main.operation == "mod"
                && Main.elementOver == 0
                && Menu.typeWall != 300)
            {
                GetComponent<Renderer>().material.SetColor("_Color", new Color(.6f, .6f, 1f, 1f)); //фиолетово-синий
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    Main.fModifyBegin = false;
                    Main.nameModify = name;
                    Main.numBlockCurr = num;
                    vecScale0 = transform.localScale; //сохранение данных до момента Drag
                    vecPosition0 = transform.position; //-"-
                    vecMousePrev = new Vector3(Camera1.vecPoint.x, 0, Camera1.vecPoint.z); // клик
                }

                // The click above clears Main.fModifyBegin, so this runs once in that same frame.
                // It publishes the start position and parent links and then sets the flag again.
                if (Main.fModifyBegin == false)
                {
                    Main.fModifyBegin = true;
                    Main.vecParentBegin = transform.position;
                    Main.parentNext = parentNext;
                    Main.parent = Camera1.nameBlock;
                    Main.parentPrev = parentPrev;
                    GetComponent<Renderer>().material.SetColor("_Color", new Color(.5f, .7f, 1)); //голубой блок активного блока при модификации
                }

                // Near a block edge, with the cursor not "Kraj", the drag resizes; otherwise it
                // moves the block. Neither choice switches to the other until modOperation is
                // reset.
                if (Main.fLMBMod) //Если нажата кнопка - Обычная Modify
                {
                    if (Main.fBlockEdge == true && Main.typeCursor != "Kraj")
                    { //если точка менее 20см от края блока и нет курсора ---
                        if (modOperation != "move")
                        {
                            modOperation = "modify";

                            if (Input.GetKeyDown(KeyCode.Mouse0))
                            { //сохранить первоначальные данные (от них шаг закачки и перемещения)
                                vecScale0 = transform.localScale;
                                vecPosition0 = transform.position;
                            }
                        }
                    }
                    else
                    {
                        if (modOperation != "modify")
                            modOperation = "move";
                    }
                }
            }

            if (Main.fLMBEnd == false)
            {
                Pointer.vecRotation = transform.eulerAngles;
            }

        }
        else if (Main.operation == "mod"
            && Main.elementOver == 0 
            && Menu.typeWall != 300)
        {
            // Blocks that are not hovered also take a snapshot on click. When Main.fLMBMod is set
            // they mark themselves "modify", which keeps them out of the move path below.
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                vecScale0 = transform.localScale; //сохранение данных до момента Drag
                vecPosition0 = transform.position; //-"-
                sideMove = "-";
            }
            if (Main.fLMBMod)
            {
                modOperation = "modify";
            }
        }

        //операции Modify
        if (Main.operation == "mod" && Main.elementOver == 0)
        {
            // Releasing the modify button resets the operation, so the next drag can choose move
            // or modify afresh.
            if (!Main.fLMBMod)
            {
                modOperation = "-";
            }
            if (modOperation == "move" && Camera1.fModMoveEnable == true && Main.fBlockEdge == false)
                MoveBlock(); //MODIFY перемещение блока
        }

        if (Main.operation == "mod")
        {
            // Only the current block follows the side-shift marker.
            if (Camera1.fModMarkerEnable == true && num == Main.numBlockCurr)
                MoveSide(); //операция MODIFY - сдвиг стороны блока

            // While the modify marker is not moving, the block being modified is reset each frame
            // from the stored arrays and re-centred vertically.
            if (name == Main.nameModify && Camera1.fModMarkerMove == false) //подгонка позиции в процессе модифицирования
            {
                transform.position = Main.aVecBlock[num];
                transform.localScale = Main.aVecBlockScale[num];
                transform.eulerAngles = Main.aVecBlockRotate[num];
                Height();
            }
        }
    }//Status

    private void Parent()
    {

        if (Main.fNewBlock == true && name == Main.parentPrev)
        {
            Main.fNewBlock = false;
            parentNext = Main.parent;
        }


    }//Parent
    /// <summary>
    /// передвижение блока
    /// </summary>
    private void MoveSide()
    {
        // Copies the shared transform values from Main onto this block, then refreshes edges and
        // texture before saving.
        transform.position = Main.vecBlock;
        transform.localScale = Main.vecBlockScale;
        transform.eulerAngles = Main.vecBlockRotate;
        Side();
        SaveData();
    }//TransportSide

    private void MansardaBlock() //Definition точки пересечения блока (Mansarda/Roof) и Луча из верней точки стенов. блока
    {
        // Casts a ray straight up from the top face, up to 100 units, at 1-unit steps from the
        // left end. For scale.x 4.5 the loop runs i = 0..4, five rays, and vecPoint keeps the last
        // hit found.
        RaycastHit hit;
        hit = new RaycastHit();
        //цикл по всей длине блока - перебор всех точек на длине
        for (int i = 0; i < transform.localScale.x; i++)
        {
            // если луч (из верхней точки стенового блока) пересекается с текущим его блоком
            if (Physics.Raycast(new Vector3(transform.position.x - transform.localScale.x / 2 + i,
            transform.position.y + height / 2,
            transform.position.z), Vector3.up, out hit, 100))
            {
                vecPoint = hit.point; //точка пересечения
            }
        }

    }//MansardaBlock

    /// <summary>
    /// строки из 2-х лучей Raycast: перенос блока, на координаты pointer-a
    /// </summary>
    private void MoveBlock() 
    {
        // Snaps x and z to the 1/snap grid and keeps the height. Example: snap 10 and x 3.27 give
        // Round(32.7) / 10 = 3.3.
        transform.position = new Vector3(Mathf.Round(Camera1.vecPoint.x * snap) / snap,
             transform.position.y,
        Mathf.Round(Camera1.vecPoint.z * snap) / snap);
        // Publishes the offset from the position saved when modifying began.
        Main.vecParentDelta = transform.position - Main.vecParentBegin;
        Main.vecParent = transform.position;
        SaveData();
    }//TransportBlock

    /// <summary>
    /// контуры сторон блока
    /// </summary>
    private void Side() 
    {
        vecLeft = transform.position - new Vector3(transform.localScale.x / 2, 0, 0); //левая сторона контура блока
        vecRight = transform.position + new Vector3(transform.localScale.x / 2, 0, 0); //правая сторона контура блока
        vecFront = new Vector3(0, 0, transform.localScale.z / 2); //передняя сторона контура блока
        vecRear = new Vector3(0, 0, -transform.localScale.z / 2); //задняя сторона контура блока
        // The repeat across the block uses the larger of height and depth.
        scaleMax = transform.localScale.x * scaleTex[type];
        scaleAvr = Mathf.Max(Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z));
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(scaleMax * scaleTex[type], scaleAvr * scaleTex[type])); //изменение длины текстуры на стыках блоков (repeat)
    }

    private void CalculateSV() //подсчет объемов и площадей за тип стенового материала
    {
        // Foundation side area counts two long faces: 2 × the longer horizontal size × height. If
        // x equals z, neither branch runs and the old area stays.
        if (floor == 0)
        {
            Calculate.aVFund[num] = transform.localScale.x * transform.localScale.y * transform.localScale.z;
            if (transform.localScale.x > transform.localScale.z)
            {
                Calculate.aS2Fund[num] = 2 * transform.localScale.x * transform.localScale.y;
            }
            if (transform.localScale.x < transform.localScale.z)
            {
                Calculate.aS2Fund[num] = 2 * transform.localScale.z * transform.localScale.y;
            }
        }
        if (floor >= 1)
        {
            // Walls count one face area, length × height, along with the volume.
            Calculate.aVWall[num] = transform.localScale.x * transform.localScale.y * transform.localScale.z;
            Calculate.aSWall[num] = transform.localScale.x * transform.localScale.y;
        }
    }//CalculateSV

    /// <summary>
    /// измерение блоков по периметру при изменении размеров дома - всегда новое положение, ориентация, размеры и тд
    /// </summary>
    private void Resize() 
    {
        Main.fResize = true;

        // In master mode this is true whenever Menu.typeWall is below 100, so every block takes
        // the menu's wall type on each Resize.
        if (ChangeTypeMaterial() == true)
        {
            type = Menu.typeWall;
            Main.aBlockType[num] = Menu.typeWall;
            if (type == Menu.typeWallGazoblock)
            {
                Main.aBlockTypeGazoblockLenght[num] = Main.GazoblockLenght[Main.GazoblocklenghtNum];// хранение длины гаозоблока
                Main.aBlockTypeGazoblockWidth[num] = Main.wallGazoblockWidth[Main.wallGazoblockWidthNum];
                Main.aBlockTypeGazoblockHeight[num] = Main.GazoblockHeight[Main.GazoblockHeightNum];
            }

        }
        houseLenght = Main.houseLenght; //сохранение длины дома
        houseWidth = Main.houseWidth; //сохранение ширины дома

        // The foundation's centre is placed half its height below zero, so its top is at y = 0.
        if (floor == 0) //размещение фундаментной плиты
        {
            width = Main.blockFundWidth;
            vecPosition.y = -Main.height[0] / 2; //плита первого этажа
            height = Main.height[0];
        }
        else //размещение стенового блока
        {
            height = Main.height[floor];
            width = Main.wallWidth;
            // Blocks on floors above the current maximum are removed, and the return skips the
            // layout for them.
            if (floor > Main.numFloorMax)  //лишние блоки уходят
            {
                Main.aVecBlockScale[num] = Vector3.zero; //при удалении              
                ToDestroy();  //Remove
                return;
            }

            // Centre height is the sum of floor heights 1..floor minus half the current floor.
            // Example: height[1] = 3, height[2] = 2.8 and floor 2 give 5.8 - 1.4 = 4.4.
            vecPosition.y = 0;  //сбрасывание всей кладки стенового блока ВНИЗ
            for (int i = 1; i <= floor; i++)
            {
                vecPosition.y = vecPosition.y + Main.height[i]; //1 и floor этаж
            }
            vecPosition.y -= Main.height[floor] / 2; //пол этажа
        }

        //размещение вокруг дома в зависимости от sBlockPos
        if (sBlockPos == "front")
        {
            transform.position = new Vector3((0 - width / 2 + Main.houseWidth - width / 2) / 2, vecPosition.y, 0); //w/2 - сдвиг на половину ширины стен. блока
            transform.localScale = new Vector3(Main.houseWidth - width / 2 - (0 - width / 2), Main.height[floor], width);
            transform.eulerAngles = new Vector3(0, 0, 0); // наклон к вертикальному положению
        }
        if (sBlockPos == "rear")
        {
            transform.position = new Vector3((0 + width / 2 + Main.houseWidth + width / 2) / 2, vecPosition.y, Main.houseLenght);
            transform.localScale = new Vector3(Main.houseWidth - width / 2 - (0 - width / 2), Main.height[floor], width);
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        if (sBlockPos == "right")
        {
            transform.position = new Vector3(Main.houseWidth, vecPosition.y, (0 - width / 2 + Main.houseLenght - width / 2) / 2);
            transform.localScale = new Vector3(Main.houseLenght - width / 2 - (0 - width / 2), Main.height[floor], width);
            transform.eulerAngles = new Vector3(0, 90, 0);
        }
        if (sBlockPos == "left")
        {
            transform.position = new Vector3(0, vecPosition.y, (0 + width / 2 + Main.houseLenght + width / 2) / 2);
            transform.localScale = new Vector3(Main.houseLenght - width / 2 - (0 - width / 2), Main.height[floor], width);
            transform.eulerAngles = new Vector3(0, -90, 0);
        }
        // The repeat follows the longer horizontal axis. If x equals z, both branches are skipped
        // and the previous values stay.
        if (Math.Abs(transform.localScale.x) > Math.Abs(transform.localScale.z))
        { //длина блока больше ширины        
            scaleMax = transform.localScale.x * scaleTex[type];
            scaleAvr = Mathf.Max(Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z));
        }
        if (Math.Abs(transform.localScale.z) > Math.Abs(transform.localScale.x))
        { //ширина блока больше длины
            scaleMax = transform.localScale.z * scaleTex[type];
            scaleAvr = Mathf.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
        }

        CalculateSV();
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(scaleMax * scaleTex[type], scaleAvr * scaleTex[type])); //изменение длины текстуры на стыках блоков (repeat)
        SaveData();
    }//Resize

    /// <summary>
    /// измерение блоков при размещении дополнительных строений
    /// </summary>
    private void ResizeAddBuilding() 
    {
        // Added-building blocks copy position and scale from the stored arrays; rotation is left
        // unchanged.
        transform.position = Main.aVecBlock[num];
        transform.localScale = Main.aVecBlockScale[num];

    }//ResizeAddBuilding

    /// <summary>
    /// смена типа стенового материала
    /// </summary>
    /// <returns></returns>
    private bool ChangeTypeMaterial()
    {
        // In master mode this returns true on every call while the wall type is below 100. In work
        // mode it returns true only on the frame the hovered block is clicked during modify.
        if ((Menu.sMenutype == "menuMaster" && Menu.typeWall < 100) //смена типов всех стен из меню мaster
                 || (Menu.sMenutype == "menuWork" 
                 && Menu.typeWall < 100 && Camera1.nameBlock == name &&
                    Input.GetKeyDown(KeyCode.Mouse0) && Main.operation == "mod")) //смена типа текущего стенового блока
        {
            return (true);
        }
        else
            return (false);
    }

    private void MenuPos()//определение габарита блока для Menus
    {
        // When x and z are equal, the else branch takes z as the length.
        if (Math.Abs(transform.localScale.x) > Math.Abs(transform.localScale.z))
        { //длина блока больше ширины
            lenght = transform.localScale.x;
            width = transform.localScale.z;
        }
        else
        { //ширина блока больше длины
            lenght = transform.localScale.z;
            width = transform.localScale.x;
        }
    }
    private void Height()
    {
        // A foundation block writes its own height into the shared Main.height[0], which every
        // foundation block then uses, and sits centred below zero.
        if (floor == 0) //высота фундамента
        {
            Main.height[0] = height;  //только для фундамента
            vecPosition.y = -Main.height[0] / 2;
        }
        else
        {
            if (floor > Main.numFloorMax)  //лишние блоки уходят
            {
                Main.aVecBlockScale[num] = Vector3.zero; //при удалении              
                ToDestroy();  //Remove
            }

            // The bottom of the floor is the sum of heights 1..floor minus the current floor's
            // height; half the stored block height is then added, so a shorter block rests on the
            // floor's bottom. Example: heights 3 and 2.8, floor 2 and scale y 2 give 5.8 - 2.8 + 1
            // = 4.0.
            vecPosition.y = 0;
            for (int i = 1; i <= floor; i++)//вычисление высоты текущего блока
            {
                vecPosition.y = vecPosition.y + Main.height[i];//высоты всех блоков под ним
            }

            vecPosition.y = vecPosition.y - Main.height[floor];//низ текущего этажа
            vecPosition.y += Main.aVecBlockScale[num].y / 2; //середина блока

        }
        transform.position = new Vector3(transform.position.x, vecPosition.y, transform.position.z); //положение расчитывается согласно номеру floor
    }
    /// <summary>
    /// подпись 
    /// </summary>
    private void Text()
    {
        textMesh.text = "12343452365346";
        textMesh.transform.position = new Vector3(1, 2, 1);
    }
    private void SaveData()
    {
        // During a marker edit nothing is written until the marker moves, so Status can keep
        // restoring the block from the last saved values.
        if (Camera1.fModMarkerEnable == false || Camera1.fModMarkerMove == true)
        {
            Main.aVecBlock[num] = transform.position;//сохранение значений - новых позиций
            Main.aVecBlockScale[num] = transform.localScale;
            Main.aVecBlockRotate[num] = transform.eulerAngles;
            Main.aBlockType[num] = type;
        }
    }

    private void ToDestroy()  //Remove
    {
        // The slot is marked absent and the volumes and wall area are cleared before the object
        // goes. Zero scale also keeps the stored data marking it deleted.
        Main.aBlockIs[num] = false;
        transform.localScale = Vector3.zero; // Update не сохраняет размеры удаленного блока заново
        Calculate.aVFund[num] = 0; // объем удаленного блока фундамента не в счете
        Calculate.aVWall[num] = 0; // объем и площадь удаленной стены не в счете
        Calculate.aSWall[num] = 0;
        // Unity destroys the object after the current frame's updates, so the rest of the caller's
        // code still runs this frame.
        Destroy(gameObject); //удаление блока
    }
}
