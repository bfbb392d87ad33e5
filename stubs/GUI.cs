// Stand-in for Unity's runtime (UnityEngine.dll), not Unity itself: the GUI elements and the
// immediate-mode GUI. Nothing is drawn: each label and texture of an OnGUI pass is written down in
// Host.Drawn, and sliders and grids answer what a host moved or picked.
using System;

namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
        public virtual Rect GetScreenRect() { return new Rect(); }

        // True where the point lies in the element's screen rectangle, shown or not.
        public bool HitTest(Vector2 screenPosition) { return GetScreenRect().Contains(screenPosition); }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Color color = Color.white;
        public Vector2 pixelOffset;

        // A text's size comes from its font, which is not here: a host sets the rectangle.
        public Rect screenRect;

        public override Rect GetScreenRect() { return screenRect; }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        // The transform's position is in viewport units, the inset in pixels.
        public override Rect GetScreenRect()
        {
            var p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public enum TextAnchor { MiddleLeft, MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public float fixedWidth, fixedHeight;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Matrix4x4 matrix;

        public static void Label(Rect position, string text) { Host.Drawn.Add(new Drawing { rect = position, text = text, angle = matrix.angle }); }
        public static void DrawTexture(Rect position, Texture image) { Host.Drawn.Add(new Drawing { rect = position, texture = image, angle = matrix.angle }); }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.matrix.angle += angle; }
    }

    // Layout places nothing: labels are written down in order, without a rectangle.
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }
        public static void Label(string text) { GUI.Label(new Rect(), text); }
        public static float HorizontalSlider(float value, float leftValue, float rightValue) { return Host.Slider(value, leftValue, rightValue); }
        public static int SelectionGrid(int selected, Texture[] images, int xCount) { return Host.Grid(selected); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
