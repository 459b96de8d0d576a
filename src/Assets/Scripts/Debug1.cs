/*
 * Unity component whose OnGUI callback draws nothing.
 */
using UnityEngine;

public class Debug1 : MonoBehaviour
{
    void OnGUI()
    {

    }

}
