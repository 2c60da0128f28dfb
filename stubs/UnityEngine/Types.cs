// Stand-in for the Unity engine: the plain types, services and the Android bridge that the menu's
// scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using StbImageWriteSharp;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		internal static float Clamp01(float f) { return Math.Clamp(f, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// This never returns max, since NextDouble stays below 1; the engine's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return PlayerLoop.keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static string persistentDataPath
		{
			get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "menu-data"); }
		}

		/// <summary>
		/// Prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		/// <summary>
		/// The scene is replaced at the end of the frame, as in the engine.
		/// </summary>
		public static void LoadLevel(int level) { PlayerLoop.pendingLevel = level; }

		public static void Quit() { PlayerLoop.quit = true; }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// The body is empty, so the quality level does not change here, unlike in the engine.
		/// </summary>
		public static void SetQualityLevel(int level) { }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here; the engine reports the real screen.
		/// </summary>
		public static int width = 320, height = 180;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		/// <summary>
		/// ReadPixels and Apply do nothing, so EncodeToPNG always writes a black image of the
		/// texture's size rather than the screen the engine would copy.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var stream = new MemoryStream();
			new ImageWriter().WritePng(new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, stream);
			return stream.ToArray();
		}
	}

	/// <summary>
	/// A blank placeholder: it has a name and no sound.
	/// </summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, panLevel;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop or Pause; the engine clears it when a clip ends, and no
		/// sound is made here.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }
		public void Play() { isPlaying = true; }
		/// <summary>
		/// Emit only adds to the count, which never falls, unlike the engine, where particles die
		/// away.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	public class Camera : Behaviour { }
	public class CanvasGroup : Component { }
	public class Cubemap : Object { }
	public class TouchScreenKeyboard { }

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Loads from the Resources folder beside the program: text files as TextAsset, sounds as
	/// AudioClip placeholders.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (file.EndsWith(".json") || file.EndsWith(".txt")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			return new AudioClip(Path.GetFileName(path));
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
	}

	/// <summary>
	/// Kept in PlayerPrefs.json in persistentDataPath, written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> values
		{
			get
			{
				if (_values == null)
					_values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return _values;
			}
		}

		static string get(string key) { return values.TryGetValue(key, out var v) ? v : null; }

		static void set(string key, string value)
		{
			values[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { return get(key) == null ? defaultValue : int.Parse(get(key), CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0) { return get(key) == null ? defaultValue : float.Parse(get(key), CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { set(key, value); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonConvert.SerializeObject(values));
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	/// <summary>
	/// The Android bridge: every call is printed with its arguments; an object that a call returns
	/// is named after that call.
	/// </summary>
	public class AndroidJavaObject
	{
		protected string name;

		public AndroidJavaObject(string className, params object[] args) { name = className; }

		protected T result<T>(string call)
		{
			Debug.Log(call);
			if (typeof(T) == typeof(string)) return (T)(object)call;
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call) : default(T);
		}

		public T Call<T>(string method, params object[] args) { return result<T>(name + "." + method + "(" + string.Join(", ", args) + ")"); }
		public void Call(string method, params object[] args) { result<object>(name + "." + method + "(" + string.Join(", ", args) + ")"); }
		public T CallStatic<T>(string method, params object[] args) { return Call<T>(method, args); }
		public T GetStatic<T>(string field) { return result<T>(name + "." + field); }
		public override string ToString() { return name; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
