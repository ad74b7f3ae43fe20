// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI. Nothing is drawn; each draw of
// the frame is recorded as a line of text, which the host's show prints.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "at ({0:F0}, {1:F0}) size {2:F0}x{3:F0}", x, y, width, height);
        }
    }

    public class GUIContent
    {
        public string text;
        public Texture image;

        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
    }

    /// <summary>Text is measured at 8 by 16 pixels a character; an image at its own size.</summary>
    public class GUIStyle
    {
        public Vector2 CalcSize(GUIContent content)
        {
            if (content.image != null) return new Vector2(content.image.width, content.image.height);
            return new Vector2(8 * (content.text ?? "").Length, 16);
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        internal static readonly List<string> draws = new List<string>();
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image) { draws.Add("GUI " + (image == null ? "texture" : image.name) + " " + position); }

        public static void Label(Rect position, string text) { draws.Add("GUI \"" + text + "\" " + position); }
    }
}
