/*
 * Places a backing surface for slabs: while the plate tool (typeWall 300) is chosen it sits at the
 * current floor's level, otherwise it is parked 1000 units below the scene, and each frame its
 * position is published in vecFon.
 */
using UnityEngine;

//==============================================================
// Класс PlateFon - подложка для плит
//==============================================================
public class PlateFon : MonoBehaviour
{
    //-------------------------------------------------------------------
    public static Vector3 vecFon;
    /// <summary>
    /// Lifts the surface slightly above the first-floor height when that floor is current.
    /// </summary>
    float dH = 0.001f;
    //--------------------------------------------------------------
    // Start is called before the first frame update
    //--------------------------------------------------------------
    void Start()
    {
        // Default layer, unlike slabs, which take per-floor layers.
        gameObject.layer = Main.layerDefault;

    }
    //............................



    //--------------------------------------------------------------
    // Update is called once per frame
    //--------------------------------------------------------------
    void Update()
    {
        if (Menu.typeWall == 300)
        {
            // Only floors 0 and 1 are handled; on any other floor the surface keeps its last
            // position.
            switch (Main.numFloor)
            {
                case 0: transform.position = new Vector3(0, 0, 0); break;
                case 1: transform.position = new Vector3(0, Main.height[1] + dH, 0); break;
            }
        }
        else
            transform.position = new Vector3(0, -1000, 0);

        // Published every frame, including the parked position.
        vecFon = transform.position;
    }
    //.........................
}//class
