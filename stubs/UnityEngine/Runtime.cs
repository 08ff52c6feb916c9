// Stand-in for the Unity engine's runtime services that the game's scripts call: Time,
// Application, PlayerPrefs (kept in a file beside the program), Resources (text assets beside the
// program), Input, Screen, Debug, Camera, textures, audio and colliders. The renderer and the audio
// device are not rebuilt: a camera draws nothing, and a played clip is printed by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => Engine.FrameTime;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.levelToLoad = index;
		public static void Quit() => Engine.QuitRequested = true;
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 960;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogException(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
	}

	/// <summary>Saved values, kept in PlayerPrefs.txt in the program's folder across runs.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath => Path.Combine(Application.dataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		static void Save() => File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value));

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : string.Empty;
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.txt beside the program; null when there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public enum KeyCode { None, Escape }

	/// <summary>Set by the player: the pointer, and the keys pressed and released this frame.</summary>
	public static class Input
	{
		static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly HashSet<string> up = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
		public static void PressKey(string name) { down.Add(name); up.Add(name); }
		internal static void Clear() { down.Clear(); up.Clear(); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>The box that takes taps, centred on the object, in its own units.</summary>
		public Vector3 size;
	}

	/// <summary>Puts world (0, 0) at the screen's centre, one world unit to a pixel.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 1f;
		public RenderTexture targetTexture;
		public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z);
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z);
		/// <summary>The renderer is not rebuilt: nothing is drawn.</summary>
		public void Render() { }
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Texture2D : Texture
	{
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>Reads the active render texture, which the absent renderer leaves blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) => Array.Clear(pixels);

		/// <summary>A real PNG (8-bit RGB) of the texture's pixels.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(pixels, y * width * 3, width * 3);
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[4];
			BigEndian(b, 0, data.Length);
			s.Write(b);
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte x in body)
			{
				crc ^= x;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, 0, (int)~crc);
			s.Write(b);
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	/// <summary>The audio device is not rebuilt: a played clip is printed by name unless muted.</summary>
	public class AudioSource : Behaviour
	{
		public bool mute;
		public void Stop() { }
		public void PlayOneShot(AudioClip clip)
		{
			if (!mute) Console.WriteLine("sound: " + clip?.name);
		}
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>Stand-in for Unity's event system namespace, which Quavetix imports and nothing calls.</summary>
	public class EventSystem : MonoBehaviour { }
}
