/*
 * Draws the right-hand cost breakdown panel with Unity's immediate-mode GUI whenever
 * Main.operation is "calc", and closes it by switching the operation back to "add". OnGUI computes
 * almost nothing itself: it reads totals, counts and volumes already stored in static fields of
 * Calculate, unit prices from Price, and the user's choices from Menu and Main, then prints them
 * as labelled rows. A single running y coordinate moves down one row height after each row, so the
 * order of the blocks (foundation, each floor, roof, whole-house totals) is also their vertical
 * order. Three kinds of toggle button open or close sections, and they keep their state in
 * different places: a local copy for the foundation, a local per-floor array, and Menu.fCalcRoof
 * for the roof.
 */
using System;
using UnityEngine;


public class MenuCalc : MonoBehaviour
{
    /// <summary>
    /// Unlike the other layout values below, this one is read nowhere in OnGUI.
    /// </summary>
    private int bTopEnd;

    /// <summary>
    /// Style for the background box behind the whole panel. Being a public field on a
    /// MonoBehaviour, it is serialized, so it is normally assigned in the Unity inspector.
    /// </summary>
    public GUIStyle gsCalc;
    /// <summary>
    /// Style for heading rows and for highlighted totals.
    /// </summary>
    public GUIStyle gsMaster;
    /// <summary>
    /// Open or closed state for each floor section, indexed by floor number. Index 0 is never used
    /// because the floor loop starts at 1, so floors 1 to 10 fit and Main.numFloorMax must stay at
    /// or below 10 to stay in range.
    /// </summary>
    private bool[] aFCalcFloor = new bool[11];
    /// <summary>
    /// Open or closed state for the foundation section. It is seeded from Menu in Start, and
    /// toggling it later changes only this instance's copy.
    /// </summary>
    private bool fCalcFundament;
    public static int menuRightHeight;
    private int menuRightParagraph;
    /// <summary>
    /// Static layout values have one shared value for every instance of this component.
    /// </summary>
    public static int bAddLeft=250;
    public static int bCalcLeft=590;
    public static int bHeight=20;
    /// <summary>
    /// Height in pixels of every row in the panel. Each row advances the running y coordinate by
    /// this amount, so changing it rescales the whole list.
    /// </summary>
    public static int bHeightCalc=20;
    public static int bLeft=3;
    public static int bModifyLeft=447;
    private int bTopBegin=-3;
    private int bTopTown=5;
    private int bTopValue=-3;
    public static int bTop=5;
    public static int bTopFile=5;
    public static int bWidth=150;
    public static int bWidthTex=40;
    public static int bHeightTex=40;
    public static int menuMasterTopHeight=51;
    /// <summary>
    /// Takes the value of menuMasterTopHeight (51) once, during static initialization. Later
    /// changes to menuMasterTopHeight do not carry over here.
    /// </summary>
    public static int menuTopHeight=menuMasterTopHeight;
    private int menuTopWidth;
    /// <summary>
    /// Panel width in pixels. The panel is anchored to the right screen edge, so its left edge is
    /// Screen.width minus this value.
    /// </summary>
    public static int menuRightWidth=350;
    private int menuTownWidth=300;
    private bool typeFundamentGidroizolyatsiyaIs;
    
 	/// <summary>
 	/// Unity calls Start once before the first OnGUI, so the foundation section begins open or
 	/// closed according to Menu's flag at that moment.
 	/// </summary>
 	private void Start()
 	{
        fCalcFundament=Menu.fCalcFundament;
    }
    
    
    /// <summary>
    /// Unity can call OnGUI several times per frame, for layout and for repaint events. The whole
    /// panel is therefore rebuilt on every call, and GUI.Button returns true only during the event
    /// in which a click happened.
    /// </summary>
    protected void OnGUI()
    {
        // Text column x position, 10 pixels inside the panel. For example, with Screen.width 1280
        // the panel starts at 930 and text starts at 940. It is recomputed on every call so the
        // panel follows window resizes.
        menuRightParagraph=(Screen.width-menuRightWidth)+10;
        if(Main.operation=="calc"){
            int yLine;
            // First row sits 3 pixels below the top menu, at 54 with the default heights.
            yLine=menuTopHeight+3;
            // The background box runs from the bottom of the top menu to the bottom of the screen,
            // whatever the content height. Rows past the bottom edge are simply clipped.
            GUI.Box(new Rect(Screen.width-menuRightWidth, menuTopHeight,menuRightWidth , Screen.height-menuTopHeight), " ",gsCalc);
            // When this warning row is drawn, it pushes every row below it down by one row height.
            if(Main.fReadPrice){
                GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "ВНИМАНИЕ - не все данные прочитаны",gsMaster);
                yLine+=bHeightCalc;
            }
            if(Main.fSiteFundament){
                // Clicking flips the local foundation flag. The button row is always drawn and
                // always consumes a row, whether the section is open or not.
                if(GUI.Button(new Rect(menuRightParagraph,yLine,bWidth,bHeightCalc), "Фундамент"))
                {
                	fCalcFundament=!fCalcFundament;
                }
                
                yLine+=bHeightCalc;
                if(fCalcFundament){
                    // Only types 0 and 1 print dimension rows. Any other value skips straight to
                    // the concrete rows below.
                    switch(Menu.typeFundament){
                        case 0:
                            GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Тип фундамента: Ленточный");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Толщина * Высота: " +Convert.ToString(Main.blockFundWidth) +"м * "+Convert.ToString(Main.height[0]+"м"));
                            yLine+=bHeightCalc;
                           GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Объем фундамента "+Convert.ToString(Calculate.vFund)+"м3");
                            yLine+=bHeightCalc;
                            break;
                        case 1:
                            GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Тип фундамента: Ростверковый");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Толщина * Высота: " +Convert.ToString(Main.blockFundWidth) +"м * "+Convert.ToString(Main.height[0]+"м"));
                            yLine+=bHeightCalc;
                            // Pillar-based type: adds pillar count and diameter-by-height rows on
                            // top of the rows that case 0 shows.
                            GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Столбы: Количество- "+Main.numFundPillarMax+"шт");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Диаметр * Высота столбов: "+Main.blockFundDiam+"м * "+Main.blockFundPillarHeight+"м");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Объем фундамента "+Convert.ToString(Calculate.vFund)+"м3");
                            yLine+=bHeightCalc;
                            break;
                    }
                    // Two concrete layouts. In the automatic one, the material and work costs come
                    // from single per-cubic-metre prices. In the manual one, sand, crushed stone
                    // and cement are each listed with their own cost, then material, work and
                    // foundation totals.
                    if(!Menu.fBetonManual){
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Бетон: "+Price.betonAutoNameChoice, gsMaster);
                        yLine+=bHeightCalc;
                        // Main.numMaterialBetonCurr indexes Price.betonAuto here and
                        // Price.betonIsCement400 below, so it must be a valid index into both
                        // arrays.
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Материал 1м3: "+ Price.betonAuto[Main.numMaterialBetonCurr] +" Стоимость:"+Calculate.totalFundBeton+"руб");
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Работа 1м3: "+ Price.betonAutoWork +" Стоимость:"+Calculate.totalFundWorkWall+"руб");
                        yLine+=bHeightCalc;                                
                    }else{
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Бетон: "+Price.betonManualNameChoice, gsMaster);
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Материалы.");
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Песок: "+Price.betonCarPesok5+"руб/м3 Стоимость:"+Calculate.totalFundPesokCost+"руб");
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Щебень: "+Price.betonCarScheben5+"руб/м3 Стоимость:"+Calculate.totalFundSchebenCost+"руб");
                        yLine+=bHeightCalc;
                        // The cement price shown depends on the current concrete entry: cement400
                        // when its flag is set, otherwise cement500. Either way, the cost shown
                        // beside it is the same Calculate.totalFundCementCost.
                        if(Price.betonIsCement400[Main.numMaterialBetonCurr]){
                            GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Цемент: "+Price.cement400+"руб/меш Стоимость:"+Calculate.totalFundCementCost+"руб");
                        }else{
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Цемент: "+Price.cement500+"руб/меш Стоимость:"+Calculate.totalFundCementCost+"руб");
                            
                        }
                        // One row is advanced for the cement line, whichever branch drew it.
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Итого материалы: "+Calculate.totalFundBeton +"руб");
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Работа: "+Price.betonManualWork+"руб/м3 Стоимость:"+Calculate.totalFundWork+"руб");
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Итого фундамент: "+Calculate.totalFund +"руб");
                        yLine+=bHeightCalc;
                    }
                
                    // This extended block (excavation, waterproofing, reinforcement, totals and
                    // plates) is drawn only when Main.fProfy is set, and only inside the open
                    // foundation section.
                    if(Main.fProfy){
                        GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Котлован", gsMaster);
                        yLine+=bHeightCalc;
                        // Excavation types 0 and 1 show their own price per cubic metre. Any other
                        // value shows no type rows, but the excavation cost row after the switch
                        // is still drawn.
                        switch(Menu.typeFundamentKotlovan){
                            case 0:
                                GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Котлован копается вручную");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Цена: "+Price.kotlovanVykopatVruchnuu+"руб/м3");
                                yLine+=bHeightCalc;
                                break;
                            case 1:
                                GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Котлован копается техникой");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,300,bHeightCalc), "Цена: "+Price.kotlovanVykopatMashinoy+"руб/м3");
                                yLine+=bHeightCalc;
                                break;
                        }
                        // From here on, labels use the full panel width instead of 300 pixels, so
                        // longer texts fit.
                        GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Стоимость копки котлована: "+Calculate.totalFundWorkKotlovan+"руб ");
                        yLine+=bHeightCalc;
                        // Combined pouring work is the wall work plus the pillar work. For
                        // example, 12000 + 3000 gives 15000 rubles. The label beside it shows
                        // Price.betonAutoWork as the rate.
                        float priceWork=Calculate.totalFundWorkWall+Calculate.totalFundWorkPillar;
                        GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Заливка фундамента "+Price.betonAutoWork+"руб/м3: "+priceWork+"руб");
                        yLine+=bHeightCalc;
                        // Waterproofing rows appear only when its total is positive and its type
                        // is 1 or 2. A positive total with any other type draws nothing.
                        if(Calculate.totalFundGidroizolyatsiya>0f){
                            if(Menu.typeFundamentGidroizolyatsiya==1){
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Гидроизоляция обмазочная: "+Calculate.totalFundGidroizolyatsiya+"руб",gsMaster);
                                yLine+=bHeightCalc;
                                // Both waterproofing variants show the same area, Calculate.sFund,
                                // and differ only in the unit price field used.
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Площадь: "+ Calculate.sFund +@"м2, Цена "+Price.gidroizolyatsiyaObmazochnaya);
                                yLine+=bHeightCalc;
                            }
                            if(Menu.typeFundamentGidroizolyatsiya==2){
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Гидроизоляция оклеечная: "+Calculate.totalFundGidroizolyatsiya+"руб",gsMaster);
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Площадь: "+ Calculate.sFund +@"м2, Цена "+Price.gidroizolyatsiyaOkleechnaya);
                                yLine+=bHeightCalc;
                            }
                        }
                        
                        // Indices 0 to 39 are walked, so Calculate.totalArmatura needs at least 40
                        // entries. The index itself is printed as the bar size in millimetres, and
                        // only non-zero lengths get a row. For example, if only entries 10 and 12
                        // are non-zero, exactly two rows appear.
                        for(int b=0;b<=39;b++){
                            if(Calculate.totalArmatura[b]!=0){
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Арматура "+b+"мм:"+Calculate.totalArmatura[b]+"м");
                                yLine+=bHeightCalc;
                            }
                        }
                        GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Вязальная проволока: "+Calculate.totalArmHaywire+"м");
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Работы по фундаменту: "+Calculate.totalFundWork+"руб");
                        yLine+=bHeightCalc;
                        GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Фундамент работа + материал: "+Calculate.totalFund+"руб", gsMaster);
                        yLine+=bHeightCalc;
                        // Plate rows read only entry 0 of the per-entry plate arrays.
                        if(Main.fSitePlate){
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Плиты фундамента", gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Монтаж плит: "+Calculate.aTotalPlateWork[0]+"руб");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Количество плит: "+Calculate.aNPlate[0]+"шт");
                            yLine+=bHeightCalc;
                        }
                    }
                }       
            }
            // One toggle button per floor, numbered from 1 to Main.numFloorMax. Each open floor
            // lists its wall blocks, and each block is shown only if its own quantity is non-zero.
            if(Main.fSiteWall){
                for(int f=1;f<=Main.numFloorMax;f++){
                    // Button labels are built from the floor number, so floor 2 gets the label
                    // "Этаж2".
                    if(GUI.Button(new Rect(menuRightParagraph,yLine,bWidth,bHeightCalc), "Этаж"+f)){
                        aFCalcFloor[f]=!aFCalcFloor[f];
                    }
                    yLine+=bHeightCalc;
                    if(aFCalcFloor[f]){
                        // This is false only when the wall type is the frame type and both the
                        // outer and inner material counts are zero. For example, a frame floor
                        // with counts 0 and 0 skips both blocks, but a brick floor with the same
                        // counts still enters, and then both inner checks fail. So the condition
                        // only matters for the frame type.
                        if(!(Menu.typeWall==Menu.typeWallKarkas) || !(Calculate.aNWallMaterial[f]==0 && Calculate.aNWallInnerMaterial[f]==0)){
                            if(Calculate.aNWallMaterial[f]!=0){
                                // The material name comes from Menu.sTypeWall, and the price comes
                                // from Price.wall at Menu.typeWallOnly.
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Материал:"+Menu.sTypeWall+" "+Price.wall[Menu.typeWallOnly] +"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "количество: "+Calculate.aNWallMaterial[f] +" Стоимость материала: "+Calculate.totalWallMaterial[f]+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Работы по монтажу стен", gsMaster);
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "объем стен: "+Calculate.totalWallV[f] +"м3, Цена работы за м3:"+Price.brickwork+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Монтаж стен: "+Calculate.totalWallWork[f]+"руб");
                                yLine+=bHeightCalc;
                            }
                            // A non-zero inner material count draws two subsections, one for inner
                            // walls and one for outer walls. The outer-wall rows therefore appear
                            // only in this case.
                            if(Calculate.aNWallInnerMaterial[f]!=0){
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Внутренние стены:",gsMaster);
                                yLine+=bHeightCalc;
                                // Inner and outer materials take both their names and prices from
                                // Price.sWall and Price.wall, using the wall type indices from
                                // Menu.
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Материал: "+Price.sWall[Menu.typeWallInner]+" "+Price.wall[Menu.typeWallInner]+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "количество: "+Calculate.aNWallInnerMaterial[f] +" Стоимость материала: "+Calculate.totalWallInnerMaterial[f]+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Работы по монтажу стен", gsMaster);
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "объем стен: "+Calculate.totalWallInnerV[f] +"м3, Цена работы за м3:"+Price.brickwork+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Монтаж стен: "+Calculate.totalWallInnerWork[f]+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Внешние стены:",gsMaster);
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Материал: "+Price.sWall[Menu.typeWallOuter]+" "+Price.wall[Menu.typeWallOuter]+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "количество: "+Calculate.aNWallOuterMaterial[f] +" Стоимость материала: "+Calculate.totalWallOuterMaterial[f]+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Работы по монтажу стен", gsMaster);
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "объем стен: "+Calculate.totalWallOuterV[f] +"м3, Цена работы за м3:"+Price.brickwork+"руб");
                                yLine+=bHeightCalc;
                                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Монтаж стен: "+Calculate.totalWallOuterWork[f]+"руб");
                                yLine+=bHeightCalc;
                            }
                        }
                        // Brick, foam concrete and gas block are checked separately, so a floor
                        // can list several of these blocks at once, each with its own count,
                        // volume and work rate.
                        if(Calculate.totalBrick[f]!=0){
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Кирпич: "+Price.wall[Menu.typeWallBrickBegin]+" руб" , gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "количество: "+Calculate.aNWallMaterialBrick[f] +" Стоимость материала: "+Calculate.totalBrickMaterial[f]+"руб");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Работы по монтажу кирпича", gsMaster);
                            yLine+=bHeightCalc;
                            // Brick and gas block take their work rate from Price.aPriceWork at
                            // their Menu type index. Foam concrete uses Price.penobetonWork
                            // instead.
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "объем стен: "+Calculate.totalBrickV[f] +"м3, Цена работы за м3:"+Price.aPriceWork[Menu.typeWallBrickBegin]+"руб");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Монтаж стен: "+Calculate.totalBrickWork[f]+"руб");
                            yLine+=bHeightCalc;
                                
                        }
                        if(Calculate.aNWallMaterialPenobeton[f]!=0){
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Пенобетон: "+Price.wall[Menu.typeWallPenobetonBegin]+" руб" , gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "количество: "+Calculate.aNWallMaterialPenobeton[f] +" Стоимость материала: "+Calculate.totalPenobetonMaterial[f]+"руб");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Работы по монтажу стен", gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "объем стен: "+Calculate.totalPenobetonV[f] +"м3, Цена работы за м3:"+Price.penobetonWork+"руб");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Монтаж стен: "+Calculate.totalPenobetonWork[f]+"руб");
                            yLine+=bHeightCalc;
                                
                        }
                        if(Calculate.totalGazoblock[f]!=0){
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Газоблок: "+Price.wall[Menu.typeWallGazoblock]+" руб" , gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "количество: "+Calculate.totalGazoblockV[f] +" Стоимость материала: "+Calculate.totalGazoblockMaterial[f]+"руб");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Работы по монтажу газоблока", gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "объем стен: "+Calculate.totalGazoblockV[f] +"м3, Цена работы за м3:"+Price.aPriceWork[Menu.typeWallGazoblock]+"руб");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Монтаж стен: "+Calculate.totalGazoblockWork[f]+"руб");
                            yLine+=bHeightCalc;
                                
                        }
                        // The frame floor block depends only on the wall type, so it is drawn even
                        // when the frame quantities are zero.
                        if(Menu.typeWall==Menu.typeWallKarkas){
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Каркасный этаж" , gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Перегородки" , gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Количество доски: "+Calculate.totalKarkasPlankWall[f] +"м3");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Стоимость доски: "+Calculate.totalKarkasPlankWallCost[f] +"руб");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Обшивка" , gsMaster);
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Количество доски: "+ Calculate.totalWallS[f] +"м2");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Утеплитель" , gsMaster);
                            yLine+=bHeightCalc;
                            // Insulation volume is the total wall volume minus the plank volume.
                            // For example, walls of 10.5 m3 with 1.5 m3 of planks give 9 m3. The
                            // result can go negative if the planks exceed the wall volume.
                            float totalWallVCalc=Calculate.totalWallV[f]-Calculate.totalKarkasPlankWall[f];
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Количество: "+ totalWallVCalc +"м3");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "объем стен: "+Calculate.totalWallV[f] +"м3,");
                            yLine+=bHeightCalc;
                            GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Монтаж стен: "+Calculate.totalWallWork[f]+"руб");
                            yLine+=bHeightCalc;
                        }
                    }
                }
            }
            // The roof section and the whole-house totals are both inside this check, so the
            // totals are drawn only when Main.fSiteRoof is set.
            if(Main.fSiteRoof){
            if(GUI.Button(new Rect(menuRightParagraph,yLine,bWidth,bHeightCalc), "Крыша"))
                {
                    // The roof toggle writes straight to Menu.fCalcRoof, so its open state lives
                    // in Menu, not in this component.
                    Menu.fCalcRoof=!Menu.fCalcRoof;
                }
                yLine+=bHeightCalc;
                if(Menu.fCalcRoof){
                    // Menu.typeMaterialRoof indexes both Price.sRoof and Price.roof, so both
                    // arrays need an entry at that index.
                    GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Материал: "+Price.sRoof[Menu.typeMaterialRoof]+" "+Price.roof[Menu.typeMaterialRoof]+ " руб/м2");
                    yLine+=bHeightCalc;
                    GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Количество: "+Roof.roofArea+ " м2");
                    yLine+=bHeightCalc;
                    GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Стоимость материала: "+Calculate.totalRoofMaterial +"руб");
                    yLine+=bHeightCalc;
                    GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Цена кровельных работ: "+Price.krovelnyeRaboty+ " руб/м2");
                    yLine+=bHeightCalc;
                    GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Стоимость Работ: "+Calculate.totalRoofWork+ "руб");
                    yLine+=bHeightCalc;
                    GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Общая cтоимость крыши: "+Calculate.totalRoof +"руб");
                    yLine+=bHeightCalc;
                }
                // An extra blank row separates the roof block from the house totals. It is added
                // even when the roof section is closed.
                yLine+=bHeightCalc;
                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Всего за весь дом: ", gsMaster);
                yLine+=bHeightCalc;
                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Общая стоимость материалов: "+Calculate.totalMaterial +"руб");
                yLine+=bHeightCalc;
                GUI.Label(new Rect(menuRightParagraph,yLine,menuRightWidth,bHeightCalc), "Общая стоимость работ: "+Calculate.totalWork +"руб");
                yLine+=bHeightCalc;
            }
            // The close button is fixed at the bottom-right corner (80 by 30 pixels, 85 from the
            // right edge and 35 from the bottom) and does not follow the running row position.
            // Setting the operation to "add" makes the outer check fail on the next OnGUI call, so
            // the panel and this button disappear together.
            if(GUI.Button(new Rect(Screen.width-85,Screen.height-35 , 80 , 30), "Закрыть"))
                {
                    Main.operation="add";
                }
        }
    }

}
