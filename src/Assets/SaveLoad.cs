/*
 * Serializes the scene's blocks, wall elements, plates and roof points, held in static arrays on
 * Main and Roof. They go either into the ServerData.hbData string or into a text file at CLHFile,
 * and the text file can be read back into the same arrays. Each record starts with a tag (fB,
 * fElement, fPl, fRKon, fRKrj) followed by a fixed number of values, and the loader relies on that
 * exact count and order to stay in step. The web string uses '+' after tags and ',' between
 * coordinates, while the file uses spaces and ';', and only the file keeps roof neighbour indices.
 * Each method finishes by raising Main.fSaveData or Main.fLoadData.
 */
using UnityEngine;
using System.IO;
using System;

public class SaveLoad : MonoBehaviour
{
    /// <summary>
    /// Path of the local save file; SaveFileLocal and LoadFileLocal both open it directly, so it
    /// must be set before either is called.
    /// </summary>
    public static string CLHFile;
	// Start is called before the first frame update
	private void Start()
    {

    }
    /// <summary>
    /// Rebuilds ServerData.hbData as one string of semicolon-terminated tokens, each a tag, '+' and
    /// a value, with vector components joined by commas; a block on floor 2 at (1,0,3) starts as
    /// fB+2;P+1,0,3; followed by R, S and M tokens.
    /// </summary>
    public static void SaveWWWData()
    {
        int floor = 0;
        // Cleared first because every step below appends; without it a second call would duplicate
        // all records.
        ServerData.hbData = "";
        //Блоки
        for (int n = 0; n < Main.num; n++)
        {
            // Only slots flagged in aBlockIs are written; block slots are scanned from index 0 up
            // to Main.num minus one.
            if (Main.aBlockIs[n])
            {
                ServerData.hbData = ServerData.hbData + "fB" + "+"+ Convert.ToString(Main.aBlockFloor[n]) + ";";
                ServerData.hbData += "P" + "+" + Main.aVecBlock[n].x + "," + Main.aVecBlock[n].y + "," + Main.aVecBlock[n].z + ";";
                ServerData.hbData += "R" + "+" + Main.aVecBlockRotate[n].x + "," + Main.aVecBlockRotate[n].y + "," + Main.aVecBlockRotate[n].z + ";";
                ServerData.hbData += "S" + "+" + Main.aVecBlockScale[n].x + "," + Main.aVecBlockScale[n].y + "," + Main.aVecBlockScale[n].z + ";";
                ServerData.hbData += "M" + "+" + Main.aBlockType[n] + ";";
            }
        }
        floor = 1;
        // Element slots start at 1, and a zero scale marks a slot that is skipped. Here the token
        // order is P, S, R, unlike the file's P, R, S.
        for (int n = 1; n <Main.numElement; n++)
        {
            if (Main.aVecElementScale[n] != Vector3.zero)
            {
                ServerData.hbData = ServerData.hbData + "fElement" + "+" + Main.aElementFloor[n] + ";";
                ServerData.hbData = ServerData.hbData + "tp" + "+" + Main.aElementType[n] + ";";
                ServerData.hbData += "P" + "+" + Main.aVecElement[n].x + "," + Main.aVecElement[n].y + "," + Main.aVecElement[n].z + ";";
                ServerData.hbData += "S" + "+" + Main.aVecElementScale[n].x + "," + Main.aVecElementScale[n].y + "," + Main.aVecElementScale[n].z + ";";
                ServerData.hbData += "R" + "+" + Main.aVecElementRotate[n].x + "," + Main.aVecElementRotate[n].y + "," + Main.aVecElementRotate[n].z + ";";
                ServerData.hbData += "W" + "+" + Main.aElementWall[n] + ";";
                floor++;
            }
        }
        print(" numElement " + ServerData.hbData);
        // Every plate slot from 1 to numPlate minus one is written, with no emptiness check.
        for (int n = 1; n < Main.numPlate; n++)
        {
            ServerData.hbData = ServerData.hbData + "fPl" + "+" + Main.aPlateFloor[n] + ";";
            ServerData.hbData += "P" + "+" + Main.aVecPlate[n].x + "," + Main.aVecPlate[n].y + "," + Main.aVecPlate[n].z + ";";
            ServerData.hbData += "S" + "+" + Main.aVecPlateScale[n].x + "," + Main.aVecPlateScale[n].y + "," + Main.aVecPlateScale[n].z + ";";
            ServerData.hbData += "R" + "+" + Main.aVecPlateRotate[n].x + "," + Main.aVecPlateRotate[n].y + "," + Main.aVecPlateRotate[n].z + ";";
        }
        // Roof index runs 1 through numRoofMax inclusive; each roof contributes its ridge points,
        // then its edge points, each point as a bare tag token followed by a lowercase p token.
        for (int n = 1; n <= Roof.numRoofMax; n++)
        {
            for (int n1 = 0; n1 < Roof.numKonekPoint[n]; n1++)
            {
                ServerData.hbData += "fRKon"+";";
                ServerData.hbData += "p"+ "+" + Roof.vecKonek[ n,n1].x + "," + Roof.vecKonek[n, n1].y + "," + Roof.vecKonek[n, n1].z + ";";
            }
            for (int n2 = 0; n2 < Roof.numKrajPoint[n]; n2++)
            {
                ServerData.hbData += "fRKrj" + ";";
                    ServerData.hbData += "p" + "+" + Roof.vecKraj[n, n2].x + "," + Roof.vecKraj[n, n2].y + "," + Roof.vecKraj[n, n2].z + ";";
                print("numKrajPoint " + Roof.vecKraj[n, n2]);
            }
        }
            // The roof material is a single trailing token written once after all roofs.
            ServerData.hbData += "RoofM" + "+" + Menu.typeMaterialRoof + ";";
        print("SD " + ServerData.hbData);
        Main.fSaveData = true;
    }
    /// <summary>
    /// Writes the same data as one value per line, with the tag and value separated by a space and
    /// vector components by ';', e.g. P 1.5;0;3. The per-record line order is exactly what
    /// LoadFileLocal reads back, so any change here must be mirrored there.
    /// </summary>
    public static void SaveFileLocal()
    {
        Menu.fSaveFile = false;
        // StreamWriter replaces any existing file at CLHFile.
        StreamWriter sw = new StreamWriter(CLHFile);
        Debug.Log("SaveFileLocal");
        for (int n = 0; n < Main.num;n++) 
        {
            if (Main.aBlockIs[n])
            {
                sw.WriteLine("fB " + Main.aBlockFloor[n]);
                sw.WriteLine("P " + Main.aVecBlock[n].x + ";" + Main.aVecBlock[n].y + ";" + Main.aVecBlock[n].z);
                sw.WriteLine("R " + Main.aVecBlockRotate[n].x + ";" + Main.aVecBlockRotate[n].y + ";" + Main.aVecBlockRotate[n].z);
                sw.WriteLine("S " + Main.aVecBlockScale[n].x + ";" + Main.aVecBlockScale[n].y + ";" + Main.aVecBlockScale[n].z);
                sw.WriteLine("M " + Main.aBlockType[n]);
            }
        }
        // Element lines go in the order tp, P, R, S, W, matching the order LoadFileLocal reads
        // them.
        for (int n = 1; n < Main.numElement; n++)
        {
            if (Main.aVecElementScale[n] != Vector3.zero)
            {
                sw.WriteLine("fElement " + Main.aElementFloor[n]);
                sw.WriteLine("tp " + Main.aElementType[n]);
                sw.WriteLine("P " + Main.aVecElement[n].x + ";" + Main.aVecElement[n].y + ";" + Main.aVecElement[n].z);
                sw.WriteLine("R " + Main.aVecElementRotate[n].x + ";" + Main.aVecElementRotate[n].y + ";" + Main.aVecElementRotate[n].z);
                sw.WriteLine("S " + Main.aVecElementScale[n].x + ";" + Main.aVecElementScale[n].y + ";" + Main.aVecElementScale[n].z);
                sw.WriteLine("W " + Main.aElementWall[n]);
            }
        }
        for (int n = 1; n < Main.numPlate; n++)
        {
            // Plate lines use '+' instead of a space: fPl +3 splits into fPl and +3, which
            // Convert.ToInt16 reads as 3, while P+1.5;2;3 keeps P+ attached to the x value, which
            // the loader strips with Substring(2).
            sw.WriteLine("fPl +" + Main.aPlateFloor[n]);
            sw.WriteLine("P+" + Main.aVecPlate[n].x + ";" + Main.aVecPlate[n].y + ";" + Main.aVecPlate[n].z);
            sw.WriteLine("R+" + Main.aVecPlateRotate[n].x + ";" + Main.aVecPlateRotate[n].y + ";" + Main.aVecPlateRotate[n].z);
            sw.WriteLine("S+" + Main.aVecPlateScale[n].x + ";" + Main.aVecPlateScale[n].y + ";" + Main.aVecPlateScale[n].z);
        }
        for (int n = 1; n <= Roof.numRoofMax; n++)
        {
            for (int n1 = 0; n1 < Roof.numKonekPoint[n]; n1++)
            {
                sw.WriteLine("fRKon");
                sw.WriteLine("P " + Roof.vecKonek[n, n1].x + ";" + Roof.vecKonek[n, n1].y + ";" + Roof.vecKonek[n, n1].z);
            }
            for (int n2 = 0; n2 < Roof.numKrajPoint[n]; n2++)
            {
                sw.WriteLine("fRKrj");
                sw.WriteLine("P " + Roof.vecKraj[n, n2].x + ";" + Roof.vecKraj[n, n2].y + ";" + Roof.vecKraj[n, n2].z);
                // Neighbour indices are looked up by the point index n2 only, without the roof
                // index used for vecKraj.
                sw.WriteLine("nl " + Roof.aPointNearLess[n2]);
                sw.WriteLine("nm " + Roof.aPointNearMore[n2]);
                sw.WriteLine("nk " + Roof.aPointNearKonek[n2]);
            }
        }
        // Written without a space, so splitting leaves the whole RoofM+value as one token, which
        // LoadFileLocal matches by prefix.
        sw.WriteLine("RoofM+" + Menu.typeMaterialRoof);
        sw.Close();
    }

    /// <summary>
    /// Reads CLHFile line by line and refills the arrays, dispatching on the first token of each
    /// tag line. Each branch consumes its record's value lines itself, so for a file in the layout
    /// SaveFileLocal writes, the loop only sees tag lines. Counters are reset to 1 first, so loaded
    /// blocks, elements and plates are stored from index 1, and each counter ends one past the last
    /// entry.
    /// </summary>
    public static void LoadFileLocal()
    {
        string vxod;
        // Splitting on both ';' and ' ' lets one call turn P 1.5;0;3 into P, 1.5, 0, 3, so
        // coordinates sit at list[1..3].
        char[] delimeterChars = { ';', ' ' };
        Main.num = 1;
        Main.numElement = 1;
        Main.numPlate = 1;
        // Only the roof at Roof.numRoof is reset, and every ridge and edge point in the file is
        // appended to that one roof.
        Roof.numKonekPoint[Roof.numRoof] = 0;
        Roof.numKrajPoint[Roof.numRoof] = 0;
        Debug.Log("LoadData ");
        // Only IOException is caught, such as a missing file; the counters then keep their reset
        // values, and the flag below is still set.
        try
        {
            string[] list;
            StreamReader sr = new StreamReader(new FileStream(CLHFile, FileMode.Open));
            while (!sr.EndOfStream)
            {
                vxod = sr.ReadLine();
                list = vxod.Split(delimeterChars);
                // These are independent ifs, not else-if. After a branch, list holds its last
                // value line (M, W, S+ or P), which matches none of the later tags, so only one
                // branch runs per pass.
                if (list[0] == "fB")
                {
                    // fB 2 gives floor 2; the next four lines must be P, R, S and M in that order.
                    Main.aBlockFloor[Main.num] = Convert.ToInt16(list[1]);
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aVecBlock[Main.num] = new Vector3(Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
                    print("aVecBlock[ " + Main.num + "]=" + Main.aVecBlock[Main.num] + " line:" + vxod);
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aVecBlockRotate[Main.num] = new Vector3(Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
                    print("aRotBlock[" + Main.num + "]=" + Main.aVecBlockRotate[Main.num] + " line:" + vxod);
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aVecBlockScale[Main.num] = new Vector3(Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
                    print("aScl Blo ck[" + Main.num + "]=" + Main.aVecBlockScale[Main.num] + " line:" + vxod);
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aBlockType[Main.num] = Convert.ToInt16(list[1]);
                    print("aBlockType[" + Main.num + "]=" + Main.aBlockType[Main.num]);
                    print("-----------");
                    Main.num++;
                }
                // Expects tp, P, R, S and W lines in that order, as SaveFileLocal writes them.
                if (list[0] == "fElement")
                {
                    Main.aElementFloor[Main.numElement] = Convert.ToInt16(list[1]);
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aElementType[Main.numElement] = Convert.ToInt16(list[1]);
                    print("Main.aElementType[" + Main.numElement + "]:" + Main.aElementType[Main.numElement]);
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aVecElement[Main.numElement] = new Vector3(Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aVecElementRotate[Main.numElement] = new Vector3(Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aVecElementScale[Main.numElement] = new Vector3(Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aElementWall[Main.numElement] = Convert.ToInt16(list[1]);
                    Main.numElement++;
                }
                if (list[0] == "fPl") //плиты: "fPl +этаж", затем "P+x;y;z", "R+...", "S+..."
                {
                    Main.aPlateFloor[Main.numPlate] = Convert.ToInt16(list[1]);
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    // P+1.5;2;3 splits to P+1.5, 2, 3; Substring(2) drops P+ to leave 1.5, so
                    // plate coordinates sit at list[0..2] rather than list[1..3].
                    Main.aVecPlate[Main.numPlate] = new Vector3(Convert.ToSingle(list[0].Substring(2)), Convert.ToSingle(list[1]), Convert.ToSingle(list[2]));
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aVecPlateRotate[Main.numPlate] = new Vector3(Convert.ToSingle(list[0].Substring(2)), Convert.ToSingle(list[1]), Convert.ToSingle(list[2]));
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Main.aVecPlateScale[Main.numPlate] = new Vector3(Convert.ToSingle(list[0].Substring(2)), Convert.ToSingle(list[1]), Convert.ToSingle(list[2]));
                    Main.numPlate++;
                }
                if (list[0] == "fRKon") //точка конька крыши
                {
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    // The point goes into the next free slot of the current roof, then that roof's
                    // count advances.
                    Roof.vecKonek[Roof.numRoof, Roof.numKonekPoint[Roof.numRoof]] = new Vector3(Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
                    Roof.numKonekPoint[Roof.numRoof]++;
                }
                if (list[0] == "fRKrj") //точка края крыши и ее соседи
                {
                    int n = Roof.numKrajPoint[Roof.numRoof];
                    vxod = sr.ReadLine();
                    list = vxod.Split(delimeterChars);
                    Roof.vecKraj[Roof.numRoof, n] = new Vector3(Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
                    // The three neighbour lines are parsed inline without updating list, so list
                    // still holds the P line when the tag checks below run.
                    Roof.aPointNearLess[n] = Convert.ToInt16(sr.ReadLine().Split(delimeterChars)[1]);
                    Roof.aPointNearMore[n] = Convert.ToInt16(sr.ReadLine().Split(delimeterChars)[1]);
                    Roof.aPointNearKonek[n] = Convert.ToInt16(sr.ReadLine().Split(delimeterChars)[1]);
                    Roof.numKrajPoint[Roof.numRoof]++;
                }
                // RoofM+2 contains no space or ';', so list[0] is the whole line and Substring(6)
                // skips RoofM+ to give 2.
                if (list[0].StartsWith("RoofM+")) //материал крыши
                {
                    Menu.typeMaterialRoof = Convert.ToInt16(list[0].Substring(6));
                }
            }
            sr.Close();
        }
        catch (IOException)
        {
        }
        // Set even when the file could not be opened.
        Main.fLoadData = true;
        print("Main.fLoadBegin=true;");
    }
}
