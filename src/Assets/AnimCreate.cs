/*
 * Lays out a staggered wall of block prefabs along straight wall lines and leaves gaps for door
 * and window openings. Start fills in four wall segments that close a 6 by 8 rectangle and six
 * openings. The first Update starts the CreateBlock coroutine once. CreateBlock places a cube for
 * each opening and records its edges. It then works upward row by row and wall by wall, stepping
 * one block length at a time: it skips positions inside an opening and gives positions near an
 * opening's edge a shorter block length. Between blocks it waits on the public static flag fNext,
 * and other public static fields (n, numWall, y, shBlockLength, fSmall) expose its progress.
 */
using UnityEngine;
using System.Collections;
using SimpleFileBrowser;

public class AnimCreate : MonoBehaviour
{
    public GameObject gShBlock;
    private bool fCreate = true;
    /// <summary>
    /// Capacity of the per-wall arrays. Slot 0 is never filled and every wall loop starts at 1.
    /// </summary>
    private static int nLineMax = 20;
    /// <summary>
    /// Wall headings written by Angle. The radian value is defined so that (cos, sin) points along
    /// the wall in (x, z).
    /// </summary>
    public static float[] aAngleGrad = new float[nLineMax];
    public static float[] aAngleRad = new float[nLineMax];
    public static bool fBlink = false;
    /// <summary>
    /// Makes Update start the coroutine only on the first frame in which it runs.
    /// </summary>
    private bool fCreateBegin = true;
    private Vector3[] veclineBegin = new Vector3[nLineMax];
    private Vector3[] veclineEnd = new Vector3[nLineMax];
    private Vector3[] veclineDiff = new Vector3[nLineMax];
    public static bool fDelete = false;
    /// <summary>
    /// Placement handshake. CreateBlock clears it before each position and then idles one frame at
    /// a time while it is false. In this class only a skipped position sets it back to true.
    /// </summary>
    public static bool fNext = true;
    public static bool fSmall = false;
    private float degToRad;
    private float height1 = 1.3f;
    public static int n = 0;
    /// <summary>
    /// The static nDoorWindowMax is set before any instance field initializer runs, even though it
    /// is declared below, so every opening array has 7 entries.
    /// </summary>
    private int[] numWallForDoorWindow = new int[nDoorWindowMax];
    private static int nDoorWindowMax = 7;
    private GameObject[] gDoorWindow = new GameObject[nDoorWindowMax];
    private Vector3[] vecDoorWindow = new Vector3[nDoorWindowMax];
    /// <summary>
    /// Opening edges in wall coordinates: x and y are the left and right distances along the wall,
    /// z is the top height and w the bottom height.
    /// </summary>
    private Vector4[] vecElementBorder = new Vector4[nDoorWindowMax];
    private Vector3[] vecDoorWindowScale = new Vector3[nDoorWindowMax];

    private float delta;
    private float deltaAbs;

    public GameObject[] gBlock = new GameObject[3000];
    /// <summary>
    /// Block size: x is length along the wall, y is row height, z is depth.
    /// </summary>
    private Vector3 vecShBlock = new Vector3(0.4f, 0.2f, 0.2f);
    private float numRow;
    public static int numWall = 1;
    public static float shBlockLength;
    public static float y = 0.2f;
    private float yFloor1;





    // Use this for initialization
    void Start ()
    {
        // Each wall starts where the previous one ends, so the four walls close a 6 by 8 rectangle
        // at height yFloor1.
        veclineBegin[1] = new Vector3(0f, yFloor1, 0f); veclineEnd[1] = new Vector3(0f, yFloor1, 8f);
        veclineBegin[2] = new Vector3(0f, yFloor1, 8f); veclineEnd[2] = new Vector3(6f, yFloor1, 8f);
        veclineBegin[3] = new Vector3(6f, yFloor1, 8f); veclineEnd[3] = new Vector3(6f, yFloor1, 0f);
        veclineBegin[4] = new Vector3(6f, yFloor1, 0f); veclineEnd[4] = new Vector3(0f, yFloor1, 0f);


        // Each opening names its wall and gives its centre (x = distance along that wall, y =
        // height of the centre) and its size (width, height, depth).
        numWallForDoorWindow[1] = 1;
        vecDoorWindow[1] = new Vector3(1.8f, 0.6f, 0f);       // 1 глубина - длина - высота
        vecDoorWindowScale[1] = new Vector3(1.4f, 1.2f, 0.15f);
        numWallForDoorWindow[2] = 1;
        vecDoorWindow[2] = new Vector3(4f, 1.5f, 0f);         // 2 глубина - длина - высота
        vecDoorWindowScale[2] = new Vector3(1.4f, 1.2f, 0.15f);
        numWallForDoorWindow[3] = 1;
        vecDoorWindow[3] = new Vector3(6f, 1.5f, 0f);         // 3 глубина - длина - высота
        vecDoorWindowScale[3] = new Vector3(1.4f, 1.2f, 0.15f);
        numWallForDoorWindow[4] = 2;
        vecDoorWindow[4] = new Vector3(2f, 1.2f, 0f);         // 4  глубина--длина--высота
        vecDoorWindowScale[4] = new Vector3(1f, 2.2f, 0.15f);
        numWallForDoorWindow[5] = 3;
        vecDoorWindow[5] = new Vector3(4f, 1.5f, 0f);         // 5 глубина - длина - высота
        vecDoorWindowScale[5] = new Vector3(1.4f, 1.2f, 0.15f);
        numWallForDoorWindow[6] = 4;
        vecDoorWindow[6] = new Vector3(4f, 1.5f, 0f);         // 6 глубина - длина - высота
        vecDoorWindowScale[6] = new Vector3(1.4f, 1.2f, 0.15f);
    }

    // Update is called once per frame
    void Update()
    {
        if (fCreateBegin)
        {
            fCreateBegin = false;
            for (int i = 1; i < nLineMax; i++)
            {
                veclineDiff[i] = veclineEnd[i] - veclineBegin[i];
                aAngleGrad[i] = Vector3.Angle(Vector3.forward, new Vector3(veclineDiff[i].x, 0, veclineDiff[i].z));
            }
            numWall = 1;
            StartCoroutine(CreateBlock());
        }
    }
    private IEnumerator CreateBlock()
    {
        // Resets the counters so the run starts at row 0, wall 1 and height 0.2.
        int nInLine = 1;
        n = 0;
        numWall = 1;
        numRow = 0;
        y = 0.2f;

        yield return new WaitForEndOfFrame();

        float R;
        float avrg;

        // создание примитивов окон - дверей---привязка их к стене
        for (int i = 0; i < nDoorWindowMax; i++)
        {
            // Only entries with a positive width get a cube, so the unset entry 0 is skipped.
            if (vecDoorWindowScale[i].x > 0)
            {
                gDoorWindow[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
                Angle(i);
                // Centre of the cube: the wall start moved vecDoorWindow.x along the heading and
                // raised by vecDoorWindow.y. For opening 4 on wall 2 (start (0,0,8), heading 0)
                // with yFloor1 at 0, this is (2, 1.2, 8).
                gDoorWindow[i].transform.position = new Vector3(veclineBegin[numWallForDoorWindow[i]].x + vecDoorWindow[i].x * Mathf.Cos(aAngleRad[numWallForDoorWindow[i]]), veclineBegin[numWallForDoorWindow[i]].y + vecDoorWindow[i].y, veclineBegin[numWallForDoorWindow[i]].z + vecDoorWindow[i].x * Mathf.Sin(aAngleRad[numWallForDoorWindow[i]]));
                gDoorWindow[i].transform.eulerAngles = new Vector3(0, aAngleGrad[numWallForDoorWindow[i]], 0);
                gDoorWindow[i].transform.localScale = vecDoorWindowScale[i];
                gDoorWindow[i].layer = 1;      // не создавать блоки в месте дверей - окон
                gDoorWindow[i].name = "DoorWindow"+i;
                R = Vector3.Distance(veclineBegin[numWallForDoorWindow[i]], veclineEnd[numWallForDoorWindow[i]]);
                // Example: opening 1, centred 1.8 along the wall with width 1.4 and height 1.2
                // around 0.6, gets edges 1.1 and 2.5 and spans heights 0 to 1.2.
                vecElementBorder[i].x = 0f + vecDoorWindow[i].x - vecDoorWindowScale[i].x / 2;                 // x1
                vecElementBorder[i].y = 0f + vecDoorWindow[i].x + vecDoorWindowScale[i].x / 2;                 // x2
                vecElementBorder[i].z = vecDoorWindow[i].y + vecDoorWindowScale[i].y / 2;                     // y1
                vecElementBorder[i].w = vecDoorWindow[i].y - vecDoorWindowScale[i].y / 2;                     // y2
            }
        }


        // Rows start at 0.2 and rise by 0.2 while y is at most 1.3, which gives rows at about 0.2,
        // 0.4 and so on up to 1.2.
        while (y <= height1)
        {
            numRow++;
            for (int i = 1; i < nLineMax; i++)
            {
                nInLine = 0;
                numWall = i;
                Angle(i);
                // The wall start moved half a block depth (0.1) along the wall. Every block on
                // this wall is measured from here.
                Vector3 Begin = new Vector3(veclineBegin[i].x + vecShBlock.z / 2 * Mathf.Cos(aAngleRad[i]), veclineBegin[i].y, veclineBegin[i].z + vecShBlock.z / 2 * Mathf.Sin(aAngleRad[i]));
                R = Vector3.Distance(veclineBegin[i], veclineEnd[i]);
                // Walls shorter than one block get no blocks. This includes the all-zero slots 5
                // to 19.
                if (R < vecShBlock.x) R = -1f;

                while (R > 0)
                {
                    if (fNext)
                    {
                        fNext = false;

                        fCreate = true;
                        fSmall = false;
                        delta = 0;
                        // Rows with odd numRow (the first row is 1) shift every block by half a
                        // length, 0.2, which staggers the rows.
                        if (numRow % 2 > 0) { delta = 0.5f; }
                        else {delta = 0f;}
                        deltaAbs = delta * vecShBlock.x;
                        avrg = 0;
                        float xSmall = 0;
                        // Distance already walked along the wall plus half the depth. On an 8 m
                        // wall the positions are 0.1, then 0.5, 0.9 and so on.
                        float Rpos = Vector3.Distance(veclineBegin[i], veclineEnd[i]) - R + vecShBlock.z / 2; // от начала стены, как проемы и блоки (Begin)
                        for (int j = 1; j < nDoorWindowMax; j++)
                        {
                            if (numWallForDoorWindow[j] == i)
                            {
                                // если будет блок в дверях/окнах - отмена создания
                                if (Rpos > vecElementBorder[j].x && Rpos < vecElementBorder[j].y && (y > vecElementBorder[j].w && y < vecElementBorder[j].z))
                                {
                                    print("R:" + R + " left:" + vecElementBorder[j].x + " right:" + vecElementBorder[j].y + "-----------------------------------------____----");
                                    fCreate = false;
                                }
                                float vecAbsDoorWindowMelen = vecElementBorder[j].x - vecShBlock.x / 2;
                                float vecAbsDoorWindowBolsh = vecElementBorder[j].y + vecShBlock.x / 2;
                                print("1: " + vecAbsDoorWindowMelen + "2: " + vecAbsDoorWindowBolsh);
                                // If the shifted position falls inside the opening widened by half
                                // a block on each side, at a height the opening covers, it is
                                // treated as a short block. Near the left or right edge, creation
                                // is switched back on with a trimmed length.
                                if (Rpos + deltaAbs > (vecElementBorder[j].x - vecShBlock.x / 2) && (Rpos + deltaAbs < vecElementBorder[j].y + vecShBlock.x / 2) && (y > vecElementBorder[j].w && y < vecElementBorder[j].z))
                                {
                                    float BegBlEndWall = vecElementBorder[j].x - vecShBlock.x / 2;  // начало блока -конец стены
                                    float EndBlEndWall = vecElementBorder[j].y + vecShBlock.x / 2;  // конец  блока -конец стены
                                    print(" AllR:" + R + " -X" + BegBlEndWall + "+Y" + EndBlEndWall + " a shBlockLength:" + shBlockLength);
                                    float rightEdgeMin = vecElementBorder[j].y - vecShBlock.x / 2;         //откуда начиняется нижний блок
                                    float rightEdgeMax = vecElementBorder[j].y + vecShBlock.x/2;
                                    // Worked case, row 1 of wall 1 with opening 1: Rpos 0.9 plus
                                    // the 0.2 shift gives 1.1, which is inside (0.9, 1.3). Then
                                    // xSmall is 0.9, avrg is 1.0 and shBlockLength is (1.1 −
                                    // 1.0)·2 = 0.2.
                                    if (Rpos + deltaAbs > vecElementBorder[j].x - vecShBlock.x / 2 && Rpos + deltaAbs < vecElementBorder[j].x + vecShBlock.x / 2)
                                    {
                                        xSmall = vecElementBorder[j].x - vecShBlock.x / 2;
                                        avrg = (xSmall + (Rpos + deltaAbs)) / 2;
                                        shBlockLength = (vecElementBorder[j].x - avrg) * 2;
                                        shBlockLength = Mathf.Round(shBlockLength * 100f) / 100f;
                                        fCreate = true;
                                    }
                                    // Mirror of the left-edge case. The length is twice the
                                    // distance from the right edge to the midpoint.
                                    if (Rpos + deltaAbs > vecElementBorder[j].y - vecShBlock.x / 2 && Rpos + deltaAbs < vecElementBorder[j].y + vecShBlock.x / 2)
                                    {
                                        xSmall = vecElementBorder[j].y + vecShBlock.x / 2;
                                        avrg = (xSmall + (Rpos + deltaAbs)) / 2;
                                        shBlockLength = (avrg - vecElementBorder[j].y)*2;
                                        shBlockLength = Mathf.Round(shBlockLength * 100f) / 100f;
                                        fCreate = true;
                                        print(R + " YR+d:" + delta + " avrg:" + avrg + " shBlockLength:" + shBlockLength + "--Y " + rightEdgeMin + " ++Y " + rightEdgeMax);
                                    }
                                    fSmall = true;
                                }
                            }
                        }
                        if (fCreate)
                        {
                            // Extra offset in block lengths. It is zero when no edge case ran,
                            // because avrg and xSmall both stay 0.
                            float xSmall1 = avrg - xSmall;
                            if (xSmall1 != 0) print("xSmall:" + xSmall1);
                            // Привязка блоков к дверям
                            FindBorder(1000, Begin.x + (delta + nInLine + xSmall1) * vecShBlock.x * Mathf.Cos(aAngleRad[i]), Begin.z + (delta + nInLine + xSmall1) * vecShBlock.x * Mathf.Sin(aAngleRad[i]), aAngleRad[i]);
                            // The block sits at Begin plus (delta + nInLine + xSmall1) block
                            // lengths along the heading, 1 above the row height y. FindBorder
                            // probes from the same point at height y.
                            if (R >= vecShBlock.x/2)
                            {
                            Instantiate(gShBlock, new Vector3(Begin.x + (delta  + nInLine + xSmall1) * vecShBlock.x  * Mathf.Cos(aAngleRad[i]), y + 1f, Begin.z + (delta  + nInLine + xSmall1) * vecShBlock.x * Mathf.Sin(aAngleRad[i])), transform.rotation);
                            }
                            else
                            {
                            Instantiate(gShBlock, new Vector3(Begin.x + (delta + nInLine + xSmall1) * vecShBlock.x * Mathf.Cos(aAngleRad[i]), y + 1f, Begin.z + (delta + nInLine + xSmall1) * vecShBlock.x * Mathf.Sin(aAngleRad[i])), transform.rotation);
                            }
                            // Short pause after each placed block. The next pass then waits until
                            // fNext is true again.
                            yield return new WaitForSeconds(0.01f);
                        }
                        else { fNext = true; }


                        // Every position, placed or skipped, uses up one block length. Rounding to
                        // tenths keeps repeated subtraction from leaving a tiny remainder, so an 8
                        // m wall reaches exactly 0 after 20 positions.
                        R -= vecShBlock.x;
                        R = Mathf.Round(R * 10) / 10;
                        // n counts positions across all walls and rows, and nInLine counts them on
                        // the current wall only.
                        n++;
                        nInLine++;
                    }
                    else
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
            }
            // A new row starts only after every wall has finished the current one.
            y += vecShBlock.y;
         }
     print("------While--------");
     // The coroutine ends after this pause.
     yield return new WaitForSeconds(3);

 }

    /// <summary>
    /// Heading of wall i: the angle from forward minus 90, plus 180 when the direction's x is not
    /// positive, rounded to 0.1°. Traced: wall 1 (+z) gives 0 − 90 + 180 = 90, wall 2 (+x) gives 0,
    /// wall 3 (−z) gives 270 and wall 4 (−x) gives 180. So (cos, sin) of each heading matches the
    /// wall's (x, z) direction.
    /// </summary>
    private void Angle(int i)
    {
        veclineDiff[i] = veclineEnd[i] - veclineBegin[i];
        aAngleGrad[i] = Vector3.Angle(Vector3.forward, new Vector3(veclineDiff[i].x, 0, veclineDiff[i].z));   // аггл для стен
        Vector3 vecDirect = veclineEnd[i] - veclineBegin[i];
        vecDirect = vecDirect.normalized;
        //  Рассчитать угол для стен
        aAngleGrad[i] = Vector3.Angle(Vector3.forward, new Vector3(vecDirect.x, 0, vecDirect.z))-90;
        if (vecDirect.x <= 0) aAngleGrad[i] += 180f;
        aAngleGrad[i] = Mathf.Round(aAngleGrad[i] * 10) / 10;
        aAngleRad[i] = aAngleGrad[i] * Mathf.Deg2Rad;
    }
    /// <summary>
    /// Casts a ray 1 unit long from (x0, y, z0) along heading ang. On a hit it prints the name of
    /// the object hit and copies Main.aVecBlockRotate[Main.numBlockCurr] into Main.vecBlockRotate.
    /// When Main.operation is "add", it also stores that name in Main.parentPrev.
    /// </summary>
    private void FindBorder(int i, float x0, float z0, float ang)
    {
        RaycastHit hit;
        hit = new RaycastHit();
        if (Physics.Raycast(new Ray(new Vector3(x0, y, z0), new Vector3(Mathf.Cos(ang), 0, Mathf.Sin(ang))), out hit, 1f))
        {
            string nameBlock = hit.transform.name;
            print("nameBlock" + nameBlock);
            Main.vecBlockRotate = Main.aVecBlockRotate[Main.numBlockCurr];
            if (Main.operation == "add")
            {
                Main.parentPrev = nameBlock;
            }
            Vector3 veclastMouseClick = hit.normal;
            veclastMouseClick = new Vector3(Mathf.Abs(veclastMouseClick.x), Mathf.Abs(veclastMouseClick.y), Mathf.Abs(veclastMouseClick.z));
        }
    }
}
