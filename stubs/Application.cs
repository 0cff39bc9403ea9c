// Plain stand-in of the Unity engine: application, scene loading, resources, time, screen, log
// and the attributes the scripts carry.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// Min and max are dropped here; Unity's RangeAttribute keeps them as fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	public sealed class AsyncOperation
	{
		internal int scene;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>Handed to the host.</summary>
		public static event Action<string> URLOpened;
		public static event Action Quitting;

		/// <summary>Replaces the scene at the next frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLoad = index; }

		public static void LoadLevel(string name)
		{
			int i = Engine.SceneIndex(name);
			if (i >= 0)
				LoadLevel(i);
		}

		/// <summary>Loads once allowSceneActivation is set, then sets isDone.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingAsync = new AsyncOperation { scene = Engine.SceneIndex(name) };
			return Engine.pendingAsync;
		}

		/// <summary>
		/// Here Quit only raises Quitting and the program runs on; Unity's Quit closes the player
		/// outside the editor.
		/// </summary>
		public static void Quit() { Quitting?.Invoke(); }
		/// <summary>
		/// Only raises URLOpened; Unity opens the URL in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { URLOpened?.Invoke(url); }
	}

	/// <summary>Files under the output's Resources/ folder, and the host's prefabs under "Prefabs/".</summary>
	public static class Resources
	{
		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path.StartsWith("Prefabs/") && Engine.Prefabs.ContainsKey(path.Substring(8)))
				return Engine.BuildAsset(path.Substring(8));
			string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(Folder, path)))
				? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Folder, path)), Path.GetFileName(path) + ".*").FirstOrDefault()
				: null;
			Object o = file == null ? null : FromFile(file);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Folder, path);
			return !Directory.Exists(dir) ? new T[0]
				: Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(FromFile).OfType<T>().ToArray();
		}

		static Object FromFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".png":
					byte[] b = File.ReadAllBytes(file);
					return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) { name = name };
				case ".xml":
				case ".txt":
					return new TextAsset { name = name, text = File.ReadAllText(file) };
				default:
					return null;
			}
		}
	}

	/// <summary>A fixed step of 1/30 s a frame.</summary>
	public static class Time
	{
		public const float step = 1f / 30f;
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return step; } }
		public static float time { get { return frameCount * step; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 800;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
		/// <summary>
		/// Draws nothing; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class WWW
	{
		/// <summary>Percent-encodes the text, spaces as '+'.</summary>
		public static string EscapeURL(string s, Encoding e) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}
