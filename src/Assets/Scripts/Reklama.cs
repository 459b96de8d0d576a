/*
 * Shows a clickable banner at the bottom of the left master menu once the intro logo has ended
 * (Menu.cntBeginLogo below 0). The ChangeBanner coroutine steps through four banners every two
 * seconds and counts full cycles; OnGUI draws the current one and, when the count reaches 5,
 * starts posYmove, which slides the banner off-screen and then removes this component.
 */
using UnityEngine;
using System.Collections;

//====================================================
// Реклама
//====================================================

public class Reklama : MonoBehaviour
{

    //====================================================
    // Переменные класса
    //====================================================
    int numBanner = 1;

    /// <summary>
    /// Banner size in pixels; posY is its top edge.
    /// </summary>
    int height = 50;
    int width = 198;
    int posY;
    /// <summary>
    /// Starts at 1 and rises after each full four-banner cycle; 5 starts the slide and 6 marks it
    /// as started.
    /// </summary>
    int cntCycle = 1;

    public GUIStyle gsNone;
    public Texture2D texBannerAutomate;
    public Texture2D texBannerShkaf;
    public Texture2D texBannerRobot;
    public Texture2D texBannerTelefon;
    //=============================





    void Start()
    {
        // Bottom-aligned at start; OnGUI repeats this each frame before the slide, following
        // screen-size changes.
        posY = Screen.height - height;
        StartCoroutine("ChangeBanner");
    }//Start
    //..................


    void Update()
    {
        
    }//Update
    //..................




    void OnGUI()
    {


        if (Menu.cntBeginLogo < 0)
        {
            //--------------------------------
            // клик по баннеру
            if (GUI.Button(new Rect(Menu.menuMasterLeftWidth, posY, width, height), " ", gsNone))
            {
                // The click area covers the banner's rectangle and opens the advertiser's page.
                Application.OpenURL("http://banner-shop.example/");
            }


            //-------------------------------
            // виды баннеров
            switch (numBanner)
            {
                // Numbers outside 1–4 draw nothing.
                case 1: GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth, posY, width, height), texBannerAutomate); break;
                case 2: GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth, posY, width, height), texBannerShkaf); break;
                case 3: GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth, posY, width, height), texBannerRobot); break;
                case 4: GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth, posY, width, height), texBannerTelefon); break;
            }


            //------------------------------------
            // обработчик подвижности баннеров
            if (cntCycle > 4 && cntCycle < 6)
            {
                // Setting 6 at once makes the slide coroutine start only once.
                cntCycle = 6;
                StartCoroutine("posYmove");
            }
            else if (cntCycle < 5) // после 4 циклов баннер уходит вниз (posYmove)
                posY = Screen.height - height;
        }
    }//OnGUI
    //.....................



    //------------------------------------------
    // смена банеров
    //------------------------------------------
    IEnumerator ChangeBanner()
    {
        // Each loop takes about eight seconds of scaled time; the fourth increment makes cntCycle
        // 5, about 32 seconds after Start.
        while (true)
        {
            yield return new WaitForSeconds(2);
            numBanner = 1;
            yield return new WaitForSeconds(2);
            numBanner = 2;
            yield return new WaitForSeconds(2);
            numBanner = 3;
            yield return new WaitForSeconds(2);
            numBanner = 4;
            cntCycle++;
        }
    }//IEnumerator ChangeBanner()
    //................



    //------------------------------------------
    // уход баннера вниз
    //------------------------------------------
    IEnumerator posYmove()
    {
        // One pixel per physics step; from Screen.height - 50 the banner needs 50 fixed steps to
        // leave the screen.
        while (posY < Screen.height)
        {
            posY++;
            yield return new WaitForFixedUpdate();
        }
        // Removes only this component, not the GameObject; its OnGUI and the ChangeBanner
        // coroutine stop with it.
        Destroy(this);
    }//posYmove()
    //................
}//class
