using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

//==============================================================
// Класс ServerData - обмен данными с сайтом
//==============================================================
public class ServerData : MonoBehaviour
{
    public static string hbData = "";
    public static string sStatistics = "";
    public static bool fReadPriceBegin = false;

    public IEnumerator LoadFileList()
    {
        yield return null;
    }
}
