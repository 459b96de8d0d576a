/*
 * Loads material prices and textures from a semicolon-separated price file into the static Price,
 * Main and Menu tables, reading one line per frame. Start launches ReadPriceLocal as a coroutine.
 * Each line is split into fields, and every field is compared against a set of keys. On a match,
 * the block reads the fields at fixed offsets after that key. Counters in Main and Price decide
 * which array slot each repeated kind of row fills. When the file ends, Price.UpdatePrice runs and
 * Main.fPriceReadComplete is raised, so other code should wait for that flag before using the
 * prices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using UnityEngine.Networking;

public class SaveLoadLocal : MonoBehaviour
{
    /// <summary>
    /// The path is relative, so StreamReader resolves it against the process's current working
    /// directory, not against the Unity asset folders.
    /// </summary>
    string filename = "Service/Price.csv";
    /// <summary>
    /// Built per row from sTexPath and column i + 4 and passed to Resources.Load, which expects a
    /// path under a Resources folder without a file extension.
    /// </summary>
    string texFile;
    string sTexPath = "Textures/";
    // Use this for initialization
    void Start()
    {
        // Runs as a coroutine, so the file is consumed across several frames instead of in a
        // single call.
        StartCoroutine(ReadPriceLocal());

    }

    public IEnumerator ReadPriceLocal()
    {
        // Only these two counters and the completion flag are reset. numMaterial, numMaterialWall,
        // numMaterialRoof, numMaterialBrick and the Price Beton counters keep their earlier
        // values, so a second read continues after the earlier entries.
        Main.numMaterialBrus = 0;
        Main.numMaterialKarkas = 0;
        Main.fPriceReadComplete = false;
        Debug.Log("SaveLoadLocal");
        // Opens the file synchronously; a missing file throws here before any line is processed.
        StreamReader reader = new StreamReader(filename);
        while (!reader.EndOfStream) // Проверка на конец файла
        {
            // ReadLine has already removed the line break, so only ';' actually splits.
            // StringSplitOptions.None keeps empty fields, which keeps every column at a fixed
            // offset from its key even when cells are blank.
            String[] d = reader.ReadLine().Split(new string[] { ";", "\r\n", "\n\r", "\n", "\r" }, StringSplitOptions.None);
            // Every field is tested against the keys, not just the first one, so a key in any
            // column triggers its block, and offsets such as i + 3 count from where the key sits.
            // An offset past the end of the line throws IndexOutOfRangeException. Convert.ToSingle
            // throws FormatException on text that is not a number in the current culture.
            for (int i = 0; i < d.Length; i++)
            {
                // Column i + 3 holds the price in every row kind below except the two manual Beton
                // kinds.
                if (d[i] == "brickwork")
                { Price.brickwork = Convert.ToSingle(d[i + 3]); }
                if (d[i] == "cementnayaStyazhka")
                { Price.cementnayaStyazhka = Convert.ToSingle(d[i + 3]); }
                if (d[i] == "fundamentArmatura3")
                {
                    // The array index equals the number in the key, so fundamentArmatura3 fills
                    // slot 3. Indices with no key, such as 7 or 11, are never written here.
                    Price.fundamentArmatura[3] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura4")
                {
                    Price.fundamentArmatura[4] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura5")
                {
                    Price.fundamentArmatura[5] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura6")
                {
                    Price.fundamentArmatura[6] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura8")
                {
                    Price.fundamentArmatura[8] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura9")
                {
                    Price.fundamentArmatura[9] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura10")
                {
                    Price.fundamentArmatura[10] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura12")
                {
                    Price.fundamentArmatura[12] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura14")
                {
                    Price.fundamentArmatura[14] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "fundamentArmatura16")
                {
                    Price.fundamentArmatura[16] = Convert.ToSingle(d[i + 3]);
                    Main.numMaterial++;
                }
                if (d[i] == "Beton100")
                {
                    // The counter is incremented before use. Starting from 0, the first Beton row
                    // read fills index 1 and the next fills index 2, in file order regardless of
                    // which key matched.
                    Price.nbetonAuto++;
                    Main.numMaterial++;
                    Price.betonAuto[Price.nbetonAuto] = Convert.ToSingle(d[i + 3]);
                    Price.betonAutoName[Price.nbetonAuto] = d[i + 1];
                    // One value shared by all these rows: each matching row overwrites it, so the
                    // last one in the file wins.
                    Price.betonAutoWork = Convert.ToSingle(d[i + 7]);
                }
                if (d[i] == "Beton150")
                {
                    Price.nbetonAuto++;
                    Main.numMaterial++;
                    Price.betonAuto[Price.nbetonAuto] = Convert.ToSingle(d[i + 3]);
                    Price.betonAutoName[Price.nbetonAuto] = d[i + 1];
                    Price.betonAutoWork = Convert.ToSingle(d[i + 7]);
                }
                if (d[i] == "Beton200")
                {
                    Price.nbetonAuto++;
                    Main.numMaterial++;
                    Price.betonAuto[Price.nbetonAuto] = Convert.ToSingle(d[i + 3]);
                    Price.betonAutoName[Price.nbetonAuto] = d[i + 1];
                    Price.betonAutoWork = Convert.ToSingle(d[i + 7]);
                }
                if (d[i] == "Beton250")
                {
                    Price.nbetonAuto++;
                    Main.numMaterial++;
                    Price.betonAuto[Price.nbetonAuto] = Convert.ToSingle(d[i + 3]);
                    Price.betonAutoName[Price.nbetonAuto] = d[i + 1];
                    Price.betonAutoWork = Convert.ToSingle(d[i + 7]);
                }
                if (d[i] == "Beton300")
                {
                    Price.nbetonAuto++;
                    Main.numMaterial++;
                    Price.betonAuto[Price.nbetonAuto] = Convert.ToSingle(d[i + 3]);
                    Price.betonAutoName[Price.nbetonAuto] = d[i + 1];
                    Price.betonAutoWork = Convert.ToSingle(d[i + 7]);
                }
                if (d[i] == "BetonС400")
                {
                    print("BetonС400");
                    // Both manual Beton kinds share this counter, so C400 and C500 rows interleave
                    // in one index space. betonIsCement400 at the same index records which set of
                    // component arrays was filled for that entry.
                    Price.nbetonManual++;
                    Main.numMaterial++;
                    Price.betonManualName[Price.nbetonManual] = d[i + 1];
                    Price.betonManualWork = Convert.ToSingle(d[i + 7]);
                    Price.betonC400Scheben[Price.nbetonManual] = Convert.ToSingle(d[i + 8]);
                    Price.betonC400Pesok[Price.nbetonManual] = Convert.ToSingle(d[i + 9]);
                    Price.betonC400Cement[Price.nbetonManual] = Convert.ToSingle(d[i + 10]);
                    // These four values are written by both manual Beton kinds, so the last such
                    // row in the file decides them.
                    Price.betonCarScheben5 = Convert.ToSingle(d[i + 15]);
                    Price.betonCarPesok5 = Convert.ToSingle(d[i + 16]);
                    Price.betonCarScheben10 = Convert.ToSingle(d[i + 17]);
                    Price.betonCarPesok10 = Convert.ToSingle(d[i + 18]);
                    Price.cement400 = Convert.ToSingle(d[i + 19]);
                    Price.betonIsCement400[Price.nbetonManual] = true;
                    print(Price.nbetonManual + " " + Main.numMaterial + " Manual: " + Price.betonManual[Price.nbetonManual] + " C400Scheben: " + Price.betonC400Scheben[Price.nbetonManual] + " betonC400Pesok: " + Price.betonC400Pesok[Price.nbetonManual]);
                }
                if (d[i] == "BetonС500")
                {
                    print("BetonС500");
                    Price.nbetonManual++;
                    Main.numMaterial++;
                    Price.betonManualName[Price.nbetonManual] = d[i + 1];
                    Price.betonManualWork = Convert.ToSingle(d[i + 7]);
                    Price.betonC500Scheben[Price.nbetonManual] = Convert.ToSingle(d[i + 8]);
                    Price.betonC500Pesok[Price.nbetonManual] = Convert.ToSingle(d[i + 9]);
                    Price.betonC500Cement[Price.nbetonManual] = Convert.ToSingle(d[i + 10]);
                    Price.betonCarScheben5 = Convert.ToSingle(d[i + 15]);
                    Price.betonCarPesok5 = Convert.ToSingle(d[i + 16]);
                    Price.betonCarScheben10 = Convert.ToSingle(d[i + 17]);
                    Price.betonCarPesok10 = Convert.ToSingle(d[i + 18]);
                    Price.cement500 = Convert.ToSingle(d[i + 19]);
                    Price.betonIsCement400[Price.nbetonManual] = false;
                    print(Price.nbetonManual + " " + Main.numMaterial + "  " + Price.betonManual[Price.nbetonManual] + Price.betonC500Scheben[Price.nbetonManual]);
                }
                if (d[i] == "wallMaterialBrick")
                {

                    // Each wallMaterialBrick row takes the next slot given by numMaterialWall.
                    // That counter advances only at the end of this block, after every array for
                    // the slot is filled.
                    Price.sWall[Main.numMaterialWall] = d[i + 1];
                    Price.wall[Main.numMaterialWall] = Convert.ToSingle(d[i + 3]);
                    // This placeholder is replaced three lines below by Resources.Load, which
                    // yields null when nothing exists at the path or the asset is not a Texture2D.
                    Menu.texBrick[Main.numMaterialWall] = new Texture2D(4, 4,
              TextureFormat.DXT1, true, false);
                    texFile = sTexPath + d[i + 4];
                    Menu.texBrick[Main.numMaterialWall] = Resources.Load(texFile) as Texture2D;
                    Price.aPriceWork[Main.numMaterialWall] = Convert.ToSingle(d[i + 7]);
                    Price.unitsWork[Main.numMaterialWall] = d[i + 6];
                    Main.numMaterialBrick++;
                    Main.numMaterial++;
                    Main.numMaterialWall++;
                }
                if (d[i] == "wallMaterialKarkas")
                {

                    // Name and price go to the fixed typeWallKarkas slot, so each later karkas row
                    // overwrites them, while its texture goes to the next texKarkas slot.
                    Price.sWall[Menu.typeWallKarkas] = d[i + 1];
                    Price.wall[Menu.typeWallKarkas] = Convert.ToSingle(d[i + 3]);
                    Menu.texKarkas[Main.numMaterialKarkas] = new Texture2D(4, 4,
              TextureFormat.DXT1, true, false);
                    texFile = sTexPath + d[i + 4];
                    Menu.texKarkas[Main.numMaterialKarkas] = Resources.Load(texFile) as Texture2D;
                    Main.numMaterial++;
                    Main.numMaterialKarkas++;
                }
                if (d[i] == "wallShlakoblok")
                {
                    Price.wall[Menu.typeWallShlakoblock] = Convert.ToSingle(d[i + 3]);
                    Price.sWall[Menu.typeWallShlakoblock] = d[i + 1];
                    Price.unitsMat[Menu.typeWallShlakoblock] = d[i + 2];

                    texFile = sTexPath + d[i + 4];
                    // The texture slot is the running total of counted materials, so its index
                    // depends on how many counted rows came earlier in the file.
                    Menu.texBlock[Main.numMaterial] = Resources.Load(texFile) as Texture2D;
                    Price.aPriceWork[Menu.typeWallShlakoblock] = Convert.ToSingle(d[i + 7]);
                    Price.unitsWork[Menu.typeWallShlakoblock] = d[i + 6];
                    Main.numMaterial++;

                }
                if (d[i] == "wallBrus")
                {
                    // Slot 30 is fixed, so only the last wallBrus row's price, name and units
                    // remain, while textures still fill successive texBrus slots.
                    Price.wall[30] = Convert.ToSingle(d[i + 3]);
                    Price.sWall[30] = d[i + 1];
                    Price.unitsMat[30] = d[i + 2];
                    Menu.texBrus[Main.numMaterialBrus] = new Texture2D(4, 4,
             TextureFormat.DXT1, true, false);
                    texFile = sTexPath + d[i + 4];

                    Menu.texBrus[Main.numMaterialBrus] = Resources.Load(texFile) as Texture2D;
                    Price.aPriceWork[30] = Convert.ToSingle(d[i + 7]);
                    Price.unitsWork[30] = d[i + 6];

                    Main.numMaterial++;

                    Main.numMaterialBrus++;

                }
                if (d[i] == "wallMaterialGazoblock")
                {

                    Price.sWall[Menu.typeWallGazoblock] = d[i + 1];
                    Price.wall[Menu.typeWallGazoblock] = Convert.ToSingle(d[i + 3]);
                    Price.unitsMat[Menu.typeWallGazoblock] = d[i + 2];
                    // The gazoblock and penobeton rows write fixed texture slots 2 and 1 and do
                    // not advance numMaterial.
                    Menu.texPenobeton[2] = new Texture2D(4, 4,
              TextureFormat.DXT1, true, false);
                    texFile = sTexPath + d[i + 4];
                    Menu.texPenobeton[2] = Resources.Load(texFile) as Texture2D;
                    Price.aPriceWork[Menu.typeWallGazoblock] = Convert.ToSingle(d[i + 7]);
                    Price.unitsWork[Menu.typeWallGazoblock] = d[i + 6];

                }
                if (d[i] == "wallMaterialPenobeton")
                {

                    Price.sWall[Menu.typeWallPenobetonBegin] = d[i + 1];
                    Price.wall[Menu.typeWallPenobetonBegin] = Convert.ToSingle(d[i + 3]);
                    Price.unitsMat[Menu.typeWallPenobetonBegin] = d[i + 2];
                    Menu.texPenobeton[1] = new Texture2D(4, 4,
              TextureFormat.DXT1, true, false);
                    texFile = sTexPath + d[i + 4];
                    Menu.texPenobeton[1] = Resources.Load(texFile) as Texture2D;
                    Price.aPriceWork[Menu.typeWallPenobetonBegin] = Convert.ToSingle(d[i + 7]);
                    Price.unitsWork[Menu.typeWallPenobetonBegin] = d[i + 6];

                }
                if (d[i] == "roofMaterial")
                {
                    // Roof rows fill successive slots by numMaterialRoof, which is incremented
                    // after the texture load; they are not counted in numMaterial.
                    Price.sRoof[Main.numMaterialRoof] = d[i + 1];
                    Price.roof[Main.numMaterialRoof] = Convert.ToSingle(d[i + 3]);
                    Debug.Log("Price.roof[Main.numMaterialRoof]:" + Price.roof[Main.numMaterialRoof] + " Main.numMaterialRoof: " + Main.numMaterialRoof);
                    Menu.texRoof[Main.numMaterialRoof] = new Texture2D(4, 4,
            TextureFormat.DXT1, true, false);
                    texFile = sTexPath + d[i + 4];
                    Menu.texRoof[Main.numMaterialRoof] = Resources.Load(texFile) as Texture2D;
                    Main.numMaterialRoof++;
                }


            }
            // Yields after each line, so a file of N lines takes at least N frames, and other
            // scripts see the Price arrays partly filled until the flag below is set.
            yield return new WaitForEndOfFrame();
        }
        // UpdatePrice runs before the completion flag is raised, so code polling
        // fPriceReadComplete sees its result.
        Price.UpdatePrice();
        Main.fPriceReadComplete = true;
        Main.fReadPrice = false;
        yield return new WaitForEndOfFrame();
    }
}
