// Stand-in for Unity's immediate-mode GUI and gizmos (UnityEngine: GUI, GUISkin, GUIStyle,
// GUIContent, TextAnchor, Gizmos): plain holders; nothing is drawn.

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft }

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
        public static void Label(Rect position, GUIContent content) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
