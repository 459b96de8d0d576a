/*
 * Remembers the last rendered frame flagged as over the GUI. The flag then reads true for that
 * frame and the next, and writing false is ignored.
 */
using UnityEngine;

public static class GlobalGUI
{

    private static int _lastFrameOverGUI;

  
    public static bool MouseOverGUI
    {
        get
        {
            return Time.renderedFrameCount <= _lastFrameOverGUI + 1;
        }
        set
        {
            if(value)
                _lastFrameOverGUI = Time.renderedFrameCount;
        }
    }


}
