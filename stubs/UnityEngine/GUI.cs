// Stand-in for the Unity engine (not the engine itself): the immediate GUI records what each frame
// draws instead of drawing it; styles hold values only.
using System.Collections.Generic;

namespace UnityEngine {
    public static class GUI {
        /// <summary>Stand-in only: what the last frame drew, text or texture, with its rect.</summary>
        public static readonly List<(Rect rect, string text, Texture2D image)> drawn = new List<(Rect, string, Texture2D)>();

        public static void Label(Rect position, string text) => drawn.Add((position, text, null));
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add((position, null, image));
        public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);

        public static bool Button(Rect position, Texture2D image, GUIStyle style) {
            DrawTexture(position, image);
            return Clicked(position);
        }

        public static bool Button(Rect position, string text, GUIStyle style) {
            Label(position, text);
            return Clicked(position);
        }

        public static bool RepeatButton(Rect position, Texture2D image, GUIStyle style) => Button(position, image, style);

        /// <summary>The mouse went down inside this frame; GUI y counts from the top, Input y from the bottom.</summary>
        static bool Clicked(Rect position) =>
            Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    public class GUIStyle {
        public GUIStyleState normal = new GUIStyleState();
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public int fontSize;
        public Font font;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other) {
            normal.textColor = other.normal.textColor;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            fontSize = other.fontSize;
            font = other.font;
        }
    }

    public class GUIStyleState {
        public Color textColor;
    }

    public enum FontStyle { Normal, Bold }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    public enum ScaleMode { StretchToFill }
}
