// Stand-in for the Unity engine, not Unity's own code: the immediate-mode GUI records what is drawn
// each frame (Engine.drawn) and answers a button when the frame's click lies in its rect.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object
	{
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public class GUIText : Behaviour
	{
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void DrawTexture(Rect position, Texture image) => Engine.Draw(position, null, image);
		public static void Label(Rect position, string text, GUIStyle style) => Engine.Draw(position, text, null);
		public static void Box(Rect position, string text, GUIStyle style) => Engine.Draw(position, text, null);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Engine.Draw(position, null, image);
	}
}
