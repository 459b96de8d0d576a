// Stand-in for Unity: immediate-mode GUI drawn into a list of controls that a click can hit, and the mouse input.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle { }

    public enum ScaleMode { ScaleAndCrop }

    public static class GUI
    {
        internal class Control { public string kind, text; public Rect rect; public bool? on; }
        internal static List<Control> drawn = new List<Control>(), last = new List<Control>();
        internal static Vector2? click;        // a release this frame, in GUI points
        internal static Rect? focus;           // the text field clicked last
        internal static string typed;          // what the focused field now holds

        static bool Draw(string kind, Rect rect, string text, bool? on = null, bool interactive = false)
        {
            drawn.Add(new Control { kind = kind, rect = rect, text = text ?? "", on = on });
            if (!interactive || click == null || !rect.Contains(click.Value.x, click.Value.y)) return false;
            click = null;
            return true;
        }
        static string Name(Texture t) => t == null ? "" : "[" + t.name + "]";

        public static void Box(Rect position, string text) => Draw("Box", position, text);
        /// <summary>
        /// The style is ignored here, whereas Unity draws the control with it.
        /// </summary>
        public static void Box(Rect position, string text, GUIStyle style) => Draw("Box", position, text);
        public static void Label(Rect position, string text) => Draw("Label", position, text);
        public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text);
        public static bool Button(Rect position, string text) => Draw("Button", position, text, null, true);
        public static bool Button(Rect position, string text, GUIStyle style) => Draw("Button", position, text, null, true);
        public static bool Button(Rect position, Texture image) => Draw("Button", position, Name(image), null, true);
        public static bool Toggle(Rect position, bool value, string text)
        {
            if (Draw("Toggle", position, text, value, true)) { value = !value; drawn[drawn.Count - 1].on = value; }
            return value;
        }
        public static string TextField(Rect position, string text)
        {
            if (Draw("TextField", position, text, null, true)) focus = position;
            if (typed != null && focus.Equals(position)) { text = typed; typed = null; drawn[drawn.Count - 1].text = text; }
            return text;
        }
        public static void DrawTexture(Rect position, Texture image) => Draw("Texture", position, Name(image));
        /// <summary>
        /// Scale mode and alpha blending are ignored in this stub.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => Draw("Texture", position, Name(image));
    }

    public enum KeyCode { Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool[] buttons = new bool[3], previous = new bool[3];
        internal static float scroll;

        public static Vector3 mousePosition => mouse;
        static int Button(KeyCode key) => (int)key - (int)KeyCode.Mouse0;
        public static bool GetKey(KeyCode key) => buttons[Button(key)];
        public static bool GetKeyDown(KeyCode key) => buttons[Button(key)] && !previous[Button(key)];
        public static bool GetKeyUp(KeyCode key) => !buttons[Button(key)] && previous[Button(key)];
        public static bool GetMouseButtonDown(int button) => buttons[button] && !previous[button];
        /// <summary>
        /// Every axis except the scroll wheel reads 0 here, whereas Unity reads the axes set up in
        /// its input manager.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
    }
}
