using UnityEngine;
using SimpleFileBrowser;


public class Begin : MonoBehaviour
{
    private float cnt;
    public Texture2D tex;
    // Use this for initialization
    void Start () {

	}

    // Update is called once per frame
    void Update()
    {
        // Seconds elapsed since this component began updating.
        cnt += Time.deltaTime;
        if (cnt > 3)
        {
            Application.LoadLevel("wwww");
        }
    }
    private void OnGUI()
    {
        // Fills the screen, cropping tex to keep its aspect ratio.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex, ScaleMode.ScaleAndCrop, true);
    }
}
