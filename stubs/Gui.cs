// Stand-in for the Unity engine, which cannot run here: the immediate-mode GUI, the screen, input
// and textures, only as far as the game's scripts and its console start use them.
using System.Buffers.Binary;
using System.IO;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle[] customStyles;
	}

	public enum ScaleMode { StretchToFill }

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	/// <summary>Each draw is kept for the start to print; a button is clicked in the frame in which a tap lands in it.</summary>
	public static class GUI
	{
		public static GUISkin skin;

		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("label", position, text); }

		public static void DrawTexture(Rect position, Texture image) { Engine.Draw("texture", position, Name(image)); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, "image " + Name(image)); }

		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, "text " + text); }

		static bool Button(Rect position, string what)
		{
			Engine.Draw("button", position, what);
			return Input.Clicked(position);
		}

		static string Name(Texture image) { return image == null ? "(none)" : image.name; }
	}

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Positions have their origin at the bottom left, as in Unity. A press is both the mouse and one touch.</summary>
	public static class Input
	{
		static bool pressed, clicked, back;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return pressed ? 1 : 0; } }

		public static bool GetMouseButton(int button) { return pressed && button == 0; }

		public static bool GetKeyDown(KeyCode key) { return back && key == KeyCode.Escape; }

		public static Touch GetTouch(int index) { return new Touch { position = mousePosition }; }

		internal static void Set(Vector2? press, bool click, bool escape)
		{
			pressed = press.HasValue;
			clicked = click;
			back = escape;
			if (pressed) mousePosition = new Vector3(press.Value.x, Screen.height - press.Value.y, 0);
		}

		/// <summary>Whether this frame's tap lands in the rect, which is in GUI coordinates (origin top left).</summary>
		internal static bool Clicked(Rect rect)
		{
			return clicked && rect.Contains(new Vector2(mousePosition.x, Screen.height - mousePosition.y));
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
	}

	public static class Resources
	{
		/// <summary>The PNG of that name in the Resources folder beside the build, or null.</summary>
		public static Object Load(string path, System.Type systemTypeInstance)
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			byte[] head = new byte[24];
			using (FileStream stream = File.OpenRead(file)) stream.ReadExactly(head, 0, head.Length);
			// A PNG's header chunk holds the width and the height, big-endian, from byte 16.
			System.ReadOnlySpan<byte> size = head;
			return new Texture2D { name = path, width = BinaryPrimitives.ReadInt32BigEndian(size.Slice(16)), height = BinaryPrimitives.ReadInt32BigEndian(size.Slice(20)) };
		}
	}
}
