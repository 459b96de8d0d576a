/*
 * Holds the house planner's shared state in static fields and drives scene building from Update.
 * Other scripts raise one-shot flags (fBlockCreate, fLoadBegin, fFundGen) or raise door, window,
 * floor or width counts, and Update answers by instantiating a prefab or starting a coroutine. The
 * coroutines CreateHome, LoadHouse, FundGen, AddElement and AddFloor place objects one at a time:
 * each sets fLoadPart, instantiates a prefab, then yields frame by frame until fLoadPart is false
 * again. Counters such as num, numElement, numPlate, numFloor, elementOnWall, nw and nd are
 * written just before each spawn, because Instantiate itself receives only a prefab, a position
 * and a rotation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleFileBrowser;


public class Main : MonoBehaviour {
    /// <summary>
    /// Capacity of the per-block, per-element, per-plate and per-communication arrays that are
    /// sized with it.
    /// </summary>
    public static int blockMax = 100;
    /// <summary>
    /// Only aCommunicationType is sized by this; the other communication arrays below use blockMax.
    /// </summary>
    public static int CommunicationMax = 1000;

    /// <summary>
    /// Floor number of each block, indexed like aVecBlock. FundGen copies only blocks whose entry
    /// is 1, and CreateHome and AddFloor write the entry at index num before spawning each wall.
    /// </summary>
    public static int[] aBlockFloor = new int[blockMax];
    public static  string[] aBlockName = new string[blockMax];
    public static bool[] aBlockIs = new bool[blockMax]; // Fase for building 

    /// <summary>
    /// These type arrays have twice blockMax slots, 200 with the default.
    /// </summary>
    public static int[] aBlockType = new int[blockMax + blockMax];
    public static float[] aBlockTypeGazoblockLenght = new float[blockMax + blockMax];
    public static float[] aBlockTypeGazoblockWidth = new float[blockMax + blockMax];
    public static float[] aBlockTypeGazoblockHeight = new float[blockMax + blockMax];
    public static int[] aBlockTypePoly = new int[blockMax + blockMax];
    
    public static string[] aCommunicationName = new string[blockMax];
    public static int[] aCommunicationType = new int[CommunicationMax];
    public static int[] aElementFloor = new int[blockMax];
    public static int[] aElementParent = new int[blockMax];
    public static int[] aElementType = new int[blockMax];
    public static int[] aElementWall = new int[blockMax];

    /// <summary>
    /// Non-generic lists, so every item comes back as object and needs a cast when read.
    /// </summary>
    public static System.Collections.ArrayList aFileName = new System.Collections.ArrayList();
    public static System.Collections.ArrayList aDirName = new System.Collections.ArrayList();
    public static System.Collections.ArrayList aFirmName = new System.Collections.ArrayList();
    public static System.Collections.ArrayList aMaterialName = new System.Collections.ArrayList();
    public static System.Collections.ArrayList aTownName = new System.Collections.ArrayList();

    /// <summary>
    /// Door counts per [floor, wall]: floors 0 to 9, walls 1 to 4, and the loops in this class
    /// never read wall column 0. Update and AddElement compare each cell with aNumDoorPrev and
    /// spawn only the difference, so a count rising from 1 to 3 yields two new doors.
    /// </summary>
    public static int[,] aNumDoor = new int[10, 5];
    /// <summary>
    /// Count already placed in the scene for each cell; making it equal to aNumDoor marks that cell
    /// as built.
    /// </summary>
    public static int[,] aNumDoorPrev = new int[10, 5];
    public static int[,] aNumWindow = new int[10, 5];
    public static int[,] aNumWindowPrev = new int[10, 5];
    public static int[] aPlateFloor = new int[blockMax];

    /// <summary>
    /// Position, rotation and scale of each wall block. LoadHouse spawns walls at aVecBlock[i], and
    /// FundGen copies all three values into a new slot.
    /// </summary>
    public static Vector3[] aVecBlock = new Vector3[blockMax];
    public static Vector3[] aVecBlockRotate = new Vector3[blockMax];
    public static Vector3[] aVecBlockScale = new Vector3[blockMax];
    
    public static Vector3[] aVecCommunication = new Vector3[blockMax];
    public static Vector3[] aVecCommunicationRotate = new Vector3[blockMax];
    public static Vector3[] aVecCommunicationScale = new Vector3[blockMax];
    
    public static Vector3[] aVecBuilding0 = new Vector3[20];

    /// <summary>
    /// Window and door transforms by element slot; the mouse-click path writes rotation and scale
    /// at numElement before instantiating.
    /// </summary>
    public static Vector3[] aVecElement = new Vector3[blockMax];
    public static Vector3[] aVecElementRotate = new Vector3[blockMax];
    public static Vector3[] aVecElementScale = new Vector3[blockMax];

    /// <summary>
    /// Plate transforms by plate slot. CreateHome, AddElement and the plate click fill slot
    /// numPlate before spawning, and LoadHouse reads the slots back.
    /// </summary>
    public static Vector3[] aVecPlate = new Vector3[blockMax];

    public static Vector3[] aVecPlateRotate = new Vector3[blockMax];
    public static Vector3[] aVecPlateScale = new Vector3[blockMax];

    public static float blockFundWidth = 0.4f;
    public static float blockFundDiam = 0.4f;
    public static float blockFundPillarHeight = 2f;

    static public string dirName = "1234";

    /// <summary>
    /// Door and window sizes are in millimetres; the click handler divides them by 1000, so a width
    /// of 900 becomes a scale of 0.9.
    /// </summary>
    public static float doorHeight = 2000;
    public static float doorWidth = 900;

    /// <summary>
    /// elementOnWall is the wall, 1 to 4, that is receiving windows or doors; CreateHome and
    /// AddElement set it before each run of spawns.
    /// </summary>
    public static int elementOver = 0;
    public static int elementOnWall = 0;

    public static int electricWireArrNum = 2;
    /// <summary>
    /// Labels and values share indices: selectricWire[i] is the text for electricWire[i], with six
    /// entries in each.
    /// </summary>
    public static string[] selectricWire = { "0.75", "1", "1.5", "2.5", "4", "6" };
    public static float[] electricWire = { 0.75f, 1f, 1.5f, 2.5f, 4f, 6f };
    public static float electricWireNum = 2;

    public static bool f3D = true;

    /// <summary>
    /// fAddElement is true while an AddElement started by AddFloor is running; Update skips its own
    /// count comparison in that time, and AddElement lowers the flag when it ends.
    /// </summary>
    public static bool fAddElement = false;
    public static bool fAddBuilding = false;
    public static bool fAddBuildingMove = false;

    public static bool fAdmin = false;

    public static bool fBlockCreate = false;

    public static bool fBlockEdge = false;

    /// <summary>
    /// Prefabs that Update and the coroutines instantiate.
    /// </summary>
    public GameObject BlockCommunication;

    public GameObject BlockDoor;
    public GameObject BlockDurisol;

    public GameObject BlockFund;

    public GameObject BlockPlate;

    public GameObject BlockWall;

    public GameObject BlockWindow;

    public static bool fBorder = false;

    public static bool fCalc = false;

    public static bool fCommunicationCreate = false;

    /// <summary>
    /// fCreateHouse is true while a house or floor is being built; Update raises fReadPrice only
    /// while it is false.
    /// </summary>
    public static bool fCreateHouse = false;
    public static bool fCreateWall = false;
    public static bool fCreateRoof = false;

    public static bool fElectric = false;

    public static bool fFloorFirstChange = false;

    public static bool fFundGen = false;
    public static bool fFundGenBegin = false;
    public static bool fFundGenDelete = false;

    public static bool fHelp = true;

    public static string fileName = " ";

    static public bool fLMB = false;

    static public bool fLMBBegin = false;

    static public bool fLMBEnd = false;

    static public bool fLMBElement = false;
    static public bool fLMBWrite = false;
    static public bool fLMBMod = false;
    /// <summary>
    /// fLoadPart is the spawn handshake: it is set just before each Instantiate, and the caller
    /// yields until it is false again, so at most one new object is pending at a time.
    /// </summary>
    static public bool fLoad = false;
    static public bool fLoadPart = false;

    static public bool fLoadBegin = false;
    /// <summary>
    /// LoadHouse waits for fLoadData to become true after it asks SaveLoad to read the file.
    /// </summary>
    public static bool fLoadData = false;
    public static bool fLoadDelete = false;
    public static bool fLoadFileList = false;
    public static bool fLoadFileListComplete = false;
    public static bool fLoadSiteName = false;
    public static bool fModifyBegin = false;
    public static bool fMouseDoorWindows = false;
    public static bool fMouseClickOnBlock = false;

    public static bool fNextFloor = false;
    public static bool fNewBlock = false;

    public static bool fPlate = false;
    public static bool fPlateCreate = false;

    public static bool fPriceReadComplete = false;

    public static bool fProfy = false;

    public static bool fRegisterDelay = false;
    public static bool fResize = false;

    public static bool fSaveData = false;

    public static bool fSantehnika = false;
    public static bool fSantehnikaKanalizatsiya = false;
    public static bool fSantehnikaVodoprovod = false;
    public static bool fSantehnikaOtoplenie = false;

    /// <summary>
    /// fSiteReadDataComplete gates the start of CreateHome and the one-time choice of the first
    /// floor in Update.
    /// </summary>
    public static bool fSiteReadDataComplete = false;
    public static bool fSiteReadData = false;
    public static bool fSite1Town = false;
    public static bool fSite2Material = false;
    public static bool fSite3Firm = false;

    /// <summary>
    /// CreateHome builds only the sections whose flag here is set; Update uses fSiteWall,
    /// fSiteFundament and fSiteRoof to choose the first floor.
    /// </summary>
    public static bool fSiteFundament = false;
    public static bool fSiteWall = false;
    public static bool fSiteWindow = false;
    public static bool fSiteDoor = false;
    public static bool fSitePlate = false;
    public static bool fSiteRoof = false;
    public static bool fStatistic = false;

    /// <summary>
    /// Per-floor heights. height[1], 2.70, is the y of the plate rows that CreateHome and
    /// AddElement place above floor 0.
    /// </summary>
    public static float[] height = { 2.10f, 2.70f, 2.70f, 2.70f, 2.5f, 2.4f, 2.3f, 2.2f, 2.1f, 0f, 0f };
    public static float houseLenght = 10;
    public static float houseWidth = 6;

    /// <summary>
    /// Unity layer numbers; the masks below are built from them as 1 &lt;&lt; layer.
    /// </summary>
    public static int layerDefault = 1;
    public static int layerPlateM1 = 5;
    public static int layerPointer = 8;
    public static int layerFon = 9;
    public static int layerFundament = 10;

    public static int layerFloor1 = 11;
    public static int layerFloor2 = 12;
    public static int layerFloor3 = 13;
    public static int layerFloor4 = 14;
    public static int layerFloor5 = 15;
    public static int layerRoofFon = 20;
    public static int layerPlateRoof = layerRoofFon;
    public static int layerRoofBlock = 21;
    public static int layerRoofLine = 22;
    public static int layerDoorWindow0 = 23;
    public static int layerDoorWindow1 = 24;
    public static int layerDoorWindow2 = 25;
    public static int layerDoorWindow3 = 26;
    public static int layerDoorWindow4 = 27;
    /// <summary>
    /// These masks are assigned in Start, so each one reads 0 until Start has run.
    /// </summary>
    public static int maskDefault;
    public static int maskDoorWindow0;
    public static int maskDoorWindow1;
    public static int maskDoorWindow2;
    public static int maskDoorWindow3;
    public static int maskDoorWindow4;
    public static int maskFon;
    public static int maskMinus1;
    public static int maskPlate1;
    public static int maskPlate2;
    public static int maskPlate3;
    public static int maskPlate4;
    public static int maskFundament;
    public static int maskFloor1;
    public static int maskFloor2;
    public static int maskFloor3;
    public static int maskFloor4;
    
    /// <summary>
    /// Computed when the class loads: 1 &lt;&lt; 20 = 1048576, the bit for layerRoofFon.
    /// </summary>
    public static int maskPlateRoof = 1 << layerRoofFon;
    public static int maskRoofFon;
    public static int maskRoofBlock;
    public GameObject grid;

    public static string nameModify = "-";
    /// <summary>
    /// Block counter. In menuMaster mode CreateHome starts while it is 0, FundGen appends copies at
    /// num + 1, and LoadHouse treats its loaded value as one past the last block.
    /// </summary>
    public static int num = 0;
    /// <summary>
    /// First block slot that LoadHouse uses when fAddBuilding is set.
    /// </summary>
    public static int numPrev = 1;

    public static int numAddBuilding = 0;
    public static int numAddBuildingMax = 1;

    public static int numBlockCurr = 0;
    public static int numBlockCurrSelect = 0;
    public static int numCommunicationCurr = 0;
    public static int numCommunicationCurrSelect = 0;
    public static int numFund = 1;
    public static int numFundPillarMax = 10;
    public static int numElement = 1;

    public static int numElementCurr = 0;

    /// <summary>
    /// Starting element slot for LoadHouse's window and door loop.
    /// </summary>
    public static int numElementPrev = 1;
    // floor
    public static int numFloor = 1;
    /// <summary>
    /// Static initializers run in text order, so numFloorMax and the two fields after it all start
    /// at 1, copied from numFloor.
    /// </summary>
    public static int numFloorMax = numFloor;
    public static int numFloorMaxPrev = numFloorMax;
    /// <summary>
    /// AddElement adds plate rows for floors above this value up to numFloorMax and then raises it;
    /// EraseFloor lowers it.
    /// </summary>
    public static int numFloorPlateMax = numFloorMax;
    // plate
    public static int numGrid = 0;

    public static int numMaterial = 0;
    public static int numMaterialInsulate = 10;
    public static int numMaterialMax = 1000;
    public static int numMaterialBrus = 70;
    public static int numMaterialBrick = 20;
    public static int numMaterialDoor = 70;
    public static int numMaterialKarkas = 70;
    public static int numMaterialPlate = 100;
    public static int numMaterialRoof = 0;
    public static int numMaterialShlakoblock = 10;
    public static int numMaterialWindow = 30;

    public static int numMaterialBetonCurr = 1;
    public static int numMaterialWall = 0;
    public static int numMaterialWallCurr = 0;

    /// <summary>
    /// Next free plate slot; CreateHome and AddElement advance it after each plate they place.
    /// </summary>
    public static int numPlate = 1;
    public static int numPlatePrev = 1;

    public static int numPlateOnFloorPrev = 1;
    /// <summary>
    /// Plates across one floor. Convert.ToInt16 rounds houseWidth to the nearest integer, 6 here.
    /// Update resets this to houseWidth whenever they differ.
    /// </summary>
    public static int numPlateOnFloor = System.Convert.ToInt16(houseWidth);

    public static int numRoof = 1;
    public static int numRoofMax = 1;
    /// <summary>
    /// Running door, plate and window numbers of the current spawn loop, written before each
    /// Instantiate.
    /// </summary>
    public static int nd = 0;
    public static int np = 0;
    public static int nw = 0;

    public static string operation = "add";

    public static int otoplenieArrNum = 2;
    /// <summary>
    /// Labels and values share indices: sOtoleniePipe[i] is the text for otoleniePipe[i], five
    /// entries each.
    /// </summary>
    public static string[] sOtoleniePipe = { "16", "20", "25", "32", "40" };
    public static int[] otoleniePipe = { 16, 20, 25, 32, 40 };
    public static float otopleniePipeNum = 2;
    public static float otoplenieRadiatorHeight = 70;
    public static float otoplenieRadiatorWidth = 70;
    public static float otoplenieRadiatorDepth = 10;

    public static int plateLenghtNum = 4;
    public static float plateThickness = 0.22f;
    public static float plateWidth = 1.0f;
    public static int plateWidthNum = 0;
    public static bool regAdmin = false;
    public static string regLgn = "1234";
    public static string regLgn0 = "1234";
    public static string regmail = "1@mail.example";
    public static string regNm = "Sam";
    public static string regPss = "password";
    public static int regStts = 0;
    public static string regTlf = "80000000000";
    public static float roofDown = 0.2f;
    public static string sBlockPos = "";
    public static string sSiteAbout = "";
    public static int snap = 20;
    public static string[] sPlateWidth = { "100", "120", "150" };
    public static string[] sWallBrickWidth = { "0,5к", "1к", "1,5к", "2к", "2,5к", "3к" };
    public static string[] sWallKarkasHeightPlank = { "80мм", "100мм", "150мм", "200мм", "250мм" };
    public static string[] sWallKarkasWidthPlank = { "25мм", "35мм", "50мм" };
    public static string[] sWallShlakoblockWidth = { "0,5шб", "1шб", "1,5шб" };
    /// <summary>
    /// Labels for wallGazoblockWidth by index, in millimetres against metres: "100" matches 0.1 and
    /// "375" matches 0.375.
    /// </summary>
    public static string[] sWallGazoblockWidth = { "100", "200", "250", "300", "375", "400" };

    /// <summary>
    /// Height and length labels line up with GazoblockHeight and GazoblockLenght in the same way:
    /// "250" matches 0.25.
    /// </summary>
    public static string[] sGazoblockHeight = { "200", "250", "300" };
    public static string[] sGazoblockLenght = { "500", "600", "625" };
    public static float transparent = 0.15f;
    public static int typeBlock = 1;
    public static string typeCursor = "-";

    /// <summary>
    /// Each wallBrickWidth entry is the matching wallBrickWidthBrick entry times 0.25: 1.5 gives
    /// 0.375.
    /// </summary>
    public static float[] wallBrickWidthBrick = { 0.5f, 1f, 1.5f, 2f, 2.5f, 3f };
    public static float[] wallBrickWidth = { 0.125f, 0.25f, 0.375f, 0.5f, 0.625f, 0.75f };
    /// <summary>
    /// Index into the two arrays above; 2 picks 1.5 and 0.375.
    /// </summary>
    public static int wallBrickWidthNum = 2;
    public static float wallBrickWidthRashivka = 0.01f;
    public static int wallBrickInnerWidthNum = 1;
    public static int wallBrickOuterWidthNum = 0;
 
    public static float[] wallKarkasHeightPlank = { 0.08f, 0.1f, 0.15f, 0.2f, 0.25f };
    public static float[] wallKarkasWidthPlank = { 0.025f, 0.035f, 0.05f };
    public static int wallKarkasHeightPlankNum = 1;
    public static int wallKarkasWidthPlankNum = 0;
    public static float[] wallPenobetonBlock = { 0.5f, 0.2f, 0.25f };
    public static float[] wallShlakoblockWidthShlakoblock = { 0.5f, 1f, 1.5f };
    /// <summary>
    /// Each wallShlakoblockWidth entry is the matching entry above times 0.4: 1.5 gives 0.6.
    /// </summary>
    public static float[] wallShlakoblockWidth = { 0.2f, 0.4f, 0.6f };
    public static int wallShlakoblockWidthNum = 2;

    public static float[] wallGazoblockWidth = { 0.1f, 0.2f, 0.25f, 0.3f, 0.375f, 0.4f };
    public static float[] GazoblockHeight = { 0.2f, 0.25f, 0.3f };
    public static float[] GazoblockLenght = { 0.5f, 0.6f, 0.625f };
    /// <summary>
    /// With these defaults the indices pick a width of 0.25, a height of 0.2 and a length of 0.625.
    /// </summary>
    public static int wallGazoblockWidthNum = 2;
    public static int GazoblockHeightNum = 0;
    public static int GazoblocklenghtNum = 2;
    /// <summary>
    /// Wall thickness. It equals wallInnerWidth plus wallOuterWidth (0.25 + 0.125), and clicked
    /// windows and doors get a depth of wallWidth + 0.1 = 0.475.
    /// </summary>
    public static float wallWidth = 0.375f;
    public static float wallInnerWidth = 0.25f;
    public static float wallOuterWidth = 0.125f;
    /// <summary>
    /// Window size in millimetres, like the door size; the click handler scales it by 1/1000.
    /// </summary>
    public static float windowHeight = 1200;
    public static float windowWidth = 1100;
    /// <summary>
    /// Per-roof values, ten slots in each array.
    /// </summary>
    public static float[] aRoofLength = { 9, 9, 9, 9, 9, 9, 9, 9, 9, 9 };
    public static float[] aRoofUpTab = { 2, 2, 2.5f, 2.4f, 1.8f, 2, 2, 2, 2, 2 };
    public static float[] aRoofWidth = new float[10];
    public static float[] aRoofHeight = { 3f, 3f, 2.5f, 3, 3f, 3, 3f, 3f, 3f, 3f };
    public static float[] aRoofHeight0 = new float[10];

    /// <summary>
    /// Spawn position for the fBlockCreate and fCommunicationCreate requests; the local variable of
    /// the same name in Start leaves it unchanged.
    /// </summary>
    public static Vector3 vecBlock;
    public static Vector3 vecBlockCorner;
    public static Vector3 vecBlockScale;
    public static Vector3 vecBlockLeft;
    public static Vector3 vecBlockRight;
    public static Vector3 vecBlockRotate;

    public static Vector3 vecCommunication;
    public static Vector3 vecCommunicationCorner;
    public static Vector3 vecCommunicationScale;
    public static Vector3 vecCommunicationLeft;
    public static Vector3 vecCommunicationRight;
    public static Vector3 vecCommunicationRotate;
    public static Vector3 vecCommunicationParentBegin;
    public static Vector3 vecCommunicationParent;
    public static Vector3 vecCommunicationParentDelta;

    public static Vector3 vecElementScale;
    public static Vector3 vecElementRotate;

    public static Vector3 vecParentBegin;
    public static Vector3 vecParent;
    public static Vector3 vecParentDelta;

    public static string parent;
    public static string parentNext;
    public static string parentPrev;

    public static string parentCommunication;
    public static string parentCommunicationNext;
    public static string parentCommunicationPrev;
    /// <summary>
    /// Length given to new plates. It stays 0 until CreateHome's plate branch or AddElement copies
    /// houseLenght into it.
    /// </summary>
    public static float plateLenght;
    private Pointer[]p;

    public static bool fReadAddBuildingTex = false;
    public static bool fReadPrice = false;

    // Use this for initialization
    void Start() {
        // Default floor-1 layout for walls 1 to 4: doors 0, 0, 1, 0 and windows 1, 1, 1, 2.
        aNumDoor[1, 1] = 0;// в правом нижнем углу элемент 0 - сначала дверь
        aNumDoor[1, 2] = 0;
        aNumDoor[1, 3] = 1;
        aNumDoor[1, 4] = 0;
        aNumWindow[1, 1] = 1;
        aNumWindow[1, 2] = 1;
        aNumWindow[1, 3] = 1;
        aNumWindow[1, 4] = 2;

        // Every layer except the pointer and background layers: 1 << 8 | 1 << 9 = 768, and ~768
        // clears only bits 8 and 9. Shift binds tighter than |, so the expression needs no extra
        // brackets.
        maskDefault = ~(1 << layerPointer | 1 << layerFon);

        maskFon = (1 << layerFon);
        maskMinus1 = (1 << layerPlateM1);
        // maskPlateN selects the layer of floor N + 1; for example maskPlate1 = 1 << 12 = 4096.
        maskPlate1 = (1 << layerFloor2);
        maskPlate2 = (1 << layerFloor3);
        maskPlate3 = (1 << layerFloor4);
        maskPlate4 = (1 << layerFloor5);
        maskFundament = (1 << layerFundament);

        maskFloor1 = (1 << layerFloor1);
        maskFloor2 = (1 << layerFloor2);
        maskFloor3 = (1 << layerFloor3);
        maskFloor4 = (1 << layerFloor4);
        maskDoorWindow0 = (1 << layerDoorWindow0);
        maskDoorWindow1 = (1 << layerDoorWindow1);
        maskDoorWindow2 = (1 << layerDoorWindow2);
        maskDoorWindow3 = (1 << layerDoorWindow3);
        maskDoorWindow4 = (1 << layerDoorWindow4);

        maskRoofFon = (1 << layerRoofFon);
        maskRoofBlock = (1 << layerRoofBlock);

        // The Prev counts start equal to the defaults, so Update sees no increase and does not
        // start AddElement for the starting layout.
        aNumDoorPrev[1, 1] = aNumDoor[1, 1];
        aNumDoorPrev[1, 2] = aNumDoor[1, 2];
        aNumDoorPrev[1, 3] = aNumDoor[1, 3];
        aNumDoorPrev[1, 4] = aNumDoor[1, 4];
        aNumWindowPrev[1, 1] = aNumWindow[1, 1];
        aNumWindowPrev[1, 2] = aNumWindow[1, 2];
        aNumWindowPrev[1, 3] = aNumWindow[1, 3];
        aNumWindowPrev[1, 4] = aNumWindow[1, 4];
        // Set equal to numPlateOnFloor (6), so AddElement's widening branch stays off until
        // houseWidth grows.
        numPlateOnFloorPrev = System.Convert.ToInt16(houseWidth);

        // Work mode starts with one wall block at (1, 1.25, 1) on floor 1.
        if (Menu.sMenutype == "menuWork") {
            Vector3 vecBlock = new Vector3(1f, 1.25f, 1f);
            typeBlock = 2;
            Instantiate(BlockWall, vecBlock, Quaternion.identity);
            aBlockFloor[1] = 1;
            num = num + 1; // plan begin from num=2
        }
        fStatistic = true;
        ServerData.sStatistics = "start";
    }

    // Update is called once per frame
    void Update() {
        // Create one block and start house creating.
        if (Menu.sMenutype == "menuMaster") {
            // Checked on every frame: a new CreateHome coroutine starts on each frame in which num
            // is still 0 and site data has arrived.
            if (num == 0 && fSiteReadDataComplete) {
                fCreateHouse = true; // start from begin for async
                StartCoroutine(CreateHome());
            }
        }

        // Each request flag is cleared before the spawn, so one request places exactly one object.
        if (fBlockCreate == true) {
            fBlockCreate = false;
            Instantiate(BlockWall, vecBlock, transform.rotation);

        }

        if (fCommunicationCreate == true) {
            fCommunicationCreate = false;
            // Also spawns at the static vecBlock, like the wall request above.
            Instantiate(BlockCommunication, vecBlock, transform.rotation);
        }
        // Load File List.
        if (fLoadFileList == true) {
            ServerData serverData = new ServerData();
            fLoadFileList = false;
            StartCoroutine(serverData.LoadFileList());
        }
        // Load File page.
        if (fLoadBegin == true) {
            // fLoadData is cleared first, so LoadHouse's wait loop blocks until the new file has
            // been read.
            fLoadBegin = false;
            fLoadData = false;
            print("-----------------------------------------------------");
            StartCoroutine(LoadHouse());
        }

        // MouseClickOn add wall,window, door, floor,  .
        if (Input.GetKeyDown(KeyCode.Mouse0)) {
            // click on menu cursor.
            if (Menu.typeWall >= 100 && Menu.typeWall < 300) {
                // A window (typeWall 100 to 199) or door (200 to 299) is placed at
                // Camera1.vecPoint only when the camera reports a block hit. Rotation and scale go
                // into slot numElement before Instantiate; a 1100 × 1200 window gets the scale
                // (1.1, 1.2, 0.475).
                if (Camera1.fHitBlock == true) {
                    if (operation == "add") {
                        aVecElementRotate[numElement] = vecBlockRotate;
                        if (Menu.typeWall >= 100 && Menu.typeWall < 200) {
                            aVecElementScale[numElement] = new Vector3(windowWidth / 1000, windowHeight / 1000, wallWidth + 0.1f);
                            Instantiate(BlockWindow, Camera1.vecPoint, transform.rotation);
                        }
                        if (Menu.typeWall >= 200 && Menu.typeWall < 300) {
                            aVecElementScale[numElement] = new Vector3(doorWidth / 1000, doorHeight / 1000, wallWidth + 0.1f);
                            Instantiate(BlockDoor, Camera1.vecPoint, transform.rotation);
                        }
                        // The type is written after Instantiate returns, into the same slot
                        // numElement.
                        aElementType[numElement] = Menu.typeWall;
                    }
                }
            }

            // Plate mode (typeWall 300) places a plate only for clicks right of mouseBorderLeft
            // and below mouseBorderUp. The plate's scale is plateLenght, plateThickness and
            // plateWidth, and it has no rotation.
            if (Menu.typeWall == 300) {
                if (operation == "add") {
                    if (Input.mousePosition.x > Camera1.mouseBorderLeft) {
                        if (Input.mousePosition.y < Camera1.mouseBorderUp) {
                            fLMBMod = true;
                            aVecPlate[numPlate] = Camera1.vecPoint;
                            aVecPlateScale[numPlate] = new Vector3(plateLenght, plateThickness, plateWidth);
                            aVecPlateRotate[numPlate] = Vector3.zero;
                            print("AddnameBlock " + numPlate);
                            Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                        }
                    }
                }
            }
        }

        if (fFundGen == true) {
            fFundGen = false;
            StartCoroutine(FundGen());
        }

        // After change wallType -> AddElement; add door, Add window.
        if (Menu.sMenutype == "menuMaster") {
            // Skipped while fAddElement is up. For each floor and wall whose door or window count
            // rose, AddElement is started. StartCoroutine runs it up to its first yield before
            // returning, so it may already have raised the Prev values of floor numFloor; the copy
            // below then marks the remaining raised cells as built, including those on other
            // floors.
            if (fAddElement == false) {
                for (int i = 1; i <= numFloorMax; i++) {
                    for (int j = 1; j <= 4; j++) {
                        if (aNumDoor[i, j] > aNumDoorPrev[i, j] || aNumWindow[i, j] > aNumWindowPrev[i, j]) {
                            StartCoroutine(AddElement());
                        }
                        if (aNumDoor[i, j] > aNumDoorPrev[i, j]
                            || aNumWindow[i, j] > aNumWindowPrev[i, j]) {
                            aNumDoorPrev[i, j] = aNumDoor[i, j];
                            aNumWindowPrev[i, j] = aNumWindow[i, j];
                        }
                    }
                }
            }
            // Add floor.
            if (numFloorMax > numFloorMaxPrev) {
                // AddFloor sets numFloorMaxPrev before its first yield, so this test is false on
                // the next frame and only one AddFloor starts for each increase.
                fCreateHouse = true;
                StartCoroutine(AddFloor());
            }
            // Erase floor.
            if (numFloorMax < numFloorMaxPrev) {
                EraseFloor(); // not erase blocks, erase floors.
            }

            // Keeps numPlateOnFloor tied to houseWidth. A larger value is cut down and adds no
            // plates. A smaller one is raised and AddElement adds the missing plates, because
            // numPlateOnFloorPrev still holds the old width: widening from 6 to 8 adds plates 7
            // and 8 on each floor.
            if (numPlateOnFloor > houseWidth) {
                numPlateOnFloor = System.Convert.ToInt16(houseWidth);
                numPlateOnFloorPrev = System.Convert.ToInt16(houseWidth);
            }

            if (numPlateOnFloor < houseWidth) {
                print("numPlateOnFloor" + numPlateOnFloor);
                numPlateOnFloor = System.Convert.ToInt16(houseWidth);
                StartCoroutine(AddElement());
            }
        }

        // Raises fReadPrice once no house is being built and ServerData has not begun its price
        // read; nothing in this class lowers it again.
        if (fCreateHouse == false && fReadPrice == false && ServerData.fReadPriceBegin == false) {
            fReadPrice = true;
        }

        // Runs once, after site data has arrived and building has stopped. The first floor is 1
        // when walls are selected, otherwise 0 for the foundation, otherwise 10 for the roof, in
        // that order of priority.
        if (fFloorFirstChange == false && fSiteReadDataComplete == true && fCreateHouse == false) {
            // change first Floor
            fFloorFirstChange = true;
            if (fSiteWall == true) {
                numFloor = 1;
            } else if (fSiteFundament == true) {
                numFloor = 0;
            } else if (fSiteRoof == true) {
                numFloor = 10;
            }
        }
    }

    /// <summary>
    /// Duplicates every floor-1 block. fFundGenDelete stays up across two end-of-frame waits, then
    /// fFundGenBegin is raised while the copies are made. For each copy num is advanced, the source
    /// block's position, rotation and scale go into the new slot, a wall is spawned at the source
    /// position, and the loop waits on fLoadPart before the next copy.
    /// </summary>
    IEnumerator FundGen() {
        // The bound is read before copying, so copies appended at num + 1 are not visited again.
        // With num 4 and four blocks on floor 1, slots 5 to 8 receive the copied transforms.
        int nNum = num;

        fFundGenDelete = true;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        fFundGenDelete = false;
        fFundGenBegin = true;

        for (int i = 1; i <= nNum; i++) {
            print("num" + i + "aBlockF" + aBlockFloor[i] + " vB" + aVecBlock[i] + " Scale" + aVecBlockScale[i]);
            if (aBlockFloor[i] == 1) {
                num = num + 1;
                print("aBlockFloor " + i);
                aVecBlockScale[num] = aVecBlockScale[i];
                aVecBlock[num] = aVecBlock[i];
                aVecBlockRotate[num] = aVecBlockRotate[i];
                fLoadPart = true;
                Instantiate(BlockWall, aVecBlock[i], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        fFundGenBegin = false;
    }
    /// <summary>
    /// Rebuilds the scene from the local save. It raises fLoadDelete, fLoad and Roof.fLoadRoof,
    /// waits one second and a frame, lowers fLoadDelete, asks SaveLoad to read the file and waits
    /// for fLoadData. Blocks, then windows and doors, then plates are spawned one at a time from
    /// the loaded arrays, and fLoad is cleared at the end.
    /// </summary>
    IEnumerator LoadHouse() {
        print("LoadHouse--LoadHouse--LoadHouse--LoadHouse--LoadHouse--LoadHouse");
        int nb = 1, nbBegin = 1;
        int ne = 1, neBegin = 1;
        // This local np hides the static np for the whole coroutine.
        int np = 1, npBegin = 1;
        numFloor = 1; // Floor begin for loading.
        fLoadDelete = true;
        fLoad = true;
        Roof.fLoadRoof = true; // крыша удаляется и строится из файла (Roof.LoadRoof)
        yield return new WaitForSeconds(1f);
        yield return new WaitForEndOfFrame();
        fLoadDelete = false;
        SaveLoad.LoadFileLocal();
        while (fLoadData == false) {
            print("fLoadData==false");
            yield return new WaitForEndOfFrame();
        }
            for (int i = numElement; i < ne; i++) {
                print("----Main.aElementType[" + i + "]:" + aElementType[i]);
            }
            // The loaded num counts one past the last block, so blocks nbBegin to nb - 1 are
            // spawned; a loaded num of 5 spawns blocks 1 to 4. num is rewound to 1, or to numPrev
            // when a building is being added, before spawning.
            nb = num;

            if (fAddBuilding == false) {
                nbBegin = 1;
                num = 1;
            } else {
                nbBegin = numPrev;
                num = numPrev;
            }
            for (int i = numElement; i < ne; i++) {
                print("-nb--Main.aElementType[" + i + "]:" + aElementType[i]);
            }

            // Load blocks.
            if (nb > 1) {
                for (int i = nbBegin; i < nb; i++) {
                fLoadPart = true;
                    Instantiate(BlockWall, aVecBlock[i], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                }
            }

            // Elements follow the same pattern: ne is one past the last loaded element.
            ne = numElement;

            if (fAddBuilding == false) {
                neBegin = 1;
                numElement = 1;
            } else {
                neBegin = numElementPrev;
                numElement = numElementPrev;
            }

            if (ne > 1) {
            for (int i = numElementPrev; i < ne; i++) {

                // Only types 100 to 199 (window) and 200 to 299 (door) are spawned; any other
                // element type is passed over.
                if (aElementType[i] >= 100 && aElementType[i] < 200) {//window.
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[i], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                }
                if (aElementType[i] >= 200 && aElementType[i] < 300) {//door.
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[i], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                }
            }
            }
        // Plates follow the same pattern, and numPlate is set to i before each spawn, so it names
        // the slot being rebuilt.
        np = numPlate;
            if (fAddBuilding == false) {
                npBegin = 1;
                numPlate = 1;
            } else {
                npBegin = numPlatePrev;
                numPlate = numPlatePrev;
            }
            if (np > 1) {
            for (int i = npBegin; i < np; i++) {
                numPlate = i;
                fLoadPart = true;
                Instantiate(BlockPlate, aVecPlate[i], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
            }
            }
        fLoad = false;
    }

        /// <summary>
        /// Builds the starting house from the site flags, and each section runs only if its flag is
        /// set: foundation walls on floor 0, walls on floor 1, windows and doors on floor 1, then
        /// two plate rows. Every spawn waits on fLoadPart before the next one starts, and
        /// fCreateHouse is cleared at the end.
        /// </summary>
        IEnumerator CreateHome() {
        // 2 be carefull for first load from menu-> site.
        if (fSiteFundament == true) {
            numFloor = 0;
            // Four walls in the order front, rear, right, left, taken from aVecBlock[1] to
            // aVecBlock[4]; sBlockPos and aBlockFloor[num] are written before each spawn.
            sBlockPos = "front";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[1], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "rear";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[2], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "right";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[3], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "left";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[4], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }
        }
        if (fSiteWall == true) {
            numFloor = 1;
            sBlockPos = "front";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[1], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "rear";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[2], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "right";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[3], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "left";
            aBlockFloor[num] = numFloor;
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[4], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }
        }

        if (fSiteWindow == true) {
            numFloor = 1;
            elementOnWall = 1;
            Menu.typeWall = 100; // menu window.
            // For each wall from 1 to 4, aNumWindow[1, wall] windows are spawned, all at
            // aVecElement[1], with elementOnWall and the 1-based counter nw set for each. With the
            // defaults, walls 1 to 3 get one window each and wall 4 gets two.
            if (nw < aNumWindow[numFloor, elementOnWall]) {
                nw = 1;
                while (nw <= aNumWindow[numFloor, elementOnWall]) {
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    nw++;
                }
            }

            nw = 0;
            elementOnWall = 2;
            if (nw < aNumWindow[numFloor, elementOnWall]) {
                nw = 1;
                while (nw <= aNumWindow[numFloor, elementOnWall]) {
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    nw++;
                }
            }

            nw = 0;
            elementOnWall = 3;
            if (nw < aNumWindow[numFloor, elementOnWall]) {
                nw = 1;
                while (nw <= aNumWindow[numFloor, elementOnWall]) {
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    nw++;
                }
            }

            nw = 0;
            elementOnWall = 4;
            if (nw < aNumWindow[numFloor, elementOnWall]) {
                nw = 1;
                while (nw <= aNumWindow[numFloor, elementOnWall]) {
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    nw++;
                }
            }
        }

        if (fSiteDoor == true) {
            numFloor = 1;
            elementOnWall = 1;
            Menu.typeWall = 200; // menu door.
            // Doors follow the same pattern with nd and typeWall 200; the default layout gives a
            // single door, on wall 3.
            if (nd < aNumDoor[numFloor, elementOnWall]) {
                nd = 1;
                while (nd <= aNumDoor[numFloor, elementOnWall]) {
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    nd++;
                }
            }

            nd = 0;
            elementOnWall = 2;
            if (nd < aNumDoor[numFloor, elementOnWall]) {
                nd = 1;
                while (nd <= aNumDoor[numFloor, elementOnWall]) {
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    nd++;
                }
            }

            nd = 0;
            elementOnWall = 3;
            if (nd < aNumDoor[numFloor, elementOnWall]) {
                nd = 1;
                while (nd <= aNumDoor[numFloor, elementOnWall]) {
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    nd++;
                }
            }
            nd = 0;
            elementOnWall = 4;
            if (nd < aNumDoor[numFloor, elementOnWall]) {
                nd = 1;
                while (nd <= aNumDoor[numFloor, elementOnWall]) {
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    nd++;
                }
            }
            Menu.typeWall = 0;// not click wall; now click on roof.
            fCreateRoof = true;
        }

        // Two rows of houseWidth plates, each rotated 90° about y to lie along the house length.
        // Floor 0 uses slots 1 to 6 with centres x = plateWidth/2 + numPlate - 1 = 0.5, 1.5 … 5.5
        // and z = houseLenght/2 = 5, and with the scale (10, 0.22, 1.0).
        if (fSitePlate == true) {
            numPlate = 1;
            plateLenght = houseLenght;
            numFloor = 0;
            np = 0;
            numPlate = 1;
            while (numPlate <= houseWidth) {
                np = numPlate;
                aVecPlate[numPlate] = new Vector3(plateWidth / 2 + numPlate - 1, 0, houseLenght / 2);
                aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                fLoadPart = true;
                Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                numPlate++;
            }

            numFloor = 1;
            // The upper row continues from the next free slot: num0 = 7 fills slots 7 to 12 with
            // the same x centres at y = height[1] = 2.70, while np counts 1 to 6 within the row.
            int num0 = numPlate;
            np = 0;
            numPlate = num0;
            while (numPlate < houseWidth + num0) {
                np = numPlate - num0 + 1;
                aVecPlate[numPlate] = new Vector3(plateWidth / 2 + numPlate - num0, height[1], houseLenght / 2);
                aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                fLoadPart = true;
                Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                numPlate++;
            }
        }
        fCreateHouse = false;
    }  
        
    
    /// <summary>
    /// Places the windows and then the doors added since the last pass on floor numFloor, then adds
    /// plates if the house became wider or taller. For each wall the old Prev count nn is kept,
    /// Prev is raised at once so Update does not react to it again, and items nn + 1 up to the
    /// count are spawned one at a time at aVecElement[1].
    /// </summary>
    IEnumerator AddElement() {
        // Windows and Doors.
        Menu.typeWall = 100;
        // Debug text listing the door and Prev door counts of every floor.
        string sE = "MF:"+Convert.ToString(numFloorMax)+" ";
        for (int j = 1; j <= numFloorMax; j++) {
            sE = sE + "-- F:" + Convert.ToString(j)+" -- ";
            for (int i = 1; i <= 4; i++) {              
                sE = sE+ " d" + i + ":" + Convert.ToString(aNumDoor[j, i])+" dP" + Convert.ToString(i)+":"+Convert.ToString(aNumDoorPrev[j, i]);
            }
        }
        print(sE);
        // Element window.
        elementOnWall = 1;
        int nn;
        // Example: a count rising from 1 to 3 gives nn = 1 and spawns windows 2 and 3.
        if (aNumWindow[numFloor, elementOnWall] > aNumWindowPrev[numFloor, elementOnWall]) {
            nn = aNumWindowPrev[numFloor, elementOnWall];
            aNumWindowPrev[numFloor, elementOnWall] = aNumWindow[numFloor, elementOnWall];
            nw = nn + 1;
            while (nw <= aNumWindow[numFloor, elementOnWall]) {
                fLoadPart = true;
                Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                nw++;
            }
        }
        elementOnWall = 2;
        if (aNumWindow[numFloor, elementOnWall] > aNumWindowPrev[numFloor, elementOnWall]) {
            nn = aNumWindowPrev[numFloor, elementOnWall];
            aNumWindowPrev[numFloor, elementOnWall] = aNumWindow[numFloor, elementOnWall];
            nw = nn + 1;
            while (nw <= aNumWindow[numFloor, elementOnWall]) {
                fLoadPart = true;
                Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                nw++;
            }
        }
        elementOnWall = 3;
        if (aNumWindow[numFloor, elementOnWall] > aNumWindowPrev[numFloor, elementOnWall]) {
            nn = aNumWindowPrev[numFloor, elementOnWall];
            aNumWindowPrev[numFloor, elementOnWall] = aNumWindow[numFloor, elementOnWall];
            nw = nn + 1;
            while (nw <= aNumWindow[numFloor, elementOnWall]) {
                fLoadPart = true;
                Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                nw++;
            }
        }
        elementOnWall = 4;
        if (aNumWindow[numFloor, elementOnWall] > aNumWindowPrev[numFloor, elementOnWall]) {
            nn = aNumWindowPrev[numFloor, elementOnWall];
            aNumWindowPrev[numFloor, elementOnWall] = aNumWindow[numFloor, elementOnWall];
            nw = nn + 1;
            while (nw <= aNumWindow[numFloor, elementOnWall]) {
                fLoadPart = true;
                Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                nw++;
            }
            // The loop leaves nw at count + 1; for wall 4 it is set back to the count.
            nw = aNumWindow[numFloor, elementOnWall];
        }

        // Element door.
        Menu.typeWall = 200;
        // Doors use the same nn and Prev pattern, with nd as the counter.
        elementOnWall = 1;
        if (aNumDoor[numFloor, elementOnWall] > aNumDoorPrev[numFloor, elementOnWall]) {
            nn = aNumDoorPrev[numFloor, elementOnWall];
            aNumDoorPrev[numFloor, elementOnWall] = aNumDoor[numFloor, elementOnWall];
            nd = nn + 1;

            while (nd <= aNumDoor[numFloor, elementOnWall]) {
                fLoadPart = true;
                Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                nd++;
            }
        }
        elementOnWall = 2;
        if (aNumDoor[numFloor, elementOnWall] > aNumDoorPrev[numFloor, elementOnWall]) {
            nn = aNumDoorPrev[numFloor, elementOnWall];
            aNumDoorPrev[numFloor, elementOnWall] = aNumDoor[numFloor, elementOnWall];
            nd = nn + 1;

            while (nd <= aNumDoor[numFloor, elementOnWall]) {
                fLoadPart = true;
                Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                nd++;
            }
        }
        elementOnWall = 3;
        if (aNumDoor[numFloor, elementOnWall] > aNumDoorPrev[numFloor, elementOnWall]) {
            nn = aNumDoorPrev[numFloor, elementOnWall];
            aNumDoorPrev[numFloor, elementOnWall] = aNumDoor[numFloor, elementOnWall];
            nd = nn + 1;

            while (nd <= aNumDoor[numFloor, elementOnWall]) {
               fLoadPart = true;
                Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                nd++;
            }
        }
        elementOnWall = 4;
        if (aNumDoor[numFloor, elementOnWall] > aNumDoorPrev[numFloor, elementOnWall]) {
            nn = aNumDoorPrev[numFloor, elementOnWall];
            aNumDoorPrev[numFloor, elementOnWall] = aNumDoor[numFloor, elementOnWall];
            nd = nn + 1;

            while (nd <= aNumDoor[numFloor, elementOnWall]) {
                print("floor: " + numFloor + " nd: " + nd + " aNumD:" + aNumDoor[numFloor, elementOnWall]);
                fLoadPart = true;
                Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                while (fLoadPart == true) {
                    yield return new WaitForEndOfFrame();
                }
                nd++;
            }
        }

        // Marks the counts of every floor as built, including floors other than numFloor, whose
        // increases this pass has not spawned.
        for (int j = 1; j <= numFloorMax; j++) {
            for (int i = 1; i <= 4; i++) {
                aNumDoorPrev[j, i] = aNumDoor[j, i];
                aNumWindowPrev[j, i] = aNumWindow[j, i];
            }
        }

        // np - count Plate; numPlate - Add numPlate
        // numFloorPlateMax - till what floor the wall is being built.
        // numFloorMax-total height.
        // numPlateOnFloor-how much wall-width.
        if (numPlateOnFloorPrev < houseWidth || numFloorPlateMax < numFloorMax) {

            // add plates to Floor 0 plate wall.
            if (numPlateOnFloorPrev < houseWidth) { ;
                // Floor 0 gains plates numPlateOnFloorPrev + 1 up to houseWidth at x =
                // plateWidth/2 + i - 1. Widening from 6 to 8 places centres at 6.5 and 7.5, in the
                // free slots starting at numPlate.
                numFloor = 0;
                np = numPlateOnFloor;
                numPlateOnFloor = System.Convert.ToInt16(houseWidth);
                for (int i = numPlateOnFloorPrev + 1; i <= houseWidth; i++) {
                    print("numPlate0: " + numPlate + " numPlateOnFloorPrev" + numPlateOnFloorPrev + " hou seWi dth" + houseWidth);
                    aVecPlate[numPlate] = new Vector3(plateWidth / 2 + i - 1, 0, houseLenght / 2);
                    aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                    aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                    fLoadPart = true;
                    Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                    while (fLoadPart == true) {
                        yield return new WaitForEndOfFrame();
                    }
                    numPlate++;
                }
            }

            // add plates to Floor height plate wall.
            int npStart = System.Convert.ToInt16(houseWidth);
            print("numFloorPlateMax: " + numFloorPlateMax + " numFloorMax:" + numFloorMax + " numPlateOnFloor" + numPlateOnFloor);
            // Each floor above numFloorPlateMax gets a full row of houseWidth plates, tagged in
            // aPlateFloor with its floor, and then numFloorPlateMax catches up. Going from 1 to 2
            // floors at width 6 adds six plates tagged with floor 2.
            if (numFloorPlateMax <= numFloorMax) {
                npStart = 0;
                // calculates numPlate to the next added floor and adds plate to new floor, till floorPlateMax.
                for (int nF = numFloorPlateMax + 1; nF <= numFloorMax; nF++) {
                    for (np = npStart + 1; np <= houseWidth; np++) {
                        aVecPlate[numPlate] = new Vector3(plateWidth / 2 + np - 1, height[1], houseLenght / 2);
                        aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                        aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                        aPlateFloor[numPlate] = nF;
                        fLoadPart = true;
                        Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                        while (fLoadPart == true) {
                            yield return new WaitForEndOfFrame();
                        }
                        numPlate++;
                    }
                }
                numFloorPlateMax = numFloorMax;
            }

            // When the house widens, floors 1 to numFloorMax each get plates numPlateOnFloorPrev +
            // 1 up to houseWidth.
            if (numPlateOnFloorPrev < houseWidth) {
                npStart = numPlateOnFloorPrev;
                for (int nF = 1; nF <= numFloorMax; nF++) {
                    for (np = npStart + 1; np <= houseWidth; np++) {
                        aVecPlate[numPlate] = new Vector3(plateWidth / 2 + np - 1, height[1], houseLenght / 2);
                        aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                        aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                        aPlateFloor[numPlate] = nF;
                        fLoadPart = true;
                        Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                        while (fLoadPart == true) {
                            yield return new WaitForEndOfFrame();
                        }
                        numPlate++;
                    }
                }
            }

            plateLenght = houseLenght;
            // Storing the new width stops this block from running again for the same width.
            numPlateOnFloorPrev = numPlateOnFloor;
        }

        // fCreateHouse is cleared only when the floor just handled is the top floor.
        if (numFloor == numFloorMax) {
            fCreateHouse = false;
        }
        // Lowering this releases AddFloor, which waits for it before building the next floor.
        fAddElement = false;
    }

    /// <summary>
    /// Adds floors numFloorMaxPrev + 1 to numFloorMax one after another; a rise from 1 to 3 builds
    /// floors 2 and 3. For each floor it waits until fAddElement is false, spawns the front, rear,
    /// right and left walls, copies floor 1's door and window counts, and starts AddElement for
    /// that floor.
    /// </summary>
    IEnumerator AddFloor() {
        int nf = numFloorMaxPrev; // 2
        int nF = 0;
        numFloorMaxPrev = numFloorMax;
        print(nF + " AddFloor m a x: " + numFloorMax);
        for (nF = nf + 1; nF <= numFloorMax; nF++) { // NUM OF ADDING FLOOR 
            while (fAddElement == true) {
                yield return new WaitForEndOfFrame();
            }
            numFloor = nF;
            //copy one wall
            sBlockPos = "front";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[num], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "rear";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[2], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }
            sBlockPos = "right";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[3], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }
            sBlockPos = "left";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[4], transform.rotation);
            while (fLoadPart == true) {
                yield return new WaitForEndOfFrame();
            }

            print("no num " + num + " floor " + numFloor);

            // The Prev counts of a new floor are 0, either never set or cleared by EraseFloor, so
            // every copied count is new and AddElement spawns all of them.
            aNumDoor[nF, 1] = aNumDoor[1, 1];
            aNumDoor[nF, 2] = aNumDoor[1, 2];
            aNumDoor[nF, 3] = aNumDoor[1, 3];
            aNumDoor[nF, 4] = aNumDoor[1, 4];
            aNumWindow[nF, 1] = aNumWindow[1, 1];
            aNumWindow[nF, 2] = aNumWindow[1, 2];
            aNumWindow[nF, 3] = aNumWindow[1, 3];
            aNumWindow[nF, 4] = aNumWindow[1, 4];

            //copy all windows and doors.
            fAddElement = true;
            // fAddElement is raised in the same frame as the counts are copied, so Update's
            // comparison loop never sees the new counts and starts no second AddElement.
            StartCoroutine(AddElement());
        }
    }

    /// <summary>
    /// Forgets door and window counts for walls 1 to 4 on floors above the new numFloorMax, then
    /// lowers numFloorMaxPrev and numFloorPlateMax to match. A later increase therefore rebuilds
    /// those floors from zero. Going from 3 floors to 1 clears floors 2 and 3.
    /// </summary>
    void EraseFloor() {
        for (int i = numFloorMax + 1; i <= numFloorMaxPrev; i++) {
            for (int j = 1; j <= 4; j++) {
                aNumDoor[i, j] = 0;
                aNumDoorPrev[i, j] = 0;
                aNumWindow[i, j] = 0;
                aNumWindowPrev[i, j] = 0;
            }
        }
        numFloorMaxPrev = numFloorMax;
        numFloorPlateMax = numFloorMax;
    }
}
