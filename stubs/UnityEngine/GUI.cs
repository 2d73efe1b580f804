// Stand-in for Unity's immediate-mode GUI (UnityEngine.dll): it draws nothing. Each call is recorded in
// Engine.Drawn, and a button returns true once when Engine.Click names its text or texture.
namespace UnityEngine
{
	/// <summary>
	/// Position, style and scale mode are ignored here, unlike Unity, which lays out and styles by
	/// them; depth and backgroundColor change nothing, and a missing texture is recorded as (none).
	/// </summary>
	public static class GUI
	{
		public static int depth;
		public static Color backgroundColor;

		public static bool Button(Rect position, Texture image) { return Engine.Button(Name(image)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Engine.Button(text); }

		public static void Label(Rect position, Texture image) { Engine.Drawn.Add("[image] " + Name(image)); }
		public static void Label(Rect position, string text) { Engine.Drawn.Add("[label] " + text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		public static void DrawTexture(Rect position, Texture image) { Label(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Label(position, image); }

		static string Name(Texture image) { return image ? image.name : "(none)"; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public bool wordWrap;
		public TextAnchor alignment;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			normal.textColor = other.normal.textColor;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			wordWrap = other.wordWrap;
			alignment = other.alignment;
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public enum FontStyle { Normal, Bold }

	public enum TextAnchor { UpperLeft, MiddleCenter, LowerRight }

	public enum ScaleMode { StretchToFill, ScaleToFit }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	public struct Vector3
	{
		public float x, y, z;
	}
}
