/*
 * Turns the house model held in Main's static arrays into a cost estimate whenever Main.fCalc asks
 * for one. Update runs a two-step handshake with Main's flags: it first raises Main.fReadPrice,
 * and only once Main.fPriceReadComplete is set does it clear its totals and do the work. It then
 * prices foundation concrete, rebar, excavation and waterproofing; walks floors 1 to
 * Main.numFloorMax, pricing each wall block by its type along with plates and floor screed; and
 * finishes with the roof from Roof.roofArea. Results stay in public static fields, and a Russian
 * text report is built in Result. DoorWindowS removes opening areas from wall faces, while the two
 * area helpers are not called by Update.
 */
using System;
using UnityEngine;

/// <summary>
/// Nearly all state is static, so every instance and every other class reads and writes the same
/// totals; a calculation pass rewrites them in place.
/// </summary>
public class Calculate : MonoBehaviour
{
    /// <summary>
    /// Both plank sides are divided by 1000 when wall planks are converted, so 100 and 50 become
    /// 0.1 and 0.05, the cross-section that the plank length is multiplied by.
    /// </summary>
    private float doskaHeigh = 100f;

    private float doskaWidth = 50f;

    /// <summary>
    /// armDGor, armDGorBond and armDVert are used as indexes into totalArmatura, so they choose
    /// which of its 40 slots each kind of bar length is added to; each must stay below 40.
    /// </summary>
    public static int armDGor = 10;

    public static int armDGorBond = 4;

    public static int armDVert = 8;

    /// <summary>
    /// armNumRow and armNumInRow multiply every rebar length computed for a floor-0 block; armStep
    /// is the spacing that decides how many cross positions fit along a block's z size.
    /// </summary>
    public static int armNumRow = 2;

    public static int armNumInRow = 2;

    public static float armStep = 0.5f;

    /// <summary>
    /// Indexed by floor (0 is the foundation level), and only slots 0 to 10 are cleared each run,
    /// so Main.numFloorMax must not exceed 10.
    /// </summary>
    public static int[] aNPlate = new int[100];

    /// <summary>
    /// Arrays of 11 below are indexed by floor 0 to 10; a floor above 10 would throw
    /// IndexOutOfRangeException.
    /// </summary>
    public static int[] aNWallMaterial = new int[11];

    public static int[] aNWallMaterialBrick = new int[11];

    public static int[] aNWallMaterialShlakoblock = new int[11];

    public static int[] aNWallMaterialPenobeton = new int[11];

    /// <summary>
    /// Cells are [floor, width index, length index, height index] into Main's aerated block
    /// catalogues and hold wall volume, not piece counts; the catalogues must not be longer than 8,
    /// 4 and 4.
    /// </summary>
    public static float[,,,] aNWallMaterialGazoblock = new float[11, 8, 4, 4];

    /// <summary>
    /// Same volumes as the array above, summed over all floors.
    /// </summary>
    public static float[,,] aNWallMaterialGazoblockAll = new float[8, 4, 4];

    public static int[] aNWallInnerMaterial = new int[11];

    public static int[] aNWallOuterMaterial = new int[11];

    public static int[] aNWallInsulatorMaterial = new int[11];

    /// <summary>
    /// Arrays of 100 below are indexed by block number; the floor pass reads up to Main.num
    /// inclusive, so Main.num must stay below 100. aVFund, aS2Fund, aSWall and aVWall are read here
    /// but never written by this class.
    /// </summary>
    public static float[] aS2Wall = new float[100];

    public static float[] aS2Fund = new float[100];

    public static float[] aSDoorWindow = new float[11];

    public static float[] aSFund = new float[100];

    public static float[] aSWall = new float[100];

    /// <summary>
    /// Added into totalMaterial for each floor but never written by this class.
    /// </summary>
    public static float[] aTotalPlateMaterial = new float[11];

    public static float[] aTotalPlateWork = new float[11];

    public static float[] aVDoorWindow = new float[11];

    public static float[] aVFund = new float[100];

    public static float[] aVWall = new float[100];

    /// <summary>
    /// x is used only for the volume that prices work (0.25*0.12*0.065 = 0.00195 m³ per brick); y
    /// and z, each widened by the mortar joint, form the face one brick covers when bricks are
    /// counted.
    /// </summary>
    private Vector3 vecBrick = new Vector3(0.25f, 0.12f, 0.065f);

    /// <summary>
    /// The 0.4*0.2 face is used for whole-floor counts; the 0.2*0.2 face plus joint is used for
    /// per-block counts. One block is 0.016 m³.
    /// </summary>
    private Vector3 vecShlakoblock = new Vector3(0.4f, 0.2f, 0.2f);

    /// <summary>
    /// One timber covers 6*0.2 = 1.2 m² of wall face and is 0.24 m³ in volume.
    /// </summary>
    private Vector3 vecBrus = new Vector3(6f, 0.2f, 0.2f);

    public static float karkasBrusBase = 0.0225f;

    public static float karkasLagiStep = 0.7f;

    /// <summary>
    /// Spacing of wall uprights: a wall x metres long gets x/0.7 uprights, each as tall as the
    /// wall.
    /// </summary>
    public static float karkasPlankWallStep = 0.7f;

    public static float karkasPlankRoofStep = 0.7f;

    public static int MatMax = 100;

    private float numMat;

    public static float sFund = 0f;

    public static float vDoorWindow0 = 0f;

    public static float vFund = 0f;

    public static float vFundPillar = 0f;

    public static float[] sCementnayaStyazhka = new float[11];

    public static float sFundGidroizolyatsiya = 0f;

    /// <summary>
    /// Rebar length per slot, filled through the armDGor, armDGorBond and armDVert indexes.
    /// </summary>
    public static float[] totalArmatura = new float[40];

    /// <summary>
    /// Adds 0.4 per bar crossing on floor-0 blocks.
    /// </summary>
    public static float totalArmHaywire;

    public static float[] totalCementnayaStyazhka = new float[11];

    public static float totalFund;

    public static float totalFundBeton;

    public static float totalFundPesokCost;

    public static float totalFundSchebenCost;

    public static float totalFundCementCost;

    public static float totalFundPesokV;

    public static float totalFundSchebenV;

    public static float totalFundCementV;

    public static float totalFundGidroizolyatsiya;

    public static float totalFundWork;

    public static float totalFundWorkKotlovan;

    public static float totalFundWorkPillar;

    public static float totalFundWorkWall;

    public static float[] totalKarkasInsulation = new float[11];

    public static float totalKarkasInsulationAll = 0f;

    public static float[] totalKarkasPlankWall = new float[11];

    public static float[] totalKarkasPlankWallCost = new float[11];

    public static float[] totalKarkasWork = new float[11];

    public static float totalKarkasWorkAll = 0f;

    public static float totalKarkasPlank;

    public static float totalKarkasPlankCost;

    public static float totalKarkasPlankRoof;

    public static float totalMaterial;

    public static float[] totalBrick = new float[11];

    public static float[] totalBrickMaterial = new float[11];

    public static float[] totalBrickWork = new float[11];

    public static float[] totalBrickV = new float[11];

    public static float totalBrickAll;

    public static float totalBrickMaterialAll;

    public static float totalBrickWorkAll;

    public static float totalBrickNAll;

    public static float totalBrickVAll;

    public static float[] totalPenobeton = new float[11];

    public static float[] totalPenobetonMaterial = new float[11];

    public static float[] totalPenobetonWork = new float[11];

    public static float[] totalPenobetonV = new float[11];

    public static float totalPenobetonAll;

    public static float totalPenobetonMaterialAll;

    public static float totalPenobetonWorkAll;

    public static float totalPenobetonVAll;

    public static float[] totalShlakoblock = new float[11];

    public static float[] totalShlakoblockMaterial = new float[11];

    public static float[] totalShlakoblockWork = new float[11];

    public static float[] totalShlakoblocN = new float[11];

    public static float[] totalShlakoblockV = new float[11];

    public static float totalShlakoblockAll;

    public static float totalShlakoblockMaterialAll;

    public static float totalShlakoblockWorkAll;

    public static float totalShlakoblocNAll;

    public static float totalShlakoblockVAll;

    public static float[] totalGazoblock = new float[11];

    public static float[] totalGazoblockMaterial = new float[11];

    public static float[] totalGazoblockWork = new float[11];

    public static float[] totalGazoblockV = new float[11];

    public static float totalGazoblockAll;

    public static float totalGazoblockMaterialAll;

    public static float totalGazoblockWorkAll;

    public static float totalGazoblockVAll;

    public static float[] totalWallWork = new float[11];

    public static float[] totalWallMaterial = new float[11];

    public static float[] totalWallInnerWork = new float[11];

    public static float[] totalWallInnerMaterial = new float[11];

    public static float[] totalWallInnerV = new float[11];

    public static float[] totalWallOuterWork = new float[11];

    public static float[] totalWallOuterMaterial = new float[11];

    public static float[] totalWallOuterV = new float[11];

    public static float[] totalWallInsulatorWork = new float[11];

    public static float[] totalWallInsulatorMaterial = new float[11];

    public static float[] totalWallS = new float[11];

    public static float[] totalWallV = new float[11];

    public static float totalWork = 0f;

    public static float totalRoof;

    public static float totalRoofMaterial;

    public static float totalRoofWork;

    /// <summary>
    /// Rebuilt from scratch at the end of every calculation pass.
    /// </summary>
    public static string Result;

    private void Start()
    {
    }

    private void Update()
    {
        // First frame of a request: signals that prices should be read, and then waits for
        // fPriceReadComplete.
        if (Main.fCalc && !Main.fReadPrice && !Main.fPriceReadComplete)
        {
            Main.fReadPrice = true;
        }
        // fPriceReadComplete is not cleared in this method, so while it stays true a new fCalc
        // skips the read request and the calculation runs on the next frame with the prices
        // already held in Price.
        if (Main.fCalc && Main.fPriceReadComplete)
        {
            // Clearing the request first means each request runs the pass only once.
            Main.fCalc = false;
            // Every sum that this method builds with += is zeroed here, because otherwise a second
            // request would add onto the previous estimate.
            sFundGidroizolyatsiya = 0f;
            sFund = 0f;
            totalFundGidroizolyatsiya = 0f;
            totalArmHaywire = 0f;
            totalKarkasInsulationAll = 0f;
            totalKarkasPlank = 0f;
            totalKarkasPlankCost = 0f;
            totalKarkasPlankRoof = 0f;
            totalKarkasWorkAll = 0f;
            totalBrickAll = 0f;
            totalBrickMaterialAll = 0f;
            totalBrickWorkAll = 0f;
            totalBrickNAll = 0f;
            totalBrickVAll = 0f;
            totalShlakoblockAll = 0f;
            totalShlakoblockMaterialAll = 0f;
            totalShlakoblockWorkAll = 0f;
            totalShlakoblocNAll = 0f;
            totalShlakoblockVAll = 0f;
            totalGazoblockAll = 0f;
            totalGazoblockMaterialAll = 0f;
            totalGazoblockWorkAll = 0f;
            totalGazoblockVAll = 0f;
            totalPenobetonAll = 0f;
            totalPenobetonMaterialAll = 0f;
            totalPenobetonWorkAll = 0f;
            totalPenobetonVAll = 0f;
            totalMaterial = 0f;
            totalWork = 0f;
            for (int i = 0; i < 40; i++)
            {
                totalArmatura[i] = 0f;
            }
            // Clears floors 0 to 10. aNWallMaterialGazoblockAll has no floor index, so it is
            // zeroed again on each of these iterations, with the same result.
            for (int i = 0; i <= 10; i++)
            {
                aNPlate[i] = 0;
                aNWallMaterial[i] = 0;
                aNWallInnerMaterial[i] = 0;
                for (int w = 0; w < 8; w++)
                {
                    for (int len = 0; len < 4; len++)
                    {
                        for (int h = 0; h < 4; h++)
                        {
                            aNWallMaterialGazoblock[i, w, len, h] = 0f;
                            aNWallMaterialGazoblockAll[w, len, h] = 0f;
                        }
                    }
                }
                aNWallMaterialBrick[i] = 0;
                aNWallMaterialPenobeton[i] = 0;
                aNWallOuterMaterial[i] = 0;
                aNWallInsulatorMaterial[i] = 0;
                totalWallInsulatorMaterial[i] = 0f;
                totalWallInsulatorWork[i] = 0f;
                aSDoorWindow[i] = 0f;
                aVDoorWindow[i] = 0f;
                sCementnayaStyazhka[i] = 0f;
                totalWallMaterial[i] = 0f;
                totalWallV[i] = 0f;
                totalWallS[i] = 0f;
                totalWallWork[i] = 0f;
                totalWallInnerWork[i] = 0f;
                totalWallInnerMaterial[i] = 0f;
                totalWallInnerV[i] = 0f;
                totalWallOuterWork[i] = 0f;
                totalWallOuterMaterial[i] = 0f;
                totalWallOuterV[i] = 0f;
                totalBrick[i] = 0f;
                totalBrickMaterial[i] = 0f;
                totalBrickWork[i] = 0f;
                totalBrickV[i] = 0f;
                totalShlakoblock[i] = 0f;
                totalShlakoblockMaterial[i] = 0f;
                totalShlakoblockWork[i] = 0f;
                totalShlakoblocN[i] = 0f;
                totalShlakoblockV[i] = 0f;
                totalGazoblock[i] = 0f;
                totalGazoblockMaterial[i] = 0f;
                totalGazoblockWork[i] = 0f;
                totalGazoblockV[i] = 0f;
                totalPenobeton[i] = 0f;
                totalPenobetonMaterial[i] = 0f;
                totalPenobetonWork[i] = 0f;
                totalPenobetonV[i] = 0f;
                totalKarkasInsulation[i] = 0f;
                totalKarkasPlankWall[i] = 0f;
                totalKarkasPlankWallCost[i] = 0f;
                totalKarkasWork[i] = 0f;
            }
            vFund = 0f;
            vFundPillar = 0f;
            // Foundation volume sums aVFund over indexes 0 to Main.num-1. Rebar is counted only
            // for blocks on floor 0.
            for (int i = 0; i < Main.num; i++)
            {
                vFund += aVFund[i];
                if (Main.aBlockFloor[i] == 0)
                {
                    // Each horizontal bar runs z+x; with x=0.4 and z=3 that is 3.4 m, and times 2
                    // rows and 2 per row gives 13.6 m.
                    totalArmatura[armDGor] += (Main.aVecBlock[i].z + Main.aVecBlock[i].x - 0f) * armNumRow * armNumInRow;
                    // Cross positions = Round(z/armStep + 1); for z=3 that is 7, so a 1 m tall
                    // block gets 7*2*1 = 14 m. Abs keeps the length positive if y is negative.
                    // Mathf.Round sends .5 to the even number, so z=1.25 gives 3.5, which rounds
                    // to 4.
                    totalArmatura[armDVert] += Math.Abs((Mathf.Round(Main.aVecBlock[i].z / armStep + 1f) * armNumInRow) * (Main.aVecBlock[i].y - 0f));
                    // Bond bars: one per cross position per row, each x long; 7*2*0.4 = 5.6 m.
                    totalArmatura[armDGorBond] += Mathf.Round(Main.aVecBlock[i].z / armStep + 1f) * armNumRow * (Main.aVecBlock[i].x - 0f);
                    // One 0.4 piece per crossing: 7 positions * 2 * 2 * 0.4 = 11.2.
                    totalArmHaywire += Mathf.Round(Main.aVecBlock[i].z / armStep + 1f) * armNumInRow * armNumRow * 0.4f;
                }
            }
            // Foundation type 1 adds cylindrical pillars. For example, 10 pillars of 0.3 m
            // diameter rising 2 m above height[0] give 10*π*0.15*0.15*2 ≈ 1.41 m³.
            if (Menu.typeFundament == 1)
            {
                vFundPillar += Main.numFundPillarMax * Mathf.PI * Main.blockFundDiam / 2f * Main.blockFundDiam / 2f * (Main.blockFundPillarHeight - Main.height[0]);
            }
            // Automatic mode prices ready concrete and pouring per m³. Manual mode builds the
            // concrete cost from sand, crushed stone and cement taken from the mix tables at
            // Main.numMaterialBetonCurr.
            if (!Menu.fBetonManual)
            {
                totalFundWorkWall = vFund * Price.betonAutoWork;
                totalFundWorkPillar = vFundPillar * Price.betonAutoWork;
                totalFundBeton = (vFund + vFundPillar) * Price.betonAutoChoice;
            }
            else
            {
                // The flag for the chosen mix selects the cement-400 tables and price or the
                // cement-500 ones; the two branches differ only in those sources.
                if (Price.betonIsCement400[Main.numMaterialBetonCurr])
                {
                    // Each ingredient cost takes the total concrete volume times its table value,
                    // divides by 1000 and multiplies by that ingredient's unit price; cement first
                    // divides the volume by 0.0385.
                    totalFundPesokCost = (vFund + vFundPillar) * Price.betonC400Pesok[Main.numMaterialBetonCurr] / 1000f * Price.betonCarPesok5;
                    totalFundSchebenCost = (vFund + vFundPillar) * Price.betonC400Scheben[Main.numMaterialBetonCurr] / 1000f * Price.betonCarScheben5;
                    totalFundCementCost = (vFund + vFundPillar) / 0.0385f * Price.betonC400Cement[Main.numMaterialBetonCurr] / 1000f * Price.cement400;
                    totalFundPesokV = (vFund + vFundPillar) * Price.betonC400Pesok[Main.numMaterialBetonCurr] / 1000f;
                    totalFundSchebenV = (vFund + vFundPillar) * Price.betonC400Scheben[Main.numMaterialBetonCurr];
                    totalFundCementV = (vFund + vFundPillar) / 0.0385f * Price.betonC400Cement[Main.numMaterialBetonCurr];
                    totalFundWorkWall = vFund * Price.betonManualWork;
                }
                else
                {
                    totalFundPesokCost = (vFund + vFundPillar) * Price.betonC500Pesok[Main.numMaterialBetonCurr] / 1000f * Price.betonCarPesok5;
                    totalFundSchebenCost = (vFund + vFundPillar) * Price.betonC500Scheben[Main.numMaterialBetonCurr] / 1000f * Price.betonCarScheben5;
                    totalFundCementCost = (vFund + vFundPillar) / 0.0385f * Price.betonC500Cement[Main.numMaterialBetonCurr] / 1000f * Price.cement500;
                    totalFundPesokV = (vFund + vFundPillar) * Price.betonC500Pesok[Main.numMaterialBetonCurr] / 1000f;
                    totalFundSchebenV = (vFund + vFundPillar) * Price.betonC500Scheben[Main.numMaterialBetonCurr];
                    totalFundCementV = (vFund + vFundPillar) / 0.0385f * Price.betonC500Cement[Main.numMaterialBetonCurr];
                    totalFundWorkWall = (vFund + vFundPillar) * Price.betonManualWork;
                }
                // Set after the branch, so this value, built on vFund alone, is the wall pouring
                // cost that stands whichever cement table was used.
                totalFundWorkWall = vFund * Price.betonManualWork;
                totalFundWorkPillar = vFundPillar * Price.betonManualWork;
                // In manual mode the concrete cost is the sum of the three ingredient costs.
                totalFundBeton = totalFundPesokCost + totalFundSchebenCost + totalFundCementCost;
            }
            // Excavation is priced on the concrete volume including pillars, by hand for type 0
            // and by machine for type 1; for any other value the field keeps what it held before.
            if (Menu.typeFundamentKotlovan == 0)
            {
                totalFundWorkKotlovan = (vFund + vFundPillar) * Price.kotlovanVykopatVruchnuu;
            }
            if (Menu.typeFundamentKotlovan == 1)
            {
                totalFundWorkKotlovan = (vFund + vFundPillar) * Price.kotlovanVykopatMashinoy;
            }
            // Waterproofing area is summed only when it is enabled; types 1 and 2 choose the
            // price, and any other type leaves the cost at the zero set during the reset.
            if (Menu.typeFundamentGidroizolyatsiyaIs)
            {
                for (int i = 0; i < Main.num; i++)
                {
                    sFund += aS2Fund[i];
                }
                if (Menu.typeFundamentGidroizolyatsiya == 1)
                {
                    totalFundGidroizolyatsiya = sFund * Price.gidroizolyatsiyaObmazochnaya;
                }
                if (Menu.typeFundamentGidroizolyatsiya == 2)
                {
                    totalFundGidroizolyatsiya = sFund * Price.gidroizolyatsiyaOkleechnaya;
                }
            }
            // Plate index 0 is skipped, and plates on floor 0 are counted into aNPlate[0].
            for (int i = 1; i < Main.numPlate; i++)
            {
                if (Main.aPlateFloor[i] == 0)
                {
                    aNPlate[0]++;
                }
            }
            // The crane fee is charged even when no plates are counted, so zero plates still cost
            // montazhPlitKran.
            aTotalPlateWork[0] = Price.montazhPlitKran + aNPlate[0] * Price.montazhPlit;
            totalFundWork = totalFundWorkWall + totalFundWorkPillar;
            // Foundation total = concrete + pillar and wall pouring + excavation + waterproofing.
            totalFund = totalFundBeton + totalFundWorkPillar + totalFundWorkWall + totalFundWorkKotlovan + totalFundGidroizolyatsiya;
            // Blocks are scanned from 1 to Main.num inclusive on each floor, so block 0 never
            // enters the wall sums.
            for (int f = 1; f <= Main.numFloorMax; f++)
            {
                for (int numBlock = 1; numBlock <= Main.num; numBlock++)
                {
                    if (Main.aBlockFloor[numBlock] == f)
                    {
                        // Gross volume and face area, before any openings are removed.
                        totalWallV[f] += aVWall[numBlock];
                        totalWallS[f] += aSWall[numBlock];
                        // Any type code below typeWallShlakoblock counts as brick. For example, a
                        // 5x3 wall with 2 m² of openings and a width of 0.25 gives v = 0.25*13 =
                        // 3.25; with a 0.01 joint the face is 0.075*0.13 = 0.00975, so 333 bricks.
                        if (Main.aBlockType[numBlock] < Menu.typeWallShlakoblock)
                        {
                            float v = Main.wallBrickWidth[Main.wallBrickWidthNum] * (Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y - DoorWindowS(numBlock));
                            // Convert.ToInt16 rounds to the nearest whole number, sending halves
                            // to even, and throws OverflowException above 32767.
                            aNWallMaterialBrick[f] += Convert.ToInt16(v / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));
                            // Assigned rather than added because the piece count it multiplies is
                            // already cumulative for the floor.
                            totalBrickMaterial[f] = aNWallMaterialBrick[f] * Price.wall[Menu.typeWallBrickBegin];
                            totalBrickWork[f] += v * Price.aPriceWork[Menu.typeWallBrickBegin];
                            totalBrickV[f] += v;
                            totalBrick[f] = totalBrickMaterial[f] + totalBrickWork[f];
                        }
                        if (Main.aBlockType[numBlock] == Menu.typeWallShlakoblock)
                        {
                            // Here the block's own z scale serves as the wall thickness instead of
                            // a width table.
                            float v = Main.aVecBlockScale[numBlock].z * (Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y - DoorWindowS(numBlock));
                            totalShlakoblocN[f] += Convert.ToInt16(v / ((vecShlakoblock.z + Main.wallBrickWidthRashivka) * (vecShlakoblock.y + Main.wallBrickWidthRashivka)));
                            totalShlakoblockMaterial[f] = totalShlakoblocN[f] * Price.wall[Menu.typeWallShlakoblock];
                            totalShlakoblockWork[f] += v * Price.aPriceWork[Menu.typeWallShlakoblock];
                            totalShlakoblockV[f] += v;
                            totalShlakoblock[f] = totalShlakoblockMaterial[f] + totalShlakoblockWork[f];
                        }
                        if (Main.aBlockType[numBlock] == Menu.typeWallPenobetonBegin)
                        {
                            float v = Main.aVecBlockScale[numBlock].z * (Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y - DoorWindowS(numBlock));
                            // The piece count divides wall volume by the volume of one block from
                            // Main.wallPenobetonBlock.
                            aNWallMaterialPenobeton[f] += Convert.ToInt16(v / (Main.wallPenobetonBlock[0] * Main.wallPenobetonBlock[1] * Main.wallPenobetonBlock[2]));
                            // A non-zero price in slot 36 prices per piece; otherwise the material
                            // is priced per m³ at the penobeton type's rate.
                            if (Price.wall[36] != 0f)
                            {
                                totalPenobetonMaterial[f] = aNWallMaterialPenobeton[f] * Price.wall[36];
                            }
                            else
                            {
                                totalPenobetonMaterial[f] += v * Price.wall[Menu.typeWallPenobetonBegin];
                            }
                            totalPenobetonWork[f] += v * Price.penobetonWork;
                            totalPenobetonV[f] += v;
                            totalPenobeton[f] = totalPenobetonMaterial[f] + totalPenobetonWork[f];
                            print("aNWallMaterialPenobeton: " + aNWallMaterialPenobeton[f]);
                        }
                        // The block's length, width and height are compared with every catalogue
                        // combination, and only matching cells receive its volume. A block with no
                        // match adds nothing, and repeated catalogue values would count it more
                        // than once.
                        if (Main.aBlockType[numBlock] == Menu.typeWallGazoblock)
                        {
                            print("numBlock:" + numBlock);
                            float v = Main.aVecBlockScale[numBlock].z * (Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y - DoorWindowS(numBlock));
                            for (int w = 0; w < Main.wallGazoblockWidth.Length; w++)
                            {
                                for (int len = 0; len < Main.GazoblockLenght.Length; len++)
                                {
                                    for (int h = 0; h < Main.GazoblockHeight.Length; h++)
                                    {
                                        if (Main.aBlockTypeGazoblockLenght[numBlock] == Main.GazoblockLenght[len] && Main.aBlockTypeGazoblockWidth[numBlock] == Main.wallGazoblockWidth[w] && Main.aBlockTypeGazoblockHeight[numBlock] == Main.GazoblockHeight[h])
                                        {
                                            aNWallMaterialGazoblock[f, w, len, h] += v;
                                            aNWallMaterialGazoblockAll[w, len, h] += v;
                                            // Material and work are both priced per m³ of net wall
                                            // volume.
                                            totalGazoblock[f] += v * (Price.wall[Menu.typeWallGazoblock] + Price.aPriceWork[Menu.typeWallGazoblock]);
                                            totalGazoblockMaterial[f] += v * Price.wall[Menu.typeWallGazoblock];
                                            totalGazoblockWork[f] += v * Price.aPriceWork[Menu.typeWallGazoblock];
                                            totalGazoblockV[f] += v;
                                            print("Price.wall[numBlock]:" + Price.wall[Menu.typeWallGazoblock] + " Price.aPriceWork[numBlock]:" + Price.aPriceWork[Menu.typeWallGazoblock]);
                                            print("numBlock:" + numBlock + " len:" + len + " w=" + w + " h:" + h + "V" + v + " totalGazoblock[f]:" + totalGazoblock[f]);
                                        }
                                    }
                                }
                            }
                            print("totalGazoblockMaterial: " + totalGazoblockMaterial[f]);
                        }
                        // Frame walls are measured by face: a 7x3 wall adds 21 m² of insulation
                        // and 7/0.7*3 = 30 m of plank. Labour is added as 0.
                        if (Main.aBlockType[numBlock] == Menu.typeWallKarkas)
                        {
                            totalKarkasInsulation[f] += Main.aVecBlockScale[numBlock].y * Main.aVecBlockScale[numBlock].x;
                            totalKarkasPlankWall[f] += Main.aVecBlockScale[numBlock].x * (1f / karkasPlankWallStep) * Main.aVecBlockScale[numBlock].y;
                            totalKarkasWork[f] += 0f;
                        }
                        // Type 50 is a layered wall: inner and outer brick skins are counted like
                        // brick walls, each from its own width index, and the net face area is
                        // recorded for the insulator.
                        if (Main.aBlockType[numBlock] == 50)
                        {
                            float sInner = Main.wallBrickWidthBrick[Main.wallBrickInnerWidthNum] * (Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y - DoorWindowS(numBlock));
                            aNWallInnerMaterial[f] += Convert.ToInt16(sInner / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));
                            float sOuter = Main.wallBrickWidthBrick[Main.wallBrickOuterWidthNum] * (Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y - DoorWindowS(numBlock));
                            aNWallOuterMaterial[f] += Convert.ToInt16(sOuter / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));
                            // Insulator area is rounded to a whole number by Convert.ToInt16.
                            aNWallInsulatorMaterial[f] += Convert.ToInt16(Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y - DoorWindowS(numBlock));
                            // These volumes use the wallBrickWidth table and the gross face, while
                            // the counts above use wallBrickWidthBrick and the face minus
                            // openings.
                            totalWallInnerV[f] += Main.wallBrickWidth[Main.wallBrickInnerWidthNum] * (Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y);
                            totalWallOuterV[f] += Main.wallBrickWidth[Main.wallBrickOuterWidthNum] * (Main.aVecBlockScale[numBlock].x * Main.aVecBlockScale[numBlock].y);
                            print("wallBrickWi: " + Main.wallBrickWidthBrick[Main.wallBrickWidthNum] + " aVecBlock: " + Main.aVecBlockScale[numBlock] + " vecBrick: " + vecBrick);
                            print("nWMI1: " + aNWallInnerMaterial[f] + " tWIMat: " + totalWallInnerV[f] + " aNWallOut: " + aNWallOuterMaterial[f] + " aNWallInsul: " + aNWallInsulatorMaterial[f]);
                        }
                    }
                }
                print("FLOOR:" + f + " totalW allS: " + totalWallS[f] + " aSDoor Window " + aSDoorWindow[f]);
                totalWallV[f] -= aVDoorWindow[f];
                totalWallS[f] -= aSDoorWindow[f];
                // Inner and outer skins are priced only when the floor has inner bricks. Work is
                // count × one brick's volume × the per-m³ rate, so 1000 bricks give 1.95 m³.
                if (aNWallInnerMaterial[f] != 0)
                {
                    totalWallInnerMaterial[f] = aNWallInnerMaterial[f] * Price.wall[Menu.typeWallInnerOnly];
                    totalWallInnerWork[f] = aNWallInnerMaterial[f] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
                    totalWallOuterMaterial[f] = aNWallOuterMaterial[f] * Price.wall[Menu.typeWallOuterOnly];
                    totalWallOuterWork[f] = aNWallOuterMaterial[f] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
                }
                // Insulator work is also priced as count × brick volume × brickwork rate.
                if (aNWallInsulatorMaterial[f] != 0)
                {
                    totalWallInsulatorMaterial[f] = aNWallInsulatorMaterial[f] * Price.insulate[Menu.typeWallInsulate];
                    totalWallInsulatorWork[f] = aNWallInsulatorMaterial[f] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
                }
                // Only the aerated and foam block totals are rolled into whole-house sums here.
                totalGazoblockAll += totalGazoblock[f];
                totalGazoblockMaterialAll += totalGazoblockMaterial[f];
                totalGazoblockWorkAll += totalGazoblockWork[f];
                totalGazoblockVAll += totalGazoblockV[f];
                totalPenobetonAll += totalPenobeton[f];
                totalPenobetonMaterialAll += totalPenobetonMaterial[f];
                totalPenobetonWorkAll += totalPenobetonWork[f];
                totalPenobetonVAll += totalPenobetonV[f];
                // Converts plank length into volume: 30 m × 0.1 × 0.05 = 0.15 m³, which is then
                // priced at the 100x50 plank rate.
                totalKarkasPlankWall[f] = totalKarkasPlankWall[f] * doskaHeigh / 1000f * doskaWidth / 1000f;
                totalKarkasPlankWallCost[f] = totalKarkasPlankWall[f] * Price.doska100x50;
                // The house totals take the volume rounded to two decimals and the cost rounded to
                // a whole number, per floor.
                totalKarkasPlank += Mathf.Round(totalKarkasPlankWall[f] * 100f) / 100f;
                totalKarkasPlankCost += Mathf.Round(totalKarkasPlankWallCost[f]);
                // A whole-floor estimate from typeWallOnly. Codes from typeWallShlakoblock up to
                // 29 count blocks by net floor face: 40 m² / 0.08 = 500 per block of width,
                // multiplied by the whole width value from the table.
                if (Menu.typeWallOnly >= Menu.typeWallShlakoblock && Menu.typeWallOnly < 30)
                {
                    aNWallMaterial[f] = Convert.ToInt16(Main.wallShlakoblockWidthShlakoblock[Main.wallShlakoblockWidthNum]) * Convert.ToInt16(totalWallS[f] / (vecShlakoblock.x * vecShlakoblock.y));
                    totalWallMaterial[f] = aNWallMaterial[f] * Price.wall[Menu.typeWallOnly];
                    totalWallWork[f] = aNWallMaterial[f] * (vecShlakoblock.x * vecShlakoblock.y * vecShlakoblock.z) * Price.brickwork;
                }
                // Codes from 30 up to typeWallPenobetonBegin count timbers: 36 m² / 1.2 = 30, and
                // work is 30 × 0.24 m³ × the brickwork rate.
                if (Menu.typeWallOnly >= 30 && Menu.typeWallOnly < Menu.typeWallPenobetonBegin)
                {
                    aNWallMaterial[f] = Convert.ToInt16(totalWallS[f] / (vecBrus.x * vecBrus.y));
                    totalWallMaterial[f] = aNWallMaterial[f] * Price.wall[Menu.typeWallOnly];
                    totalWallWork[f] = aNWallMaterial[f] * (vecBrus.x * vecBrus.y * vecBrus.z) * Price.brickwork;
                }
                // Frame totals are summed only when the selected wall type is frame.
                if (Menu.typeWall == Menu.typeWallKarkas)
                {
                    totalKarkasInsulationAll += totalKarkasInsulation[f];
                    totalKarkasWorkAll += totalKarkasWork[f];
                }
                // Plates from index 1 whose floor is f; the crane fee is again charged once per
                // floor.
                for (int i = 1; i < Main.numPlate; i++)
                {
                    if (Main.aPlateFloor[i] == f)
                    {
                        aNPlate[f]++;
                    }
                }
                aTotalPlateWork[f] = Price.montazhPlitKran + aNPlate[f] * Price.montazhPlit;
                // Screed area counts plates on floor f-1 and on floor f. For example, on floor 1 a
                // 6x1.2 plate on floor 0 plus one on floor 1 give 7.2 + 7.2 = 14.4 m².
                for (int i = 1; i < Main.numPlate; i++)
                {
                    if (Main.aPlateFloor[i] == f - 1)
                    {
                        sCementnayaStyazhka[f] += Main.aVecPlateScale[i].x * Main.aVecPlateScale[i].z;
                    }
                    if (Main.aPlateFloor[i] == f)
                    {
                        sCementnayaStyazhka[f] += Main.aVecPlateScale[i].x * Main.aVecPlateScale[i].z;
                    }
                }
                // Priced per unit of that area; the cost is assigned, not added.
                totalCementnayaStyazhka[f] = sCementnayaStyazhka[f] * Price.cementnayaStyazhka;
            }
            // Roof material is area times the chosen material's price; work is area times one
            // shared roofing rate.
            totalRoofMaterial = Roof.roofArea * Price.roof[Menu.typeMaterialRoof];
            totalRoofWork = Roof.roofArea * Price.krovelnyeRaboty;
            totalRoof = totalRoofMaterial + totalRoofWork;
            // Per-floor material and work are summed over floors 1 to Main.numFloorMax; screed
            // cost is counted as work.
            for (int f = 1; f <= Main.numFloorMax; f++)
            {
                totalMaterial = totalMaterial + totalBrickMaterial[f] + totalGazoblockMaterial[f] + totalPenobetonMaterial[f] + totalWallMaterial[f] + totalWallInnerMaterial[f] + totalWallInsulatorMaterial[f] + totalWallOuterMaterial[f] + aTotalPlateMaterial[f];
                totalWork = totalWork + totalWallWork[f] + totalBrickWork[f] + totalGazoblockWork[f] + totalPenobetonWork[f] + aTotalPlateWork[f] + totalCementnayaStyazhka[f] + totalWallInnerWork[f] + totalWallOuterWork[f] + totalWallInsulatorWork[f];
            }
            // Foundation and roof are added once after the floor sums.
            totalMaterial += totalFundBeton + totalFundGidroizolyatsiya + totalRoofMaterial;
            totalWork += totalFundWork + totalFundWorkKotlovan + totalRoofWork;
            // The report lists the foundation, the floor-0 plates, floor 1 walls, plates and
            // screed, the roof, and the two grand totals.
            Result = "-ФУНДАМЕНТ- Цена работы заливки 1м3:" + Price.betonAutoWork;
            // Only types 0 and 1 have a description; any other type adds none.
            switch (Menu.typeFundament)
            {
            case 0:
                Result += "\n Тип фундамента - Ленточный.";
                Result = Result + "\n Толщина * Высота: " + Convert.ToString(Main.blockFundWidth) + "м * " + Convert.ToString(Main.height[0] + "м");
                Result = Result + "\n Объем фундамента " + Convert.ToString(vFund);
                break;
            case 1:
                Result += "\n Тип фундамента - Ростверковый.";
                Result = Result + "\n Толщина * Высота: " + Convert.ToString(Main.blockFundWidth) + "м * " + Convert.ToString(Main.height[0] + "м");
                Result = Result + "\n Столбы: Количество- " + Main.numFundPillarMax + "шт";
                Result = Result + "\n Диаметр * Высота столбов: " + Main.blockFundDiam + "м * " + Main.blockFundPillarHeight + "м";
                Result = Result + "\n Объем фундамента " + Convert.ToString(vFund);
                break;
            }
            switch (Menu.typeFundamentKotlovan)
            {
            case 0:
                Result += "\n -- Котлован копается вручную";
                Result = Result + "\n Цена: " + Price.kotlovanVykopatVruchnuu + "руб/м3 ";
                break;
            case 1:
                Result += "\n -- Котлован копается техникой";
                Result = Result + "\n Цена: " + Price.kotlovanVykopatMashinoy + "руб/м3 ";
                break;
            }
            Result = Result + "\n Стоимость копки фундамента " + totalFundWorkKotlovan + "руб ";
            Result = Result + "\n Всего работы по заливке фундамента: " + Convert.ToString(totalFund) + "руб";
            Result = Result + "\n ---Монтаж плит: " + Convert.ToString(aTotalPlateWork[0]) + "руб";
            Result = Result + "\n Количество плит: " + Convert.ToString(aNPlate[0]);
            Result += "\n";
            // Only floor 1 is written to the report, although every floor was calculated.
            Result = Result + "\n-1 ЭТАЖ- Материал:" + Menu.sTypeWall;
            Result = Result + "\n количество: " + Convert.ToString(aNWallMaterial[1]) + " Цена, шт:" + Price.wall[Menu.typeWallOnly];
            Result = Result + "\n Стоимость Материала: " + totalWallMaterial[1] + "руб";
            Result = Result + "\n объем стен: " + Convert.ToString(totalWallV[1]) + " Цена 1м3:" + Price.brickwork;
            Result = Result + "\n ---Монтаж стен:" + Convert.ToString(totalWallWork[1]) + "руб";
            Result = Result + "\n ---Монтаж плит: " + Convert.ToString(aTotalPlateWork[1]) + "руб";
            Result = Result + "\n Количество плит: " + Convert.ToString(aNPlate[1]);
            Result += "\n";
            Result = Result + "\n--Цементная стяжка пола: " + totalCementnayaStyazhka[1];
            Result = Result + "\n Площадь пола: " + Convert.ToString(sCementnayaStyazhka[1]) + " Цена 1м3:" + Price.cementnayaStyazhka;
            Result += "\n";
            Result = Result + "\n-КРЫША - Материал: " + Price.sRoof[Menu.typeMaterialRoof];
            Result = Result + "\n количество: " + Convert.ToString(Roof.roofArea) + " м2 Цена за м2:" + Price.roof[Menu.typeMaterialRoof] + "руб";
            Result = Result + "\n Цена кровельных работ: " + Price.krovelnyeRaboty + " руб/м2";
            Result = Result + "\n Стоимость Материала: " + totalRoofMaterial + "руб";
            Result = Result + "\n Стоимость Работ: " + totalRoofWork + "руб";
            Result = Result + "\n Общая Стоимость крыши: " + totalRoof + "руб";
            Result += "\n";
            Result = Result + "\n-Общая стоимость материалов: " + totalMaterial;
            Result = Result + "\n-Общая стоимость работ: " + totalWork;
            // Clearing fReadPrice lets the next request start the handshake again.
            Main.fCalc = false;
            Main.fReadPrice = false;
        }
    }

    /// <summary>
    /// Returns the total face area of all elements whose parent is the given wall. For a 1.5x1.2
    /// window and a 0.9x2.1 door that is 1.8 + 1.89 = 3.69; with no children it returns 0.
    /// </summary>
    private float DoorWindowS(int numberWall)
    {
        float result = 0f;
        for (int i = 0; i < Main.numElement; i++)
        {
            if (Main.aElementParent[i] == numberWall)
            {
                result += Main.aVecElementScale[i].x * Main.aVecElementScale[i].y;
            }
        }
        return result;
    }

    /// <summary>
    /// Heron's formula: sides 3, 4, 5 give p = 6 and sqrt(6*3*2*1) = 6. Collinear points give 0,
    /// and if float rounding makes the product slightly negative, Mathf.Sqrt returns NaN.
    /// </summary>
    public float AreaOfTriangle(Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float a = Vector3.Distance(p1, p2);
        float b = Vector3.Distance(p2, p3);
        float c = Vector3.Distance(p3, p1);
        float p = 0.5f * (a + b + c);
        return Mathf.Sqrt(p * (p - a) * (p - b) * (p - c));
    }

    /// <summary>
    /// Half the length of the summed cross products of consecutive vertices is the area of a planar
    /// polygon. The points are fixed, so the result is always that of this triangle: only the pair
    /// (0,1,0)×(1,0,0) = (0,0,-1) is non-zero, and halving gives 0.5.
    /// </summary>
    public float Area()
    {
        Vector3 p = Vector3.zero;
        Vector3[] aVecPoint = new Vector3[3]
        {
            new Vector3(1f, 0f, 0f),
            new Vector3(0f, 1f, 0f),
            new Vector3(0f, 0f, 0f)
        };
        int j = aVecPoint.Length - 1;
        // j trails i and starts at the last vertex, so the final edge closes the polygon back to
        // vertex 0.
        for (int i = 0; i < aVecPoint.Length; j = i++)
        {
            p += Vector3.Cross(aVecPoint[i], aVecPoint[j]);
        }
        p *= 0.5f;
        print(p);
        return p.magnitude;
    }
}
