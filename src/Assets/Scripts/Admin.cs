/*
 * Draws an admin panel for editing work and wall-material prices with Unity's immediate-mode GUI,
 * shown only while Main.fAdmin is set. OnGUI lays out rows from top to bottom with the shared bTop
 * cursor. WorkField and MaterialField each draw one row and return the edited price, which OnGUI
 * writes back into Price's static fields and arrays. Start must run before the first OnGUI,
 * because it computes the column x positions. Clicking a material's texture button records its
 * index so that a large preview of that texture is drawn.
 */
using UnityEngine;
using System;

public class Admin : MonoBehaviour {

    public static int bAddLeft = 250;
    public static int bCalcLeft = 590;
    public static int bHeight = 20;
    public static int bHeightCalc = 20;
    public static int bLeft = Menu.menuMasterLeftWidth;
    public static int bModifyLeft = 447;
    public static int bTop = 5;
    public static int bTopFile = 5;
    public static int bWidth = 150;
    public static int bWidth0 = 50;
    public static int bWidthDefault = 15;
    public static int bWidthTex = 40;
    public static int bHeightTex = 40;
    private int bTopTown = 5;
    private int bTopValue = -3;
    private int bTopBegin = -3;
    private float[] pricePrev = new float[1000];
    private int widthName = 210;
    private int widthTextField = 60;
    /// <summary>
    /// Column x positions, computed in Start. Their left-to-right order is text field, -/+ buttons,
    /// zero button, then texture button.
    /// </summary>
    private int bLeftButtonMinus100, bLeftButtonPlus100, bLeftButtonZero, bLeftButtonTexture, bLeftButtonDefault;
    private int bLeftTextField;
    private int bTopEnd;
    private bool fTex = false;
    public GUIStyle gsMaster;
    public int numTex;
    public Texture2D texLeftMenu;

    /// <summary>
    /// Chains the columns from bLeft using widthName 210, widthTextField 60 and bWidth0 50. The
    /// text field starts at bLeft+210, minus at +270, plus at +320, zero at +370 and texture at
    /// +420.
    /// </summary>
    void Start () {
        bWidthDefault = widthTextField;
        bLeft = Menu.menuMasterLeftWidth + 3 + 15;
        bLeftTextField = bLeft + widthName;
        bLeftButtonMinus100 = bLeftTextField + widthTextField;
        bLeftButtonPlus100 = bLeftButtonMinus100 + bWidth0;
        bLeftButtonZero = bLeftButtonPlus100 + bWidth0;
        bLeftButtonTexture = bLeftButtonZero + bWidth0;
        bLeftButtonDefault = bLeftButtonZero + bWidth0;
        bTop = Menu.menuTopHeight + 3;
	}
	
    void Update () {
        if (!Main.fAdmin) return;
	}

    protected void OnGUI() {
        bTop = -bTopValue;
        if (Main.fAdmin) {
            // Fills the area right of the left menu and below the top menu, with a 3 px margin on
            // each side (hence the subtracted 6).
            GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth + 3, Menu.menuTopHeight + 3, Screen.width - Menu.menuMasterLeftWidth - 6, Screen.height - Menu.menuTopHeight - 6), texLeftMenu);
            // The cursor is reset on every OnGUI call, which Unity makes several times per frame.
            // Without the reset, rows would drift further down with each call.
            bTop = Menu.menuTopHeight + 3;
            GUI.Label(new Rect(bLeft + 25, bTop, bWidth, bHeight), "Работы", gsMaster); bTop += bHeight;
            Price.betonAutoWork = WorkField("Заливка фундамента: ", Price.betonAutoWork);
            Price.gidroizolyatsiyaObmazochnaya = WorkField("Гидроизоляция обмазочная: ", Price.gidroizolyatsiyaObmazochnaya);
            Price.gidroizolyatsiyaOkleechnaya = WorkField("Гидроизоляция оклеечная: ", Price.gidroizolyatsiyaOkleechnaya);
            Price.kotlovanVykopatVruchnuu = WorkField("Копка котлована вручную: ", Price.kotlovanVykopatVruchnuu);
            Price.kotlovanVykopatMashinoy = WorkField("Копка котлована машиной: ", Price.kotlovanVykopatMashinoy);
            Price.brickwork = WorkField("Кирпичная кладка: ", Price.brickwork);
            GUI.Label(new Rect(bLeft + 25, bTop, bWidth, bHeight), "Материалы для стен", gsMaster); bTop += bHeight;
            // Edits only the first 25 entries, so Price.sWall, Price.wall and Menu.texBrick need
            // at least 25 elements.
            for (int i = 0; i < 25; i++) Price.wall[i] = MaterialField(Price.sWall[i], Price.wall[i], Menu.texBrick[i], i);
            // fTex is only ever set to true in this class, so the preview stays visible after the
            // first texture click and follows the latest numTex.
            if (fTex) GUI.DrawTexture(new Rect(bLeftButtonTexture + bWidthTex + 3, Menu.menuMasterTopHeight + 6, 256, 256), Menu.texBrick[numTex]);
            if (GUI.Button(new Rect(Screen.width - 106, Screen.height - 36, 100, 30), "Сохранить")) bTop = 1000;
        }
    }

    private float WorkField(string name, float price) {
        GUI.Label(new Rect(bLeft + 15, bTop, widthName, bHeight), name);
        float parsed;
        // The text field is redrawn from price on every call. Text that fails to parse, such as
        // "-" or "", leaves price unchanged, so the field shows the old value again on the next
        // call.
        if (Single.TryParse(GUI.TextField(new Rect(bLeftTextField, bTop, widthTextField, bHeight), Convert.ToString(price)), out parsed)) price = parsed;
        // The buttons apply after the typed value is parsed, so a click adjusts the value just
        // read from the field.
        if (GUI.Button(new Rect(bLeftButtonMinus100, bTop, bWidth0, bHeight), "-100")) price -= 100;
        if (GUI.Button(new Rect(bLeftButtonPlus100, bTop, bWidth0, bHeight), "+100")) price += 100;
        if (GUI.Button(new Rect(bLeftButtonZero, bTop, bWidth0, bHeight), "0")) price = 0;
        bTop += bHeight;
        return price;
    }

    private float MaterialField(string name, float price, Texture2D tex, int i) {
        GUI.Label(new Rect(bLeft + 15, bTop, widthName, bHeight), name);
        // Shows two decimals, so 12.5 appears as "12.50". A typed 12.345 is kept as parsed but is
        // displayed as "12.35" on the next call.
        string sPrice = price.ToString("0.00");
        sPrice = GUI.TextField (new Rect (bLeftTextField, bTop, widthTextField, bHeight), sPrice);
        float parsed;
        if (Single.TryParse(sPrice, out parsed)) price = parsed;
        if (GUI.Button(new Rect(bLeftButtonMinus100, bTop, bWidth0, bHeight), "-1")) price--;
        if (GUI.Button(new Rect(bLeftButtonPlus100, bTop, bWidth0, bHeight), "+1")) price++;
        if (GUI.Button(new Rect(bLeftButtonZero, bTop, bWidth0, bHeight), "0")) price = 0;
        // The button shows the material's texture as its image and selects index i for the large
        // preview drawn by OnGUI.
        if (GUI.Button(new Rect(bLeftButtonTexture, bTop, bWidthTex, bHeight), tex)) {
            fTex = true;
            numTex = i;
        }
        bTop += bHeight;
        return price;
    }

}
