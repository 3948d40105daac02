// Stand-in for Unity's immediate-mode GUI and gizmos (UnityEngine: GUI, GUISkin, GUIStyle,
// GUIContent, TextAnchor, Gizmos): plain holders that record what they were told to draw.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        /// <summary>A plain monospaced measure: 8 by 20 pixels a character.</summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(8f * content.text.Length, 20f);
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        public static Color backgroundColor = Color.white;
        /// <summary>What was drawn: the rect, the colour, and the text or texture name.</summary>
        public static readonly List<(Rect rect, Color color, string what)> drawn = new List<(Rect, Color, string)>();
        public static void Label(Rect position, GUIContent content) => drawn.Add((position, color, content.text));
        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, color, image.name));
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
