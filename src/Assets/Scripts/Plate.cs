/*
 * Sets up and maintains one floor slab in the building scene. On Start it claims an index from the
 * shared counter Main.numPlate, reads its floor, scale and rotation from Main's per-index arrays,
 * and picks a render layer by floor. Each frame in the work menu it reacts to the mouse: it
 * deletes itself, hands its name to Main.nameModify, or is dragged with grid snapping and turned
 * in 90-degree steps, writing changes back into Main's arrays. In the master menu it resizes or
 * removes itself as the house dimensions change. Most removals zero Main.aVecPlateScale[num]
 * first, so the shared arrays show the slot as empty.
 */
using UnityEngine;

//==============================================================
// Класс плиты
//==============================================================
public class Plate : MonoBehaviour
{
    /// <summary>
    /// Index of this slab into Main's per-plate arrays (aPlateFloor, aVecPlateScale,
    /// aVecPlateRotate, aVecPlate, aVecBlock); set once in Start and used for every read and
    /// write-back.
    /// </summary>
    private int num;

    /// <summary>
    /// Floor number; 0, 1 and 2 each map to a render layer in Start.
    /// </summary>
    private int floor;
    /// <summary>
    /// Set by ResizePlate and compared with Main.height[1] in Update, so a change in the
    /// first-floor height triggers a resize.
    /// </summary>
    private float height;

    /// <summary>
    /// House length and width as last applied by ResizePlate; Update compares them with Main's
    /// values in the master menu to decide whether to resize again.
    /// </summary>
    private float houseLenght;
    private float houseWidth;
    /// <summary>
    /// True from Start until the first left-button release, so a slab placed this frame answers the
    /// mouse even if Camera1.nameBlock does not name it yet.
    /// </summary>
    private bool fCreate;
    private string operation = "add";


    /// <summary>
    /// "move" while the slab is being dragged or rotated, "-" after it ends; null until first set.
    /// </summary>
    private string modOperation;
    /// <summary>
    /// Building index captured at Start; above 0 it offsets the slab by that building's origin
    /// while Main.fAddBuildingMove is set.
    /// </summary>
    private int numAddBuilding;
    /// <summary>
    /// Copied from Main.np in the master menu; a slab whose value exceeds Main.houseWidth is
    /// removed.
    /// </summary>
    private int numMaster;








    //--------------------------------------------------------------
    // Start вызывается перед первым кадром
    //--------------------------------------------------------------
    void Start()
    {

        //====================================================
        // 1 .Номер плиты
        //-----------------------------
        num = Main.numPlate;
        // Read before the counter is advanced, so this slab keeps the index it was created with.
        numAddBuilding = Main.numAddBuilding;

        // Only in the work menu does creation advance the shared counter; in other menus a new
        // slab takes the same index as the previous one.
        if (Menu.sMenutype == "menuWork")
            Main.numPlate++;

        // Replaced at the end of step 2 by "Plate" plus the index; that later name is the one
        // compared with Camera1.nameBlock and stored in Main.nameModify.
        gameObject.name = "plate" + num;

        //====================================================
        // 2. Этаж плиты
        //-------------------
        if (Main.fLoad)
            floor = Main.aPlateFloor[num];
        else if (Main.aPlateFloor[num] != 0)
            floor = Main.aPlateFloor[num];
        else
        {
            // A stored 0 reads as unset, so a new or ground-floor slab takes the current
            // Main.numFloor when Start runs and records it for later frames and saves.
            floor = Main.numFloor;
            Main.aPlateFloor[num] = floor;
        }
        // A floor outside 0–2 leaves the object's existing layer unchanged.
        switch (floor)
        {
            case 0:
                gameObject.layer = Main.layerPlateM1;
                break;
            case 1:
                gameObject.layer = Main.layerFloor2;
                break;
            case 2:
                gameObject.layer = Main.layerFloor3;
                break;
        }

        // Slabs more than 40 units from the world origin are removed; Destroy applies at the end
        // of the frame, so the rest of Start still runs, and this path does not clear the scale
        // entry.
        if (Vector3.Distance(transform.position, Vector3.zero) > 40)
            Destroy(gameObject);

        // Opens the creation period that lets the new slab answer the mouse before the cursor
        // names it.
        fCreate = true;


        // Делаем пол текущего масштаба и положения
        transform.localScale = Main.aVecPlateScale[num];
        // Scale and rotation come only from the arrays at this index, so they must be filled
        // before this Start runs.
        transform.eulerAngles = Main.aVecPlateRotate[num];
        gameObject.name = "Plate" + System.Convert.ToString(num);

        //=====================================================
        if (Menu.sMenutype == "menuMaster")
        {
            // The master-menu snapshot is taken before ResizePlate, which compares against it.
            numMaster = Main.np;
            houseLenght = Main.houseLenght;
            houseWidth = Main.houseWidth;
            ResizePlate();
        }

        //=====================================================
        if (numAddBuilding > 0 && Main.fAddBuildingMove)
            transform.position = Main.aVecBlock[num] + Main.aVecBuilding0[numAddBuilding];




        // Cleared once this slab has finished its setup.
        Main.fLoadPart = false;
    }





    //--------------------------------------------------------------
    // Update is called once per frame
    //--------------------------------------------------------------
    void Update()
    {
        //======================================================
        if (Menu.sMenutype == "menuWork")
        {
            // Releasing the left button ends the creation period.
            if (Input.GetKeyUp(KeyCode.Mouse0))
                fCreate = false;

            // Only the slab under the cursor, or one still in its creation period, handles delete,
            // modify and drag input.
            if ((gameObject.name == Camera1.nameBlock) || fCreate)
            {
                if (Main.operation == "del" && Input.GetKeyDown(KeyCode.Mouse0))
                {
                    // Zeroing the scale marks the slot as deleted in the shared arrays before the
                    // object goes away.
                    Main.aVecPlateScale[num] = Vector3.zero;
                    Destroy(gameObject);
                }

                //-------------------------------------------------------
                if (Main.operation == "mod" && Main.elementOver == 0 && Menu.typeWall == 300 && Input.GetKeyDown(KeyCode.Mouse0))
                    Main.nameModify = gameObject.name;
                //-------------------------------------------------------

                if (Main.fLMBMod)
                    modOperation = "move";
            }



            //---------------------------------------------------------------------------------
            if (modOperation == "move")
            {
                // In rotate mode each click adds 90 degrees about Y and stores the result; for
                // example 270 becomes 360, which eulerAngles reports as 0.
                if (Menu.fRotate)
                {
                    if (Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        float h = transform.eulerAngles.y;
                        transform.eulerAngles = new Vector3(0, h + 90, 0);
                        Main.aVecPlateRotate[num] = transform.eulerAngles;
                    }
                }
                else
                {
                    // The drag grid depends on slab width (localScale.z): widths 1 and 1.2 round x
                    // and z to 0.1 (3.47 → 3.5), width 1.5 rounds to 0.25 (3.1 × 4 = 12.4 → 12 →
                    // 3.0); other widths do not follow the cursor, and the tests use exact float
                    // equality.
                    if (Input.GetKey(KeyCode.Mouse0))
                    {
                        if (transform.localScale.z == 1 || transform.localScale.z == 1.2f)
                            transform.position = new Vector3(Mathf.Round(Camera1.vecPoint.x * 10) / 10.0f, Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z * 10) / 10.0f);

                        if (transform.localScale.z == 1.5f)
                            transform.position = new Vector3(Mathf.Round(Camera1.vecPoint.x * 4) / 4.0f, Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z * 4) / 4.0f);
                    }
                }

                // Reset whenever fLMBMod is off or the creation period is over; for a slab under
                // the cursor the block above sets "move" again on each frame that fLMBMod holds.
                if (!Main.fLMBMod || !fCreate)
                    modOperation = "-";

            }



            //=============================================================
            if ((Menu.typeWall == 300) && (floor == Main.numFloor))
                GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));
            else
                GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, Main.transparent));




            //=============================================================
            if (floor < Main.numFloor)
                GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));



            //===========================================================================
            if (Main.fLoad && Main.fLoadDelete && !Main.fAddBuilding)
            {
                // When a load replaces the scene (fLoad and fLoadDelete without fAddBuilding),
                // every work-menu slab clears its slot and removes itself.
                print("fPlateLoadDelete " + num);
                Main.aVecPlateScale[num] = Vector3.zero;
                Destroy(gameObject);
            }
        }




        //=========================================================================
        // Строим Дом 
        //-------------------------------------------------------
        if (Menu.sMenutype == "menuMaster")
        {
            // ColoringTexturing runs later in the same frame and can change this colour.
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));

            // Resizes only when the house size differs from the values cached by the last resize.
            if (houseLenght != Main.houseLenght || houseWidth != Main.houseWidth)
                ResizePlate();

            // First-floor slabs also follow changes to Main.height[1], the value ResizePlate
            // caches in height.
            if (floor == 1)
                if (height != Main.height[1])
                    ResizePlate();

            // Runs after any resize, so removal is decided against the current house width and
            // floor count.
            needDestroy();
        }

        // Runs last in every menu, so its colour wins over those set above in Update.
        ColoringTexturing();
    }//Update
    //................................


    void needDestroy()
    {

        // Slabs above the highest allowed floor, and slabs on floors 0–2 whose numMaster exceeds
        // the house width, clear their slot and are removed.
        if (floor > Main.numFloorMax)
        {
            Main.aVecPlateScale[num] = Vector3.zero;
            Destroy(gameObject);
        }

        if (floor == 0 && numMaster > Main.houseWidth)
        {
            Main.aVecPlateScale[num] = Vector3.zero;
            Destroy(gameObject);
        }

        if (floor == 1 && numMaster > Main.houseWidth)
        {
            Main.aVecPlateScale[num] = Vector3.zero;
            Destroy(gameObject);
        }

        if (floor == 2 && numMaster > Main.houseWidth)
        {
            Main.aVecPlateScale[num] = Vector3.zero;
            Destroy(gameObject);
        }

        if (floor == 2 && numMaster > Main.houseWidth)
        {
            Main.aVecPlateScale[num] = Vector3.zero;
            Destroy(gameObject);
        }
    }


    //--------------------------------------------------------------
    // изменяем размеры плиты на текущем этаже
    //--------------------------------------------------------------
    void ResizePlate()
    {
        // Height is the sum of Main.height[1..floor]; for example floor 2 with heights 3 and 2.8
        // gives 5.8, and floor 0 stays at 0.
        height = 0;
        if (floor == 0)
        {
            switch (floor)
            {
                case 0: height = 0; break;
            }
        }

        if (floor > 0)
            for (int i = 1; i <= floor; i++)
                height += Main.height[i];


        // Only Y is recomputed; x and z keep the slab's current position, and the result is
        // written back to the shared array.
        Main.aVecPlate[num] = new Vector3(transform.position.x, height, transform.position.z);
        transform.position = Main.aVecPlate[num];
        transform.localScale = Main.aVecPlateScale[num];



        // When the house length changes the slab is centred at z = length / 2 and stretched along
        // x to the length; length 10 gives z 5 and scale.x 10.
        if (houseLenght != Main.houseLenght)
        {
            Main.aVecPlate[num] = new Vector3(transform.position.x, transform.position.y, Main.houseLenght / 2);
            transform.position = Main.aVecPlate[num];

            Main.aVecPlateScale[num] = new Vector3(Main.houseLenght, transform.localScale.y, transform.localScale.z);
            transform.localScale = Main.aVecPlateScale[num];
        }


        // When the house narrows, slabs whose numMaster exceeds the new width clear their slot and
        // are removed.
        if ((Main.houseWidth < houseWidth) && numMaster > Main.houseWidth)
        {
            Main.aVecPlateScale[num] = Vector3.zero;
            Destroy(gameObject);
        }

        // Update compares this cached value with Main.height[1], not with the summed height
        // computed above.
        if (floor > 0)
            height = Main.height[1];

        // Caching after the resize stops Update from resizing again until Main's values change.
        houseLenght = Main.houseLenght;
        houseWidth = Main.houseWidth;
    }



    void ColoringTexturing()
    {
        // Opaque on the current floor when the plate tool (typeWall 300) is active, and on all
        // lower floors; the slab under the cursor is tinted green for add, blue for mod and red
        // for del.
        if (((floor == Main.numFloor) && (Menu.typeWall == 300)) || floor < Main.numFloor)
        {
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));

            if (Camera1.nameBlock == gameObject.name)
            {
                if (Main.operation == "add")
                    GetComponent<Renderer>().material.SetColor("_Color", new Color(0.8f, 1, 0.8f, 1));

                if (Main.operation == "mod")
                    GetComponent<Renderer>().material.SetColor("_Color", new Color(0.8f, 0.8f, 1, 1));

                if (Main.operation == "del")
                    GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 0.8f, 0.8f, 1));
            }
        }
        else
        {
            // Upper floors, or the current floor with another tool, are drawn 30% opaque except in
            // the master menu.
            if (Menu.sMenutype != "menuMaster")
                GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0.3f));
        }


         // The "show" operation makes every slab fully opaque, whatever was set above.
         if (Main.operation == "show")
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 1));
    }






    void OnMouseOver()
    {

    }//OnMouseOver
    //.............................

}//class
