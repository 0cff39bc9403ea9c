// Plain stand-in of the Unity engine: immediate-mode GUI and gizmos. Nothing is drawn: what the
// scripts draw is recorded for the host's print-out, in screen coordinates (origin bottom-left).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold }
	public enum TextAnchor { UpperLeft, MiddleCenter }
	public enum ScaleMode { StretchToFill, ScaleToFit }

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public float fixedWidth;
		public Vector2 contentOffset;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			fixedWidth = other.fixedWidth;
			contentOffset = other.contentOffset;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle();
	}

	/// <summary>One control drawn by OnGUI: its kind, its screen rect and what it shows.</summary>
	public class GUIDrawn
	{
		public string kind, content;
		public Rect rect;

		public override string ToString() { return kind + " " + rect + " " + content; }
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();
		static int control, focus = -1;

		internal static void BeginFrame()
		{
			drawn.Clear();
			control = 0;
		}

		static Rect ToScreen(Rect r) { return new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height); }

		internal static void Record(string kind, Rect position, string content)
		{
			drawn.Add(new GUIDrawn { kind = kind, rect = ToScreen(position), content = content });
		}

		static string Name(Texture t) { return t == null ? "(none)" : t.name; }

		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text); }
		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("Label", position, content.text); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Name(image)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record("Texture", position, Name(image)); }

		/// <summary>True on the frame the pointer lifts inside the button.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text);
			return Input.GetMouseButtonUp(0) && ToScreen(position).Contains(Input.mousePosition);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, content.text, style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, Name(image), style); }

		/// <summary>Takes focus on a click inside it and receives the typed text, up to maxLength.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			int id = control++;
			if (Input.GetMouseButtonDown(0))
				focus = ToScreen(position).Contains(Input.mousePosition) ? id : focus == id ? -1 : focus;
			if (focus == id && Input.typed.Length > 0)
				text = new string((text + Input.typed).Take(maxLength).ToArray());
			Record("TextField", position, text);
			return text;
		}
	}

	public static class GUILayout
	{
		public static void Box(string text) { GUI.Record("Box", new Rect(0, Screen.height, 0, 0), text); }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>Lines drawn by OnDrawGizmos in the last frame, with their colour.</summary>
		public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to, color)); }
	}
}
