/*
 * Waits for the hosting page to report the site name through MyFunction. txt starts as the marker
 * txt0, and while it is unchanged each frame raises Main.fSiteReadData and counts; after more than
 * three such frames it gives up with "nosite", which also stops the polling.
 */
using UnityEngine;


//==============================================================
// Класс ReadSiteName - чтение домена сайта
//==============================================================
public class ReadSiteName : MonoBehaviour
{
    /// <summary>
    /// Marker meaning no answer has arrived yet.
    /// </summary>
    static public string txt0 = "ReadFromWWW3";
    static public string txt = " ";
    public static string txtDir = " ";

    /// <summary>
    /// Number of frames spent waiting.
    /// </summary>
    int n;
    bool busy;



    /// <summary>
    /// Any received value replaces the marker, so Update stops polling.
    /// </summary>
    void MyFunction(string param)
    {

        txt = param;
        print(param);
    }//MyFunction
    //................................



    //---------------------------------------------------------
    // Start is called before the first frame update
    //---------------------------------------------------------
    void Start()
    {
        txt = txt0;
    }//Start
    //............................



    //---------------------------------------------------------
    // Update is called once per frame
    //---------------------------------------------------------
    void Update()
    {
        if (txt == txt0 && !busy)
        {
            n++;
            Main.fSiteReadData = true;

            // On the fourth waiting frame n is 4, txt becomes "nosite", and since that differs
            // from the marker no further frames count.
            if (n > 3)
                txt = "nosite";

        }
    }//Update
    //.....................






    void OnGUI()
    {
    }//OnGUI
    //............................
}
