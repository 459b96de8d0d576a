/*
 * Each frame, places and tints a grid plane from shared Main, Menu and Roof state. On the roof
 * level (numFloor 10) in work mode, it follows the roof's position and angles. Otherwise it lies
 * flat at a height built from floor heights. It turns fully transparent in show mode.
 */
using UnityEngine;

public class Grid : MonoBehaviour
{

    float height;
    /// <summary>
    /// Added to every computed height; placement adds another 0.01 on top.
    /// </summary>
    float dH = 0.001f;
    int num;

    void Start()
    {


    }

    void Update()
    {
        if (Main.numFloor == 10)
        {
            if (Menu.sMenutype == "menuWork")
            {

                gameObject.layer = Main.layerDefault;

                if (Menu.typeRoof < 10)
                {
                    transform.position = Roof.vecRoof;
                }
                else
                {
                    // Roof types 10 and above lift the grid by the current roof height plus the
                    // roof's z value, put into y; the two-argument Vector3 leaves z at 0.
                    transform.position = new Vector3(Roof.vecRoof.x, Roof.vecRoof.y + Main.aRoofHeight[Main.numRoof] + Roof.vecRoof.z);
                }
                transform.eulerAngles = Roof.vecRoofAng;
            }
        }
        else
        {
            if (Menu.typeWall == 300)
            {
                gameObject.layer = Main.layerFon;
                height = 0;
                if (Main.numFloor > 0)
                {
                    // Sums floors 1 to numFloor and skips height[0]; for example, numFloor 2 with
                    // heights 3 and 2.8 gives 5.8.
                    for (int num = 1; num <= Main.numFloor; num++)
                    {
                        height = height + Main.height[num];
                    }
                }
                height += dH;
            }
            else if (Menu.sMenutype == "menuWork")
            {
                height = 0;
                if (Main.numFloor > 0)
                {
                    for (int num = 1; num <= Main.numFloor; num++)
                    {
                        height = height + Main.height[num];
                    }
                }
                // Removing the current floor's height leaves the grid at that floor's base. With
                // numFloor 0 the loop is skipped, so the height becomes -height[0], the same level
                // Fon uses.
                height -= Main.height[Main.numFloor];
                height += dH;
            }
            else
            {
                // Outside work mode, the grid follows the background position that Fon publishes.
                height = Fon.vecFon.y + dH;
            }
            transform.position = new Vector3(0f, height + 0.01f, 0f);
            transform.eulerAngles = Vector3.zero;
        }

        if (Main.operation == "show")
        {
            // Alpha 0 hides the grid in show mode; in every other mode it is half transparent.
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
        }
        else
        {
            GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 0.5f));
        }


    }
}
