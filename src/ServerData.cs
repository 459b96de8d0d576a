/*
 * Exchanges data with the site at sSite over HTTP, driven by flags on Main that Update polls every
 * frame. Settings are fetched once ReadSiteName.txt differs from txt0, and are turned into
 * Main.fSite flags by searching the reply for keywords. Statistics and saved projects are posted
 * as form fields. Each of those flags is cleared before its coroutine starts, so one request goes
 * out per raise. LoadFileList is not started by Update; it fills Main.aFileName and then sets
 * fLoadFileListComplete.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

//==============================================================
// Класс ServerData - обмен данными с сайтом CalcHome:
// настройки сайта, статистика, проекты пользователя
//==============================================================
public class ServerData : MonoBehaviour
{
    /// <summary>
    /// Posted as the data field of each save request; nothing in this class assigns it.
    /// </summary>
    public static string hbData = "";
    /// <summary>
    /// Posted as the text field of the statistic request.
    /// </summary>
    public static string sStatistics = "";
    /// <summary>
    /// Set here once the price is read and never cleared in this class.
    /// </summary>
    public static bool fReadPriceBegin = false;

    // адрес сайта - из настройки Service/Site.txt (или CALCHOME_SITE)
    public static string sSite = Environment.GetEnvironmentVariable("CALCHOME_SITE") ?? File.ReadAllText("Service/Site.txt").Trim();

    /// <summary>
    /// Stops Update from starting a second settings request while one is running; it is reset only
    /// on failure, so a failed read is retried on a later frame.
    /// </summary>
    bool fSiteBusy;

    void Update()
    {
        // настройки сайта - после того как ReadSiteName определил имя
        if (Main.fSiteReadData && !fSiteBusy && !Main.fSiteReadDataComplete && ReadSiteName.txt != ReadSiteName.txt0)
        {
            fSiteBusy = true;
            StartCoroutine(ReadSiteData());
        }
        // Statistics also wait until the site name differs from txt0; fStatistic stays raised
        // until then.
        if (Main.fStatistic && ReadSiteName.txt != ReadSiteName.txt0)
        {
            Main.fStatistic = false;
            StartCoroutine(Send("statistic", "site", ReadSiteName.txt, "text", sStatistics));
        }
        if (Main.fSaveData)
        {
            Main.fSaveData = false;
            StartCoroutine(Send("save", "dir", Main.dirName, "name", Main.fileName, "data", hbData));
        }
        // прайс прочитан
        if (Main.fReadPrice && Main.fPriceReadComplete)
        {
            // Clearing fReadPrice makes this branch run once per price read.
            fReadPriceBegin = true;
            Main.fReadPrice = false;
        }
    }

    IEnumerator ReadSiteData()
    {
        // The name is escaped, so a name containing & or spaces stays a single query value.
        UnityWebRequest www = UnityWebRequest.Get(sSite + "settings?site=" + Uri.EscapeDataString(ReadSiteName.txt));
        yield return www.SendWebRequest();
        // On failure fSiteReadData stays set and fSiteBusy is cleared, so Update retries on the
        // next frame.
        if (www.result != UnityWebRequest.Result.Success)
        {
            print("ServerData: " + www.error);
            fSiteBusy = false;
            yield break;
        }
        string s = www.downloadHandler.text;
        // Each flag is a substring test on the whole reply: a reply of "wall,roof" sets fSiteWall
        // and fSiteRoof and clears the other four, and a word inside a longer one, as in
        // "drywall", also counts.
        Main.fSiteFundament = s.Contains("fundament");
        Main.fSiteWall = s.Contains("wall");
        Main.fSiteWindow = s.Contains("window");
        Main.fSiteDoor = s.Contains("door");
        Main.fSitePlate = s.Contains("plate");
        Main.fSiteRoof = s.Contains("roof");
        Main.fSiteReadData = false;
        Main.fSiteReadDataComplete = true;
    }

    /// <summary>
    /// fields alternate names and values, so they must come in pairs: Send("save", "dir", d,
    /// "name", n, "data", x) posts dir=d, name=n and data=x to sSite + "save".
    /// </summary>
    IEnumerator Send(string page, params string[] fields)
    {
        WWWForm form = new WWWForm();
        for (int i = 0; i < fields.Length; i += 2)
            form.AddField(fields[i], fields[i + 1]);
        UnityWebRequest www = UnityWebRequest.Post(sSite + page, form);
        yield return www.SendWebRequest();
        // A failure is only printed; no flag reports the outcome.
        if (www.result != UnityWebRequest.Result.Success)
            print("ServerData: " + www.error);
    }

    // список проектов пользователя Main.dirName
    public IEnumerator LoadFileList()
    {
        UnityWebRequest www = UnityWebRequest.Get(sSite + "list?dir=" + Uri.EscapeDataString(Main.dirName));
        yield return www.SendWebRequest();
        // The list is cleared before the result is checked, so a failed request leaves it empty.
        Main.aFileName.Clear();
        if (www.result == UnityWebRequest.Result.Success)
        {
            // One project name per line; empty lines are dropped.
            foreach (string name in www.downloadHandler.text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                Main.aFileName.Add(name);
        }
        else
            print("ServerData: " + www.error);
        // Set on failure too, so this flag marks the end of the attempt rather than success.
        Main.fLoadFileListComplete = true;
    }
}
