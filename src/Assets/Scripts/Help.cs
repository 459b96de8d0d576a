/*
 * Draws a step-by-step help tour with Unity's immediate-mode GUI. The static numHelp picks one of
 * eleven messages in aSHelp. Each step draws a box near the menu element it explains, with a
 * wobbling helper picture, and several steps force Menu.sMenutype so the matching menu is on
 * screen. DrawOk adds back, next and close buttons that move numHelp and copy the enabled state to
 * Main.fHelp. Once numHelp passes numHelpMax, the tour turns itself off.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
    /// <summary>
    /// Messages are indexed by numHelp; only slots 0 to 10 are filled and the rest stay null.
    /// </summary>
    private string[] aSHelp = new string[20];
    private Vector2[,] aVecPict = new Vector2[100, 6];

    /// <summary>
    /// Index of the last step; OnGUI ends the tour when numHelp goes above it.
    /// </summary>
    int numHelpMax = 10;
    int menuHelpWidth = 450;
    int menuHelpHeight = 200;
    /// <summary>
    /// Step 1 uses this box height instead of menuHelpHeight.
    /// </summary>
    int menuHelpSmallHeight = 150;

    /// <summary>
    /// Size of the toggle and button block at the lower right of each box; DrawOk splits its width
    /// into thirds.
    /// </summary>
    int menuOKHeight = 50;
    int menuOKWidth = 220;

    int menuTextLeft = 50;
    int menuTextTop = 50;
    int menuParagraph = 75;


    /// <summary>
    /// Local help-enabled state. The toggle in DrawOk edits it, and it is copied to Main.fHelp only
    /// when a button is pressed.
    /// </summary>
    bool fHelp;
    /// <summary>
    /// Set by any back or next press. Steps 3 and 4 consume it to set Main.numFloor to -1 once
    /// after arriving there.
    /// </summary>
    bool fPress;
    /// <summary>
    /// Current step. Back keeps it at 0 or more, and Next can push it to numHelpMax + 1.
    /// </summary>
    public static int numHelp = 0;
    int menuTextHeight = 0;
    int menuTextWidth = 0;

    string sMenutypeHelp = "";
    /// <summary>
    /// Box of the current step; it is assigned before DrawTemplate, which draws from it.
    /// </summary>
    Rect rect;

    public GUIStyle gsHelp;
    public GUIStyle gsNoBg;

    public Texture2D texHelper;

    /// <summary>
    /// Last seen Menu.numButEdit. An increase while on step 6 moves the tour to step 7.
    /// </summary>
    int numButEdit;
    /// <summary>
    /// Grows by Time.deltaTime on each DrawTemplate call and drives the helper picture's wobble.
    /// </summary>
    float timeAll;

    void Start()
    {
        // Each message is shown as-is by GUI.Label, so newlines and leading spaces set its layout.
        aSHelp[0] = "Добро пожаловать в программу моделирования \nи расчета своего дома \n           CalcHome \n \nУправление мышкой:\nНажатая правая кнопка \n   - Вращение дома вокруг центральной точки\nКолесико - приближение, смещение";
        aSHelp[1] = "Задайте размеры дома\n  и количество этажей от 1 до 3";
        aSHelp[2] = "Нажмите кнопку Фундамент\nЗадайте параметры фундамента: марку бетона,\n  Как будет выкопан котлован, \n  тип - ленточный или ростверковый\n  высоту и толщину фундамента\n  количество столбов \n";
        aSHelp[3] = "Нажмите кнопку ЭТАЖ 1\nЗадайте параметры первого этажа:\n  Материал стен,высоту и толщину, \n  Количество окон и дверей с каждой стороны,\n  Размер окон и дверей\n";
        aSHelp[4] = "Нажмите кнопку КРЫША\nЗадайте параметры крыши:\n  Материал крыши,высоту, \n  длину, ширину, обнижение\n";
        aSHelp[5] = "Нажмите кнопку Расчет ,\nЧтобы узнать стоимость дома:\n  Стоимость материалов, \n  Стоимость строительных работ\n";


        aSHelp[6] = "Нажмите кнопку Редактировать\nВ этом режиме вы сможете:\n  рисовать стены, окна, двери, \n  перемещать элементы,   удалять элементы.\n";
        aSHelp[7] = "Нажмите кнопку Добавить\nВы сможете добавлять стены выбранного этажа.\n   \nПопробуйте сменить проекцию на 2D, \nи нарисовать в ней\n";
        aSHelp[8] = "Нажмите кнопку Править.\nВы сможете менять размеры и положение элементов\n   \nДля удаления нажмите кнопку Удалить. \n\n";

        aSHelp[9] = "Нажмите кнопку Общий вид , \nчтобы посмотреть, как будет выглядеть\nВаш дом  \n";

        aSHelp[10] = "Чтобы сохранить свой проект -  \nЗарегистрируйтесь. \nВы сможете передавать Ваш проект в \nлюбую фирму-партнер программы и совместно \nсможете спроектировать дом своей мечты.";

        // Starts the toggle in the current global state.
        fHelp = Main.fHelp;
    }



    void OnGUI()
    {
        // Nothing is drawn while help is off or while the intro logo countdown is still above
        // zero.
        if (Main.fHelp && Menu.cntBeginLogo <= 0f)
        {
            int left;
            int top;

            switch (numHelp)
            {
                case 0:
                    // Centres the box in the area right of and below the master menu margins. For
                    // example, screen width 1280 and menuMasterLeftWidth 200 give x = 740 - 225 =
                    // 515.
                    rect = new Rect((Screen.width + Menu.menuMasterLeftWidth) / 2 - menuHelpWidth / 2, (Screen.height + Menu.menuMasterTopHeight) / 2 - menuHelpHeight / 2, menuHelpWidth, menuHelpHeight);
                    GUI.Box(rect, "", gsHelp);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 5, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    // The button block sits 10 pixels in from the box's right edge and flush with
                    // its bottom; Convert.ToInt16 rounds the float coordinate.
                    left = System.Convert.ToInt16(rect.x + menuHelpWidth - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + menuHelpHeight - menuOKHeight);

                    DrawOk(left, top);
                    break;

                case 1:
                    rect = new Rect(Menu.menuMasterLeftWidth + 5, Menu.menuMasterTopHeight + 15, menuHelpWidth, menuHelpSmallHeight);
                    // The helper picture goes at offset (5, 15) inside the box, and the text
                    // starts 60 pixels down, below it.
                    DrawTemplate(5, 15);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                    DrawOk(left, top);
                    break;

                case 2:
                    // Steps 2 to 5 switch Menu.sMenutype to the master menu on every frame they
                    // are shown.
                    Menu.sMenutype = "menuMaster";

                    rect = new Rect(Menu.menuMasterLeftWidth + 5, Menu.menuMasterTopHeight + 60, menuHelpWidth, menuHelpHeight);
                    DrawTemplate(5, 19);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                    DrawOk(left, top);
                    break;

                case 3:
                    Menu.sMenutype = "menuMaster";

                    // The press that led here set fPress, so entering this step sets Main.numFloor
                    // to -1 once; clearing the flag stops later frames from repeating it.
                    if (fPress)
                    {
                        fPress = false;
                        Main.numFloor = -1;
                    }

                    // Each of steps 3 and 4 moves one Menu.bHeight lower, so step 4 sits two
                    // button rows below step 2.
                    rect = new Rect(Menu.menuMasterLeftWidth + 5, (Menu.menuMasterTopHeight + 60) + Menu.bHeight, menuHelpWidth, menuHelpHeight);
                    DrawTemplate(5, 19);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                    DrawOk(left, top);
                    break;
                case 4:
                    Menu.sMenutype = "menuMaster";
                    if (fPress)
                    {
                        fPress = false;
                        Main.numFloor = -1;
                    }

                    rect = new Rect(Menu.menuMasterLeftWidth + 5, (Menu.menuMasterTopHeight + 60) + 2 * Menu.bHeight, menuHelpWidth, menuHelpHeight);
                    DrawTemplate(5, 19);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                    DrawOk(left, top);
                    break;
                case 5:
                    Menu.sMenutype = "menuMaster";

                    // The box is anchored 150 pixels left of the calculation button.
                    rect = new Rect(Menu.bCalcLeft - 150, Menu.menuMasterTopHeight + 5, menuHelpWidth, menuHelpHeight);
                    DrawTemplate(245, 6);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                    DrawOk(left, top);
                    break;
                case 6:
                    // Step 6 advances by itself when Menu.numButEdit grows, without the Next
                    // button.
                    if (numButEdit < Menu.numButEdit)
                    {
                        numButEdit = Menu.numButEdit;
                        numHelp = numHelp + 1;
                    }

                    // The box appears only while the master menu is active; in any other mode the
                    // step stays current but draws nothing.
                    if (Menu.sMenutype == "menuMaster")
                    {
                        rect = new Rect(Menu.bCalcLeft - 150, Menu.menuMasterTopHeight + 5, menuHelpWidth, menuHelpHeight);
                        DrawTemplate(270, 6);
                        GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                        left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                        top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                        DrawOk(left, top);

                    }
                    break;
                case 7:
                    // Step 7 is drawn only in the work menu and does not force it.
                    if (Menu.sMenutype == "menuWork")
                    {
                        rect = new Rect(Menu.bAddLeft - 10, Menu.menuMasterTopHeight + 5, menuHelpWidth, menuHelpHeight);
                        DrawTemplate(80, 6);
                        GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                        left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                        top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                        DrawOk(left, top);

                    }
                    break;
                case 8:
                    // Steps 8 to 10 force the work menu while they are shown.
                    Menu.sMenutype = "menuWork";
                    rect = new Rect(Menu.bAddLeft - 10 + 70, Menu.menuMasterTopHeight + 5, menuHelpWidth, menuHelpHeight);
                    DrawTemplate(100, 6);
                    // A second helper picture at offset 300 moves in step with the first, because
                    // both read timeAll.
                    GUI.DrawTexture(new Rect(rect.x + 300 + 4f * Mathf.Sin(5f * timeAll), rect.y + 6 + 3f * Mathf.Sin(5f * timeAll), 40f, 33f), texHelper);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                    DrawOk(left, top);

                    break;
                case 9:
                    Menu.sMenutype = "menuWork";
                    rect = new Rect(Menu.bAddLeft - 10 + 190, Menu.menuMasterTopHeight + 5, menuHelpWidth, menuHelpHeight);
                    DrawTemplate(340, 6);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                    DrawOk(left, top);

                    break;

                case 10:
                    Menu.sMenutype = "menuWork";

                    // Step 10 is right-aligned, 3 pixels from the screen edge, below two button
                    // rows.
                    rect = new Rect(Screen.width - menuHelpWidth - 3, Menu.menuMasterTopHeight + Menu.bHeight * 2 + 6 + 5, menuHelpWidth, menuHelpHeight);
                    DrawTemplate(300, 6);
                    GUI.Label(new Rect(rect.x + 5, rect.y + 60, rect.width, rect.height), aSHelp[numHelp], gsNoBg);

                    left = System.Convert.ToInt16(rect.x + rect.width - menuOKWidth - 10);
                    top = System.Convert.ToInt16(rect.y + rect.height - menuOKHeight);

                    DrawOk(left, top);

                    break;
            }
        }

        // This check runs even when nothing is drawn. Next on the last step makes numHelp 11,
        // which ends the tour here.
        if (numHelp > numHelpMax)
        {
            fHelp = false;
            Main.fHelp = false;
        }



    }
    /// <summary>
    /// Draws the current rect and the helper picture at the given offset. The picture swings along
    /// a short diagonal, up to 4 pixels across and 3 down, as 5 times timeAll advances.
    /// </summary>
    void DrawTemplate(int posTexX, int posTexY)
    {
        timeAll = timeAll + Time.deltaTime;

        GUI.Box(rect, "", gsHelp);
        GUI.DrawTexture(new Rect(rect.x + posTexX + 4f * Mathf.Sin(5f * timeAll), rect.y + posTexY + 3f * Mathf.Sin(5f * timeAll), 40f, 33f), texHelper);
    }

    /// <summary>
    /// Draws the toggle, then a step counter and three buttons in thirds of menuOKWidth below it.
    /// For example, width 220 gives buttons 73 wide, with the last one at offset 146.
    /// </summary>
    void DrawOk(int left, int top)
    {
        int menuOKWidth1 = menuOKWidth / 3;
        int menuOKWidth2 = menuOKWidth * 2 / 3;

        // The toggle changes only the local fHelp until a button press copies it out.
        fHelp = GUI.Toggle(new Rect(left, top, menuOKWidth, Menu.bHeight), fHelp, "Помощь включена");
        // The counter is drawn 40 pixels left of the buttons.
        GUI.Label(new Rect(left - 40, top + 20, menuOKWidth1, Menu.bHeight), numHelp + "/" + numHelpMax);
        if (GUI.Button(new Rect(left, top + 20, menuOKWidth1, Menu.bHeight), "Назад"))
        {
            // Back stops at step 0.
            if (numHelp > 0)
            {
                numHelp = numHelp - 1;
            }
            fPress = true;
            Main.fHelp = fHelp;
        }
        if (GUI.Button(new Rect(left + menuOKWidth1, top + 20, menuOKWidth1, Menu.bHeight), "Далее"))
        {
            // Next may step one past numHelpMax, which OnGUI treats as the end of the tour.
            if (numHelp <= numHelpMax)
            {
                numHelp = numHelp + 1;
            }
            fPress = true;
            Main.fHelp = fHelp;
        }
        if (GUI.Button(new Rect(left + menuOKWidth2, top + 20, menuOKWidth1, Menu.bHeight), "Закрыть"))
        {
            // Close turns help off at once, both locally and globally.
            fHelp = false;
            Main.fHelp = fHelp;
        }
    }

}
