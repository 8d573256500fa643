// Stand-in for the Unity engine (not Unity's code): the components, assets, values and services the game's scripts use.
// Nothing is drawn or played: components keep their values so the Player and the tests can read them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color magenta => new Color(1, 0, 1, 1);
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class TextAsset : Object { public string text; }

	public class WaitForSeconds
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class GUITexture : Behaviour { public Texture texture; public Rect pixelInset; }
	public class GUIText : Behaviour { public string text; public Color color = Color.white; public Vector2 pixelOffset; public int fontSize; }
	public class TextMesh : Component { public string text; }
	public class AudioSource : Behaviour { public bool mute, loop, isPlaying; public AudioClip clip; public void Play() { isPlaying = true; } }

	public class Animator : Behaviour
	{
		public List<string> played { get; } = new List<string>();
		public void Play(string stateName) { played.Add(stateName); }
	}

	public enum DepthTextureMode { None }
	public enum RenderingPath { Forward }
	public enum CameraClearFlags { SolidColor }

	public class Camera : Behaviour
	{
		public Rect rect;
		public float depth, fieldOfView, farClipPlane, nearClipPlane;
		public int cullingMask;
		public DepthTextureMode depthTextureMode;
		public Color backgroundColor;
		public RenderingPath renderingPath;
		public CameraClearFlags clearFlags;
		public bool useOcclusionCulling;
	}

	public static class Screen
	{
		public static int width = 320, height = 480;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool down, up;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		/// <summary>A touch at (x, y): pressed for one frame, released in the next.</summary>
		public static void Touch(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			down = true; Engine.Frame();
			up = true; Engine.Frame();
		}
	}

	public class GUIStyleState { public Color textColor; }
	public class GUIStyle { public int fontSize; public GUIStyleState normal = new GUIStyleState(); }

	public static class GUI
	{
		/// <summary>Text the Player types into the IMGUI text field; the next TextField call takes it.</summary>
		public static string typed;
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (typed == null) return text;
			var t = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			return t;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Output("" + message);
		public static void LogError(object message) => Engine.Output("Error: " + message);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Engine.Output("OpenURL: " + url);
	}

	public static class SystemInfo
	{
		/// <summary>The device's OS; the setting UNITY_OPERATING_SYSTEM, else a phone's.</summary>
		public static string operatingSystem = Environment.GetEnvironmentVariable("UNITY_OPERATING_SYSTEM") ?? "Android OS 14 / API-34";
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// A seed yields System.Random's sequence, not the one Unity gives for the same seed.
		/// </summary>
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		/// <summary>
		/// Never reaches max, since NextDouble stays below 1, while Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	/// <summary>Keeps its keys in one JSON file: the setting UNITY_PLAYERPREFS, else player.prefs.json in the working folder.</summary>
	public static class PlayerPrefs
	{
		public static string FilePath = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "player.prefs.json";

		static Dictionary<string, string> Read() => File.Exists(FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

		public static string GetString(string key) => Read().TryGetValue(key, out var v) ? v : "";

		public static void SetString(string key, string value)
		{
			var d = Read();
			if (value == null) d.Remove(key); else d[key] = value;
			// Writes the file on every set, where Unity keeps changes until Save or quit.
			File.WriteAllText(FilePath, JsonSerializer.Serialize(d));
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	/// <summary>A request handed to the server stand-in that the host sets in Server, in this process; no network.</summary>
	public class WWW : IDisposable
	{
		public static Func<string, Dictionary<string, string>, string> Server;
		public string text, error;
		public WWW(string url, WWWForm form)
		{
			// The reply is in place when the constructor returns, where Unity's WWW finishes later
			// and has to be waited for.
			if (Server == null) error = "Cannot connect to destination host";
			else text = Server(url, form.fields);
		}
		public void Dispose() { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; public Color color = Color.black; }
	public class Image : Behaviour { public Sprite sprite; }
	public class InputField : Behaviour { public string text = ""; }
}
