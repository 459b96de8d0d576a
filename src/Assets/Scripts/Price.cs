/*
 * Holds the price tables for work and materials as public static fields, so the whole scene shares
 * one set of values with fixed array sizes; scalars start at built-in defaults and arrays start
 * zeroed or null. UpdatePrice takes the ready-mix concrete entry at index 1 as the current choice.
 */
using UnityEngine;

//==============================================================
// Класс Price - задание цен на работу и материалы
//==============================================================
public class Price : MonoBehaviour
{
    // цены работы
    public static float cementnayaStyazhka = 10000;
    /// <summary>
    /// Work rates; their units are not defined here.
    /// </summary>
    public static float brickwork = 10000;
    public static float oshtukaturivanie = 10000;
    public static float gidroizolyatsiyaOkleechnaya = 1999;
    public static float gidroizolyatsiyaObmazochnaya = 2999;


    public static float kotlovanVykopatMashinoy = 500;
    public static float kotlovanVykopatVruchnuu = 900;
    public static float kotlovanVyvozZemli = 2700;
    public static float fundamentArmaturaMontaz = 5500;
    /// <summary>
    /// 30 reinforcement slots, all zero until filled elsewhere.
    /// </summary>
    public static float[] fundamentArmatura = new float[30];


    public static float montazhPlit = 0;


    public static float krovelnyeRaboty = 500;
    public static float montazhPlitKran = 10000;


    //------------------------------------------
    // бетон
    public static float[] betonAuto = new float[20];
    /// <summary>
    /// Same length as betonAuto and read with the same index, so a name and its price share a slot.
    /// </summary>
    public static string[] betonAutoName = new string[20];
    public static float betonAutoWork = 0;
    /// <summary>
    /// Current ready-mix choice, filled by UpdatePrice.
    /// </summary>
    public static float betonAutoChoice = 0;

    /// <summary>
    /// Parallel price and name tables for site-mixed concrete, 20 slots each.
    /// </summary>
    public static float[] betonManual = new float[20];
    public static string[] betonManualName = new string[20];
    public static float betonManualWork = 0;
    public static float betonManualChoice = 0;
    //=================================================================

    public static float[] betonC400Scheben = new float[20];
    /// <summary>
    /// Per-entry gravel, sand and cement amounts for the two cement grades, all 20 long and read
    /// with the same index as the concrete tables.
    /// </summary>
    public static float[] betonC400Pesok = new float[20];
    public static float[] betonC400Cement = new float[20];

    public static float[] betonC500Scheben = new float[20];
    public static float[] betonC500Pesok = new float[20];
    public static float[] betonC500Cement = new float[20];

    public static float betonCarScheben5 = 0;
    public static float betonCarScheben10 = 0;
    public static float betonCarPesok5 = 0;
    public static float betonCarPesok10 = 0;
    public static float cement500 = 0;
    public static float cement400 = 0;
    public static float cement = 0;

    /// <summary>
    /// Per-entry flag, sized to match the concrete tables.
    /// </summary>
    public static bool[] betonIsCement400 = new bool[20];

    /// <summary>
    /// Sized from Main.numMaterialMax when this class's statics initialise, unlike the fixed
    /// 400-slot price array beside it.
    /// </summary>
    public static string[] sInsulate = new string[Main.numMaterialMax];
    public static float[] insulate = new float[400];

    /// <summary>
    /// Counts of filled ready-mix and site-mix entries; nothing here updates them.
    /// </summary>
    public static int nbetonAuto = 0;
    public static int nbetonManual = 0;

    public static float doska100x50 = 3200;
    public static float doska100x25 = 3600;



    //------------------------------
    // пенобетоны
    public static float penobetonWork = 3000;
    //------------------------------


    //---------------------------------
    public static string[] sRoof = new string[10];
    /// <summary>
    /// Wall names are sized from Main, the wall prices below are fixed at 400.
    /// </summary>
    public static string[] sWall = new string[Main.numMaterialMax];
    public static string[] sWallPoly = new string[100];
    public static float[] roof = new float[10];
    public static float[] wall = new float[400];



    //------------------------------
    //-------------------
    // Цены на материалы и работы
    public static string[] unitsMat = new string[500];
    /// <summary>
    /// Unit labels for materials and work, 500 slots each.
    /// </summary>
    public static string[] unitsWork = new string[500];

    /// <summary>
    /// Limits kept separate from Main.numMaterialMax, which sizes other tables in this class.
    /// </summary>
    public static int numWorkMax = 40;
    public static int numMaterialMax = 400;

    /// <summary>
    /// The work tables differ in length: 500 prices but 200 names and previous values, so indices
    /// from 200 up fit only the price table.
    /// </summary>
    public static float[] aPriceWork = new float[500];
    public static string[] aSPriceWork = new string[200];
    public static float[] aPriceWorkPrev = new float[200];


    public static float[] aPriceMaterial = new float[500];
    public static float[] aSPriceMaterial = new float[500];
    /// <summary>
    /// Previous material prices, same length as the current table.
    /// </summary>
    public static float[] aPriceMaterialPrev = new float[500];



    public static float[] aPriceMaterialNumInsulator = new float[50];
    /// <summary>
    /// Per-category material tables: 50 insulators, 500 walls, 50 roofs.
    /// </summary>
    public static float[] aPriceMaterialNumWall = new float[500];
    public static float[] aPriceMaterialNumRoof = new float[50];


    /// <summary>
    /// Index 1 is taken, not 0, so the choice is empty or zero until slot 1 is filled.
    /// </summary>
    public static void UpdatePrice()
    {


        //======================================================
        // Бетоны
        betonAutoNameChoice = betonAutoName[1];
        betonAutoChoice = betonAuto[1];
    }//UpdatePrice




    /// <summary>
    /// Null until UpdatePrice or another script assigns them.
    /// </summary>
    public static string betonAutoNameChoice;
    public static string betonManualNameChoice;
}//class
