using UnityEngine;


//==============================================================
// Класс ReadFromWWW - чтение домена сайта
//==============================================================
public class ReadFromWWW : MonoBehaviour
{
    string txt = "123";



    void MyFunction(string param)
    {
        txt = param;
        Debug.Log(param);
        // для отладки выводим в консоль полученное значение
    }


    //---------------------------------------------------------
    // Start is called before the first frame update
    //---------------------------------------------------------
    void Start()
    {
          Application.ExternalCall("siteName", new object[] { "Привет мир" });// вызываем функцию, которую только что поместили на страницу
    }//Start
    //............................





    //---------------------------------------------------------
    // Update is called once per frame
    //---------------------------------------------------------
    void Update()
    {

    }//Update
    //.....................






    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 200, 100), txt);
    }//OnGUI
    //............................
}
