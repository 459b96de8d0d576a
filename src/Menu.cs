using System;
using System.Collections;
using SimpleFileBrowser;
using UnityEngine;

//==============================================================
// Класс Menu - меню мастера и рабочее меню
//==============================================================
public class Menu : MonoBehaviour
{
    public static string sMenutype = "menuMaster";

    // размеры меню
    public static int bAddLeft = 250;
    public static int bCalcLeft = 590;
    public static int bHeight = 20;
    public static int menuMasterLeftWidth = 240;
    public static int menuMasterTopHeight = 51;
    public static int menuLeftWidth = 150;
    public static int menuTopHeight = 51;

    // типы стен
    public static int typeWallBrickBegin = 0;
    public static int typeWallShlakoblock = 20;
    public static int typeWallPenobetonBegin = 35;
    public static int typeWallGazoblock = 40;
    public static int typeWallKarkas = 60;
    public static int typeWall = 0;
    public static int typeWallOnly = 0;
    public static int typeWallInner = 0;
    public static int typeWallInnerOnly = 0;
    public static int typeWallOuter = 1;
    public static int typeWallOuterOnly = 1;
    public static int typeWallInsulate = 0;
    public static string sTypeWall = "";

    public static int typeFundament = 0;
    public static int typeFundamentKotlovan = 0;
    public static int typeFundamentGidroizolyatsiya = 1;
    public static bool typeFundamentGidroizolyatsiyaIs = false;
    public static bool fBetonManual = false;

    public static int typeMaterialRoof = 0;
    public static int typeRoof = 0;
    public static int typeDirect = 0;
    public static int typeMod = 0;

    public static bool fCalcFundament = false;
    public static bool fCalcRoof = false;
    public static bool fProperty = false;
    public static bool fRotate = false;
    public static bool fSaveFile = false;

    public static int mWallChoice = 0;
    public static int mWallBrickChoice = 0;
    public static int numButEdit = 0;
    public static float cntBeginLogo = 3;

    // текстуры
    public static Texture2D[] texWall = new Texture2D[2];
    public static Texture2D[] texBrick = new Texture2D[Main.numMaterialMax];
    public static Texture2D[] texBlock = new Texture2D[Main.numMaterialMax];
    public static Texture2D[] texBrus = new Texture2D[Main.numMaterialMax];
    public static Texture2D[] texKarkas = new Texture2D[Main.numMaterialMax];
    public static Texture2D[] texPenobeton = new Texture2D[10];
    public static Texture2D[] texRoof = new Texture2D[10];

    public GUIStyle gsMaster;
    public Texture2D texLogo;

    private int bTop;
    private int bLeft = 5;
    private int widthName = 120;
    private int widthTextField = 50;
    private int bWidth0 = 25;
    private string sFieldName = ""; // поле, которое набирают, его текст и значение
    private string sFieldText = "";
    private float fieldValue;

    void Update()
    {
        // Counts down the logo display time in seconds, starting from cntBeginLogo = 3.
        if (cntBeginLogo > 0)
            cntBeginLogo -= Time.deltaTime;
    }

    void OnGUI()
    {
        // The logo is centred in the area to the right of and below the master menu. For example,
        // with a screen width of 1280 the left edge is (1280 + 240) / 2 - 128 = 632. It is drawn
        // before the menus, so they appear on top of it.
        if (cntBeginLogo > 0)
            GUI.DrawTexture(new Rect((Screen.width + menuMasterLeftWidth) / 2 - 128, (Screen.height + menuMasterTopHeight) / 2 - 128, 256, 256), texLogo);
        if (sMenutype == "menuMaster")
            MenuMaster();
        else
            MenuWork();
    }

    //---------------------------------------------------------
    // Рабочее меню: рисование и правка дома
    //---------------------------------------------------------
    private void MenuWork()
    {
        ButtonCalc();
        if (GUI.Button(new Rect(bCalcLeft + 110, 5, 130, bHeight), "Мастер")) sMenutype = "menuMaster";
        if (GUI.Button(new Rect(Screen.width - 210, 5, 100, bHeight), "Сохранить")) fSaveFile = true;
        if (GUI.Button(new Rect(Screen.width - 105, 5, 100, bHeight), "Открыть")) StartCoroutine(OpenFile());
        if (GUI.Button(new Rect(bAddLeft, 28, 90, bHeight), "Добавить")) Main.operation = "add";
        if (GUI.Button(new Rect(bAddLeft + 95, 28, 90, bHeight), "Править")) Main.operation = "mod";
        if (GUI.Button(new Rect(bAddLeft + 190, 28, 90, bHeight), "Удалить")) Main.operation = "del";
        if (GUI.Button(new Rect(bAddLeft + 285, 28, 90, bHeight), "Общий вид")) Main.operation = "show";
        if (GUI.Button(new Rect(bAddLeft + 380, 28, 50, bHeight), Main.f3D ? "2D" : "3D")) Main.f3D = !Main.f3D;

        // этаж
        bTop = menuTopHeight + 5;
        if (GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), Main.numFloor == 0, "Фундамент")) Main.numFloor = 0;
        bTop += bHeight;
        for (int i = 1; i <= Main.numFloorMax; i++)
        {
            if (GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), Main.numFloor == i, "Этаж " + i)) Main.numFloor = i;
            bTop += bHeight;
        }
        if (GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), Main.numFloor == 10, "Крыша")) Main.numFloor = 10;
        bTop += bHeight + 10;

        // элемент
        if (GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), typeWall < 100, "Стена: " + Price.sWall[typeWallOnly])) typeWall = typeWallOnly;
        bTop += bHeight;
        if (GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), typeWall >= 100 && typeWall < 200, "Окно")) typeWall = 100;
        bTop += bHeight;
        if (GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), typeWall >= 200 && typeWall < 300, "Дверь")) typeWall = 200;
        bTop += bHeight;
        if (GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), typeWall == 300, "Плита")) typeWall = 300;
        bTop += bHeight;
        if (GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), typeWall >= 400 && typeWall < 450, "Коммуникации")) typeWall = 400;
        bTop += bHeight + 10;

        // Size or shift editing applies only to windows and doors.
        if (typeWall >= 100 && typeWall < 300)
        {
            if (GUI.Toggle(new Rect(bLeft, bTop, 70, bHeight), typeMod == 0, "Размер")) typeMod = 0;
            if (GUI.Toggle(new Rect(bLeft + 70, bTop, 70, bHeight), typeMod == 1, "Сдвиг")) typeMod = 1;
            bTop += bHeight;
        }
        if (typeWall == 300)
        {
            fRotate = GUI.Toggle(new Rect(bLeft, bTop, 140, bHeight), fRotate, "Поворот 90°");
            bTop += bHeight;
        }
        if (Main.numFloor == 10)
        {
            if (GUI.Toggle(new Rect(bLeft, bTop, 70, bHeight), typeDirect == 0, "Вверх")) typeDirect = 0;
            if (GUI.Toggle(new Rect(bLeft + 70, bTop, 70, bHeight), typeDirect == 1, "Поперек")) typeDirect = 1;
            bTop += bHeight;
            if (GUI.Toggle(new Rect(bLeft, bTop, 70, bHeight), typeRoof == 1, "Конек")) typeRoof = 1;
            if (GUI.Toggle(new Rect(bLeft + 70, bTop, 70, bHeight), typeRoof == 2, "Край")) typeRoof = 2;
            bTop += bHeight;
        }
        if (GUI.Button(new Rect(bLeft, bTop, 140, bHeight), "Фундамент по стенам")) Main.fFundGen = true;
        bTop += bHeight + 10;

        // проекты на сайте
        GUI.Label(new Rect(bLeft, bTop, 140, bHeight), "Проект:");
        bTop += bHeight;
        Main.fileName = GUI.TextField(new Rect(bLeft, bTop, 140, bHeight), Main.fileName);
        bTop += bHeight;
        if (GUI.Button(new Rect(bLeft, bTop, 140, bHeight), "Сохранить на сайт")) SaveLoad.SaveWWWData();
        bTop += bHeight;
        if (GUI.Button(new Rect(bLeft, bTop, 140, bHeight), "Мои проекты"))
        {
            // The completion flag is cleared before the request, so the old list is hidden until
            // the new one arrives.
            Main.fLoadFileListComplete = false;
            Main.fLoadFileList = true;
        }
        bTop += bHeight;
        if (Main.fLoadFileListComplete)
        {
            foreach (string name in Main.aFileName)
            {
                GUI.Label(new Rect(bLeft + 10, bTop, 130, bHeight), name);
                bTop += bHeight;
            }
        }
    }

    // расчет стоимости (MenuCalc)
    private void ButtonCalc()
    {
        // The calculate button is shared by both menus and only raises flags for Main to act on.
        if (GUI.Button(new Rect(bCalcLeft, 5, 100, bHeight), "Расчет"))
        {
            Main.operation = "calc";
            Main.fCalc = true;
        }
    }

    // открыть файл проекта (.che)
    IEnumerator OpenFile()
    {
        // The coroutine waits until the dialog closes. Only the first selected path is used, and
        // Main picks it up through fLoadBegin.
        yield return FileBrowser.WaitForLoadDialog(false, false, null, "", "Открыть проект", "Открыть");
        if (FileBrowser.Success)
        {
            SaveLoad.CLHFile = FileBrowser.Result[0];
            Main.fLoadBegin = true;
        }
    }

    //---------------------------------------------------------
    // Меню мастера: дом, фундамент, этажи, крыша
    //---------------------------------------------------------
    private void MenuMaster()
    {
        // верхнее меню
        ButtonCalc();
        if (GUI.Button(new Rect(bCalcLeft + 110, 5, 130, bHeight), "Редактировать"))
        {
            sMenutype = "menuWork";
            numButEdit++;
        }
        Main.fProfy = GUI.Toggle(new Rect(bCalcLeft + 250, 5, 80, bHeight), Main.fProfy, "Профи");
        Main.fAdmin = GUI.Toggle(new Rect(bCalcLeft + 340, 5, 80, bHeight), Main.fAdmin, "Цены");

        // дом
        bTop = menuMasterTopHeight;
        Main.houseLenght = Field("Длина дома, м", Main.houseLenght, 1);
        Main.houseWidth = Field("Ширина дома, м", Main.houseWidth, 1);
        // The floor count is clamped to 1..3, so typing 5 gives 3 and typing 0 gives 1.
        Main.numFloorMax = Math.Min(3, Math.Max(1, (int)Field("Этажей", Main.numFloorMax, 1)));

        // выбор фундамент - этаж - крыша
        bTop = menuMasterTopHeight + 60;
        if (GUI.Button(new Rect(bLeft, bTop, 150, bHeight), "Фундамент")) Main.numFloor = 0;
        bTop += bHeight;
        for (int i = 1; i <= Main.numFloorMax; i++)
        {
            if (GUI.Button(new Rect(bLeft, bTop, 150, bHeight), "Этаж " + i)) Main.numFloor = i;
            bTop += bHeight;
        }
        if (GUI.Button(new Rect(bLeft, bTop, 150, bHeight), "Крыша")) Main.numFloor = 10;
        bTop += bHeight + 10;

        // numFloor codes: 0 is the foundation, 1..numFloorMax are floors, and 10 is the roof.
        if (Main.numFloor == 0)
            MenuFundament();
        else if (Main.numFloor == 10)
            MenuRoof();
        else if (Main.numFloor > 0)
            MenuFloor();
    }

    private void MenuFundament()
    {
        GUI.Label(new Rect(bLeft, bTop, 200, bHeight), "Фундамент", gsMaster); bTop += bHeight;
        if (GUI.Toggle(new Rect(bLeft, bTop, 110, bHeight), typeFundament == 0, "Ленточный")) typeFundament = 0;
        if (GUI.Toggle(new Rect(bLeft + 115, bTop, 110, bHeight), typeFundament == 1, "Ростверк")) typeFundament = 1;
        bTop += bHeight;
        // The pillar count is shown only for the "Ростверк" type, and negative input is clamped to
        // 0.
        if (typeFundament == 1)
            Main.numFundPillarMax = Math.Max(0, (int)Field("Столбов", Main.numFundPillarMax, 1));
        Main.height[0] = Field("Высота, м", Main.height[0], 0.1f);
        Main.blockFundWidth = Field("Ширина, м", Main.blockFundWidth, 0.1f);
        GUI.Label(new Rect(bLeft, bTop, 200, bHeight), "Котлован"); bTop += bHeight;
        if (GUI.Toggle(new Rect(bLeft, bTop, 110, bHeight), typeFundamentKotlovan == 0, "Вручную")) typeFundamentKotlovan = 0;
        if (GUI.Toggle(new Rect(bLeft + 115, bTop, 110, bHeight), typeFundamentKotlovan == 1, "Машиной")) typeFundamentKotlovan = 1;
        bTop += bHeight;
        GUI.Label(new Rect(bLeft, bTop, 200, bHeight), "Бетон"); bTop += bHeight;
        if (GUI.Toggle(new Rect(bLeft, bTop, 110, bHeight), !fBetonManual, "Готовый")) fBetonManual = false;
        if (GUI.Toggle(new Rect(bLeft + 115, bTop, 110, bHeight), fBetonManual, "Замес")) fBetonManual = true;
        bTop += bHeight;
        int nBeton = fBetonManual ? Price.nbetonManual : Price.nbetonAuto;
        string[] sBeton = fBetonManual ? Price.betonManualName : Price.betonAutoName;
        for (int i = 1; i <= nBeton; i++)
        {
            if (GUI.Toggle(new Rect(bLeft, bTop, 225, bHeight), Main.numMaterialBetonCurr == i, sBeton[i])) Main.numMaterialBetonCurr = i;
            bTop += bHeight;
        }
        // Switching between ready-mixed and hand-mixed concrete can leave an index past the end of
        // the shorter list, so it falls back to 1. The lists are 1-based and index 0 is never
        // offered.
        if (Main.numMaterialBetonCurr > nBeton) Main.numMaterialBetonCurr = 1;
        // выбранный бетон - для расчета
        if (fBetonManual)
            Price.betonManualNameChoice = Price.betonManualName[Main.numMaterialBetonCurr];
        else
        {
            Price.betonAutoChoice = Price.betonAuto[Main.numMaterialBetonCurr];
            Price.betonAutoNameChoice = Price.betonAutoName[Main.numMaterialBetonCurr];
        }
        typeFundamentGidroizolyatsiyaIs = GUI.Toggle(new Rect(bLeft, bTop, 225, bHeight), typeFundamentGidroizolyatsiyaIs, "Гидроизоляция"); bTop += bHeight;
        if (typeFundamentGidroizolyatsiyaIs)
        {
            if (GUI.Toggle(new Rect(bLeft, bTop, 110, bHeight), typeFundamentGidroizolyatsiya == 1, "Обмазочная")) typeFundamentGidroizolyatsiya = 1;
            if (GUI.Toggle(new Rect(bLeft + 115, bTop, 110, bHeight), typeFundamentGidroizolyatsiya == 2, "Оклеечная")) typeFundamentGidroizolyatsiya = 2;
            bTop += bHeight;
        }
    }

    private void MenuFloor()
    {
        int floor = Main.numFloor;
        GUI.Label(new Rect(bLeft, bTop, 200, bHeight), "Этаж " + floor + " - материал стен", gsMaster); bTop += bHeight;
        for (int i = 0; i < Main.numMaterialWall; i++)
            WallMaterial(i, texBrick[i]);
        // Array.FindLast returns null when every entry is null.
        WallMaterial(typeWallShlakoblock, Array.FindLast(texBlock, t => t != null)); // SaveLoadLocal кладет ее под номер материала
        WallMaterial(30, texBrus[0]);
        WallMaterial(typeWallPenobetonBegin, texPenobeton[1]);
        WallMaterial(typeWallGazoblock, texPenobeton[2]);
        WallMaterial(typeWallKarkas, texKarkas[0]);
        // 50 marks combined inner and outer walls, and these are set up by BrickLayer below.
        if (GUI.Toggle(new Rect(bLeft, bTop, 225, bHeight), typeWallOnly == 50, "Внутренние и внешние стены")) typeWall = typeWallOnly = 50;
        bTop += bHeight;

        // Wall height is stored per floor, indexed by the floor number.
        Main.height[floor] = Field("Высота стен, м", Main.height[floor], 0.1f);
        // толщина стены из таблиц Main
        if (typeWallOnly < typeWallShlakoblock)
            Main.wallBrickWidthNum = WidthChoice(Main.sWallBrickWidth, Main.wallBrickWidth, Main.wallBrickWidthNum);
        else if (typeWallOnly == typeWallShlakoblock)
            Main.wallShlakoblockWidthNum = WidthChoice(Main.sWallShlakoblockWidth, Main.wallShlakoblockWidth, Main.wallShlakoblockWidthNum);
        else if (typeWallOnly >= typeWallPenobetonBegin && typeWallOnly <= typeWallGazoblock)
            Main.wallGazoblockWidthNum = WidthChoice(Main.sWallGazoblockWidth, Main.wallGazoblockWidth, Main.wallGazoblockWidthNum);
        else if (typeWallOnly == 50)
        {
            Main.wallBrickInnerWidthNum = BrickLayer("Внутренние стены", ref typeWallInner, ref typeWallInnerOnly, Main.wallBrickInnerWidthNum);
            Main.wallBrickOuterWidthNum = BrickLayer("Внешние стены", ref typeWallOuter, ref typeWallOuterOnly, Main.wallBrickOuterWidthNum);
        }
        else
            Main.wallWidth = Field("Толщина, м", Main.wallWidth, 0.05f);

        // Walls are numbered 1..4, so index 0 of the second dimension is never used.
        for (int i = 1; i <= 4; i++)
            Main.aNumWindow[floor, i] = Math.Max(0, (int)Field("Окна, стена " + i, Main.aNumWindow[floor, i], 1));
        for (int i = 1; i <= 4; i++)
            Main.aNumDoor[floor, i] = Math.Max(0, (int)Field("Двери, стена " + i, Main.aNumDoor[floor, i], 1));
        // Window and door sizes are in millimetres, so they step by 100.
        Main.windowWidth = Field("Окно ширина, мм", Main.windowWidth, 100);
        Main.windowHeight = Field("Окно высота, мм", Main.windowHeight, 100);
        Main.doorWidth = Field("Дверь ширина, мм", Main.doorWidth, 100);
        Main.doorHeight = Field("Дверь высота, мм", Main.doorHeight, 100);
    }

    private void MenuRoof()
    {
        GUI.Label(new Rect(bLeft, bTop, 200, bHeight), "Крыша - покрытие", gsMaster); bTop += bHeight;
        for (int i = 0; i < Main.numMaterialRoof; i++)
        {
            // Roof materials are 0-based, unlike the concrete lists.
            if (GUI.Toggle(new Rect(bLeft, bTop, 225, bHeight), typeMaterialRoof == i, Price.sRoof[i] + " " + Price.roof[i] + "руб")) typeMaterialRoof = i;
            bTop += bHeight;
        }
        // Only roof index 1 is edited here.
        Main.aRoofHeight[1] = Field("Высота, м", Main.aRoofHeight[1], 0.1f);
        Main.aRoofLength[1] = Field("Длина, м", Main.aRoofLength[1], 0.1f);
        Main.aRoofWidth[1] = Field("Ширина, м", Main.aRoofWidth[1], 0.1f);
        Main.roofDown = Field("Свес, м", Main.roofDown, 0.1f);
    }

    // материал стен из прочитанного прайса
    private void WallMaterial(int type, Texture2D tex)
    {
        // Materials with no name in the price list are skipped without taking a row.
        if (Price.sWall[type] == null) return;
        // Toggle returns true on every frame while it is on. The extra check makes the setup below
        // run only when the selection changes, so a width typed by hand is not reset on every
        // frame.
        if (GUI.Toggle(new Rect(bLeft, bTop, 225, bHeight), typeWallOnly == type, Price.sWall[type] + " " + Price.wall[type] + "руб") && typeWallOnly != type)
        {
            typeWall = type;
            typeWallOnly = type;
            sTypeWall = Price.sWall[type];
            texWall[1] = tex;
            // Only brick, shlakoblock and penobeton-to-gazoblock types take their width from a
            // table. Other types keep the current width, which is edited through the "Толщина, м"
            // field.
            if (type < typeWallShlakoblock) Main.wallWidth = Main.wallBrickWidth[Main.wallBrickWidthNum];
            if (type == typeWallShlakoblock) Main.wallWidth = Main.wallShlakoblockWidth[Main.wallShlakoblockWidthNum];
            if (type >= typeWallPenobetonBegin && type <= typeWallGazoblock) Main.wallWidth = Main.wallGazoblockWidth[Main.wallGazoblockWidthNum];
        }
        bTop += bHeight;
    }

    // слой стены из внутренних и внешних стен: кирпич и толщина
    private int BrickLayer(string name, ref int type, ref int typeOnly, int widthNum)
    {
        GUI.Label(new Rect(bLeft, bTop, 200, bHeight), name); bTop += bHeight;
        for (int i = 0; i < Main.numMaterialWall; i++)
        {
            if (GUI.Toggle(new Rect(bLeft, bTop, 225, bHeight), type == i, Price.sWall[i] + " " + Price.wall[i] + "руб")) type = typeOnly = i;
            bTop += bHeight;
        }
        // WidthChoice also writes Main.wallWidth, so with combined walls the outer layer, drawn
        // last, decides the final wallWidth.
        return WidthChoice(Main.sWallBrickWidth, Main.wallBrickWidth, widthNum);
    }

    /// <summary>
    /// Draws a row of width options and returns the chosen index. num must be a valid index into
    /// width. Main.wallWidth is overwritten from the table on every frame.
    /// </summary>
    private int WidthChoice(string[] sWidth, float[] width, int num)
    {
        GUI.Label(new Rect(bLeft, bTop, widthName, bHeight), "Толщина");
        for (int i = 0; i < sWidth.Length; i++)
        {
            if (GUI.Toggle(new Rect(bLeft + widthName + i * 45, bTop, 45, bHeight), num == i, sWidth[i])) num = i;
        }
        Main.wallWidth = width[num];
        bTop += bHeight;
        return num;
    }

    // поле как у Admin: подпись, TextField, -, +
    private float Field(string name, float value, float step)
    {
        GUI.Label(new Rect(bLeft, bTop, widthName, bHeight), name);
        float parsed;
        // The buffered text is reused only while the label matches and the value is unchanged. A
        // "-" or "+" click changes the value, so the box then shows the new number. Two fields
        // with the same label share the buffer, but only if their values are equal.
        string sText = name == sFieldName && value == fieldValue ? sFieldText : Convert.ToString(value);
        string sTyped = GUI.TextField(new Rect(bLeft + widthName, bTop, widthTextField, bHeight), sText);
        if (sTyped != sText)
        {
            // If parsing fails, the old value is kept but the typed text stays in the box.
            if (Single.TryParse(sTyped, out parsed)) value = parsed;
            sFieldName = name;
            sFieldText = sTyped;
            fieldValue = value;
        }
        // Rounding to 3 decimals stops float drift from repeated steps, e.g. 2.6f + 0.1f would
        // otherwise show as 2.7000003.
        if (GUI.Button(new Rect(bLeft + widthName + widthTextField, bTop, bWidth0, bHeight), "-")) value = (float)Math.Round(value - step, 3);
        if (GUI.Button(new Rect(bLeft + widthName + widthTextField + bWidth0, bTop, bWidth0, bHeight), "+")) value = (float)Math.Round(value + step, 3);
        bTop += bHeight;
        return value;
    }
}
