using System;
using UnityEngine;

public class Calculate : MonoBehaviour
{
    private float doskaHeigh = 100f;

    private float doskaWidth = 50f;

    public static int armDGor = 10;

    public static int armDGorBond = 4;

    public static int armDVert = 8;

    public static int armNumRow = 2;

    public static int armNumInRow = 2;

    public static float armStep = 0.5f;

    public static int[] aNPlate = new int[100];

    public static int[] aNWallMaterial = new int[11];

    public static int[] aNWallMaterialBrick = new int[11];

    public static int[] aNWallMaterialShlakoblock = new int[11];

    public static int[] aNWallMaterialPenobeton = new int[11];

    public static float[,,,] aNWallMaterialGazoblock = new float[11, 8, 4, 4];

    public static float[,,] aNWallMaterialGazoblockAll = new float[8, 4, 4];

    public static int[] aNWallInnerMaterial = new int[11];

    public static int[] aNWallOuterMaterial = new int[11];

    public static int[] aNWallInsulatorMaterial = new int[11];

    public static float[] aS2Wall = new float[100];

    public static float[] aS2Fund = new float[100];

    public static float[] aSDoorWindow = new float[11];

    public static float[] aSFund = new float[100];

    public static float[] aSWall = new float[100];

    public static float[] aTotalPlateMaterial = new float[11];

    public static float[] aTotalPlateWork = new float[11];

    public static float[] aVDoorWindow = new float[11];

    public static float[] aVFund = new float[100];

    public static float[] aVWall = new float[100];

    private Vector3 vecBrick = new Vector3(0.25f, 0.12f, 0.065f);

    private Vector3 vecShlakoblock = new Vector3(0.4f, 0.2f, 0.2f);

    private Vector3 vecBrus = new Vector3(6f, 0.2f, 0.2f);

    public static float karkasBrusBase = 0.0225f;

    public static float karkasLagiStep = 0.7f;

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

    public static float[] totalArmatura = new float[40];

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

    public static string Result;

    private void Start()
    {
    }

    private void Update()
    {
        if (Main.fCalc && !Main.fReadPrice && !Main.fPriceReadComplete)
        {
            Main.fReadPrice = true;
        }
        if (Main.fCalc && Main.fPriceReadComplete)
        {
            Main.fCalc = false;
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
            for (int l = 0; l < 40; l++)
            {
                totalArmatura[l] = 0f;
            }
            for (int i = 0; i <= 10; i++)
            {
                aNPlate[i] = 0;
                aNWallMaterial[i] = 0;
                aNWallInnerMaterial[i] = 0;
                for (int i2 = 0; i2 < 8; i2++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        for (int k2 = 0; k2 < 4; k2++)
                        {
                            aNWallMaterialGazoblock[i, i2, j, k2] = 0f;
                            aNWallMaterialGazoblockAll[i2, j, k2] = 0f;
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
            for (int m = 0; m < Main.num; m++)
            {
                vFund += aVFund[m];
                if (Main.aBlockFloor[m] == 0)
                {
                    totalArmatura[armDGor] += (Main.aVecBlock[m].z + Main.aVecBlock[m].x - 0f) * armNumRow * armNumInRow;
                    totalArmatura[armDVert] += Math.Abs((Mathf.Round(Main.aVecBlock[m].z / armStep + 1f) * armNumInRow) * (Main.aVecBlock[m].y - 0f));
                    totalArmatura[armDGorBond] += Mathf.Round(Main.aVecBlock[m].z / armStep + 1f) * armNumRow * (Main.aVecBlock[m].x - 0f);
                    totalArmHaywire += Mathf.Round(Main.aVecBlock[m].z / armStep + 1f) * armNumInRow * armNumRow * 0.4f;
                }
            }
            if (Menu.typeFundament == 1)
            {
                vFundPillar += Main.numFundPillarMax * 3.1415927f * Main.blockFundDiam / 2f * Main.blockFundDiam / 2f * (Main.blockFundPillarHeight - Main.height[0]);
            }
            if (!Menu.fBetonManual)
            {
                totalFundWorkWall = vFund * Price.betonAutoWork;
                totalFundWorkPillar = vFundPillar * Price.betonAutoWork;
                totalFundBeton = (vFund + vFundPillar) * Price.betonAutoChoice;
            }
            else
            {
                if (Price.betonIsCement400[Main.numMaterialBetonCurr])
                {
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
                totalFundWorkWall = vFund * Price.betonManualWork;
                totalFundWorkPillar = vFundPillar * Price.betonManualWork;
                totalFundBeton = totalFundPesokCost + totalFundSchebenCost + totalFundCementCost;
            }
            if (Menu.typeFundamentKotlovan == 0)
            {
                totalFundWorkKotlovan = (vFund + vFundPillar) * Price.kotlovanVykopatVruchnuu;
            }
            if (Menu.typeFundamentKotlovan == 1)
            {
                totalFundWorkKotlovan = (vFund + vFundPillar) * Price.kotlovanVykopatMashinoy;
            }
            if (Menu.typeFundamentGidroizolyatsiyaIs)
            {
                for (int n = 0; n < Main.num; n++)
                {
                    sFund += aS2Fund[n];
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
            for (int n2 = 1; n2 < Main.numPlate; n2++)
            {
                if (Main.aPlateFloor[n2] == 0)
                {
                    aNPlate[0]++;
                }
            }
            aTotalPlateWork[0] = Price.montazhPlitKran + (float)aNPlate[0] * Price.montazhPlit;
            totalFundWork = totalFundWorkWall + totalFundWorkPillar;
            totalFund = totalFundBeton + totalFundWorkPillar + totalFundWorkWall + totalFundWorkKotlovan + totalFundGidroizolyatsiya;
            for (int n3 = 1; n3 <= Main.numFloorMax; n3++)
            {
                for (int n4 = 1; n4 <= Main.num; n4++)
                {
                    if (Main.aBlockFloor[n4] == n3)
                    {
                        totalWallV[n3] += aVWall[n4];
                        totalWallS[n3] += aSWall[n4];
                        if (Main.aBlockType[n4] < 20)
                        {
                            float num2 = Main.wallBrickWidth[Main.wallBrickWidthNum] * (Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y - DoorWindowS(n4));
                            aNWallMaterialBrick[n3] += Convert.ToInt16(num2 / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));
                            totalBrickMaterial[n3] = (float)aNWallMaterialBrick[n3] * Price.wall[Menu.typeWallBrickBegin];
                            totalBrickWork[n3] += num2 * Price.aPriceWork[Menu.typeWallBrickBegin];
                            totalBrickV[n3] += num2;
                            totalBrick[n3] = totalBrickMaterial[n3] + totalBrickWork[n3];
                        }
                        if (Main.aBlockType[n4] == Menu.typeWallShlakoblock)
                        {
                            float num3 = Main.aVecBlockScale[n4].z * (Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y - DoorWindowS(n4));
                            totalShlakoblocN[n3] += Convert.ToInt16(num3 / ((vecShlakoblock.z + Main.wallBrickWidthRashivka) * (vecShlakoblock.y + Main.wallBrickWidthRashivka)));
                            totalShlakoblockMaterial[n3] = totalShlakoblocN[n3] * Price.wall[Menu.typeWallShlakoblock];
                            totalShlakoblockWork[n3] += num3 * Price.aPriceWork[Menu.typeWallShlakoblock];
                            totalShlakoblockV[n3] += num3;
                            totalShlakoblock[n3] = totalShlakoblockMaterial[n3] + totalShlakoblockWork[n3];
                        }
                        if (Main.aBlockType[n4] == 35)
                        {
                            float num4 = Main.aVecBlockScale[n4].z * (Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y - DoorWindowS(n4));
                            aNWallMaterialPenobeton[n3] += Convert.ToInt16(num4 / (Main.wallPenobetonBlock[0] * Main.wallPenobetonBlock[1] * Main.wallPenobetonBlock[2]));
                            if (Price.wall[36] != 0f)
                            {
                                totalPenobetonMaterial[n3] = (float)aNWallMaterialPenobeton[n3] * Price.wall[36];
                            }
                            else
                            {
                                totalPenobetonMaterial[n3] += num4 * Price.wall[Menu.typeWallPenobetonBegin];
                            }
                            totalPenobetonWork[n3] += num4 * Price.penobetonWork;
                            totalPenobetonV[n3] += num4;
                            totalPenobeton[n3] = totalPenobetonMaterial[n3] + totalPenobetonWork[n3];
                            print("aNWallMaterialPenobeton: " + aNWallMaterialPenobeton[n3]);
                        }
                        if (Main.aBlockType[n4] == Menu.typeWallGazoblock)
                        {
                            print("numBlock:" + n4);
                            float num5 = Main.aVecBlockScale[n4].z * (Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y - DoorWindowS(n4));
                            for (int num6 = 0; num6 < Main.wallGazoblockWidth.Length; num6++)
                            {
                                for (int num7 = 0; num7 < Main.GazoblockLenght.Length; num7++)
                                {
                                    for (int num8 = 0; num8 < Main.GazoblockHeight.Length; num8++)
                                    {
                                        if (Main.aBlockTypeGazoblockLenght[n4] == Main.GazoblockLenght[num7] && Main.aBlockTypeGazoblockWidth[n4] == Main.wallGazoblockWidth[num6] && Main.aBlockTypeGazoblockHeight[n4] == Main.GazoblockHeight[num8])
                                        {
                                            aNWallMaterialGazoblock[n3, num6, num7, num8] += num5;
                                            aNWallMaterialGazoblockAll[num6, num7, num8] += num5;
                                            totalGazoblock[n3] += num5 * (Price.wall[Menu.typeWallGazoblock] + Price.aPriceWork[Menu.typeWallGazoblock]);
                                            totalGazoblockMaterial[n3] += num5 * Price.wall[Menu.typeWallGazoblock];
                                            totalGazoblockWork[n3] += num5 * Price.aPriceWork[Menu.typeWallGazoblock];
                                            totalGazoblockV[n3] += num5;
                                            print("Price.wall[numBlock]:" + Price.wall[Menu.typeWallGazoblock] + " Price.aPriceWork[numBlock]:" + Price.aPriceWork[Menu.typeWallGazoblock]);
                                            print("numBlock:" + n4 + " len:" + num7 + " w=" + num6 + " h:" + num8 + "V" + num5 + " totalGazoblock[f]:" + totalGazoblock[n3]);
                                        }
                                    }
                                }
                            }
                            print("totalGazoblockMaterial: " + totalGazoblockMaterial[n3]);
                        }
                        if (Main.aBlockType[n4] == 60)
                        {
                            totalKarkasInsulation[n3] += Main.aVecBlockScale[n4].y * Main.aVecBlockScale[n4].x;
                            totalKarkasPlankWall[n3] += Main.aVecBlockScale[n4].x * (1f / karkasPlankWallStep) * Main.aVecBlockScale[n4].y;
                            totalKarkasWork[n3] += 0f;
                        }
                        if (Main.aBlockType[n4] == 50)
                        {
                            float num10 = Main.wallBrickWidthBrick[Main.wallBrickInnerWidthNum] * (Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y - DoorWindowS(n4));
                            aNWallInnerMaterial[n3] += Convert.ToInt16(num10 / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));
                            float num11 = Main.wallBrickWidthBrick[Main.wallBrickOuterWidthNum] * (Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y - DoorWindowS(n4));
                            aNWallOuterMaterial[n3] += Convert.ToInt16(num11 / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));
                            aNWallInsulatorMaterial[n3] += Convert.ToInt16(Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y - DoorWindowS(n4));
                            totalWallInnerV[n3] += Main.wallBrickWidth[Main.wallBrickInnerWidthNum] * (Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y);
                            totalWallOuterV[n3] += Main.wallBrickWidth[Main.wallBrickOuterWidthNum] * (Main.aVecBlockScale[n4].x * Main.aVecBlockScale[n4].y);
                            print("wallBrickWi: " + Main.wallBrickWidthBrick[Main.wallBrickWidthNum] + " aVecBlock: " + Main.aVecBlockScale[n4] + " vecBrick: " + vecBrick);
                            print("nWMI1: " + aNWallInnerMaterial[n3] + " tWIMat: " + totalWallInnerV[n3] + " aNWallOut: " + aNWallOuterMaterial[n3] + " aNWallInsul: " + aNWallInsulatorMaterial[n3]);
                        }
                    }
                }
                print("FLOOR:" + n3 + " totalW allS: " + totalWallS[n3] + " aSDoor Window " + aSDoorWindow[n3]);
                totalWallV[n3] -= aVDoorWindow[n3];
                totalWallS[n3] -= aSDoorWindow[n3];
                if (aNWallInnerMaterial[n3] != 0)
                {
                    totalWallInnerMaterial[n3] = (float)aNWallInnerMaterial[n3] * Price.wall[Menu.typeWallInnerOnly];
                    totalWallInnerWork[n3] = (float)aNWallInnerMaterial[n3] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
                    totalWallOuterMaterial[n3] = (float)aNWallOuterMaterial[n3] * Price.wall[Menu.typeWallOuterOnly];
                    totalWallOuterWork[n3] = (float)aNWallOuterMaterial[n3] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
                }
                if (aNWallInsulatorMaterial[n3] != 0)
                {
                    totalWallInsulatorMaterial[n3] = (float)aNWallInsulatorMaterial[n3] * Price.insulate[Menu.typeWallInsulate];
                    totalWallInsulatorWork[n3] = (float)aNWallInsulatorMaterial[n3] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
                }
                totalGazoblockAll += totalGazoblock[n3];
                totalGazoblockMaterialAll += totalGazoblockMaterial[n3];
                totalGazoblockWorkAll += totalGazoblockWork[n3];
                totalGazoblockVAll += totalGazoblockV[n3];
                totalPenobetonAll += totalPenobeton[n3];
                totalPenobetonMaterialAll += totalPenobetonMaterial[n3];
                totalPenobetonWorkAll += totalPenobetonWork[n3];
                totalPenobetonVAll += totalPenobetonV[n3];
                totalKarkasPlankWall[n3] = totalKarkasPlankWall[n3] * doskaHeigh / 1000f * doskaWidth / 1000f;
                totalKarkasPlankWallCost[n3] = totalKarkasPlankWall[n3] * Price.doska100x50;
                totalKarkasPlank += Mathf.Round(totalKarkasPlankWall[n3] * 100f) / 100f;
                totalKarkasPlankCost += Mathf.Round(totalKarkasPlankWallCost[n3]);
                if (Menu.typeWallOnly >= 20 && Menu.typeWallOnly < 30)
                {
                    aNWallMaterial[n3] = Convert.ToInt16(Main.wallShlakoblockWidthShlakoblock[Main.wallShlakoblockWidthNum]) * Convert.ToInt16(totalWallS[n3] / (vecShlakoblock.x * vecShlakoblock.y));
                    totalWallMaterial[n3] = (float)aNWallMaterial[n3] * Price.wall[Menu.typeWallOnly];
                    totalWallWork[n3] = (float)aNWallMaterial[n3] * (vecShlakoblock.x * vecShlakoblock.y * vecShlakoblock.z) * Price.brickwork;
                }
                if (Menu.typeWallOnly >= 30 && Menu.typeWallOnly < 35)
                {
                    aNWallMaterial[n3] = Convert.ToInt16(totalWallS[n3] / (vecBrus.x * vecBrus.y));
                    totalWallMaterial[n3] = (float)aNWallMaterial[n3] * Price.wall[Menu.typeWallOnly];
                    totalWallWork[n3] = (float)aNWallMaterial[n3] * (vecBrus.x * vecBrus.y * vecBrus.z) * Price.brickwork;
                }
                if (Menu.typeWall == 60)
                {
                    totalKarkasInsulationAll += totalKarkasInsulation[n3];
                    totalKarkasWorkAll += totalKarkasWork[n3];
                }
                for (int n5 = 1; n5 < Main.numPlate; n5++)
                {
                    if (Main.aPlateFloor[n5] == n3)
                    {
                        aNPlate[n3]++;
                    }
                }
                aTotalPlateWork[n3] = Price.montazhPlitKran + (float)aNPlate[n3] * Price.montazhPlit;
                for (int n6 = 1; n6 < Main.numPlate; n6++)
                {
                    if (Main.aPlateFloor[n6] == n3 - 1)
                    {
                        sCementnayaStyazhka[n3] += Main.aVecPlateScale[n6].x * Main.aVecPlateScale[n6].z;
                    }
                    if (Main.aPlateFloor[n6] == n3)
                    {
                        sCementnayaStyazhka[n3] += Main.aVecPlateScale[n6].x * Main.aVecPlateScale[n6].z;
                    }
                }
                totalCementnayaStyazhka[n3] = sCementnayaStyazhka[n3] * Price.cementnayaStyazhka;
            }
            totalRoofMaterial = Roof.roofArea * Price.roof[Menu.typeMaterialRoof];
            totalRoofWork = Roof.roofArea * Price.krovelnyeRaboty;
            totalRoof = totalRoofMaterial + totalRoofWork;
            for (int n7 = 1; n7 <= Main.numFloorMax; n7++)
            {
                totalMaterial = totalMaterial + totalBrickMaterial[n7] + totalGazoblockMaterial[n7] + totalPenobetonMaterial[n7] + totalWallMaterial[n7] + totalWallInnerMaterial[n7] + totalWallInsulatorMaterial[n7] + totalWallOuterMaterial[n7] + aTotalPlateMaterial[n7];
                totalWork = totalWork + totalWallWork[n7] + totalBrickWork[n7] + totalGazoblockWork[n7] + totalPenobetonWork[n7] + aTotalPlateWork[n7] + totalCementnayaStyazhka[n7] + totalWallInnerWork[n7] + totalWallOuterWork[n7] + totalWallInsulatorWork[n7];
            }
            totalMaterial += totalFundBeton + totalFundGidroizolyatsiya + totalRoofMaterial;
            totalWork += totalFundWork + totalFundWorkKotlovan + totalRoofWork;
            Result = "-ФУНДАМЕНТ- Цена работы заливки 1м3:" + Price.betonAutoWork;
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
            Main.fCalc = false;
            Main.fReadPrice = false;
        }
    }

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

    public float AreaOfTriangle(Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float a = Vector3.Distance(p1, p2);
        float b = Vector3.Distance(p2, p3);
        float c = Vector3.Distance(p3, p1);
        float p4 = 0.5f * (a + b + c);
        return Mathf.Sqrt(p4 * (p4 - a) * (p4 - b) * (p4 - c));
    }

    public float Area()
    {
        Vector3 p = Vector3.zero;
        Vector3[] p2 = new Vector3[3]
        {
            new Vector3(1f, 0f, 0f),
            new Vector3(0f, 1f, 0f),
            new Vector3(0f, 0f, 0f)
        };
        int num = p2.Length - 1;
        for (int i = 0; i < p2.Length; num = i++)
        {
            p += Vector3.Cross(p2[i], p2[num]);
        }
        p *= 0.5f;
        print(p);
        return p.magnitude;
    }
}
