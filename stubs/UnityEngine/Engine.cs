// Stand-in for the Unity engine's static services (not rebuilt): virtual time, queued input,
// screen, application and level loading, PlayerPrefs saved to a file, Resources read from the
// copied src/Resources, the log, and the attributes and enums the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1f; }
		internal static void Korak(float dt) { realtimeSinceStartup += dt; deltaTime = dt * timeScale; time += deltaTime; }
	}

	public enum KeyCode { A = 97, E = 101, J = 106, L = 108, Q = 113, R = 114, S = 115, T = 116, W = 119, Escape = 27 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> dole = new HashSet<KeyCode>(), gore = new HashSet<KeyCode>();
		static bool pritisnut, pusten, drzi;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration = Vector3.zero;
		/// <summary>
		/// Only the left button (0) is simulated, so buttons 1 and 2 always read false in this
		/// stub, unlike Unity, which reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && pritisnut; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && pusten; }
		public static bool GetMouseButton(int button) { return button == 0 && drzi; }
		public static bool GetKeyDown(KeyCode key) { return dole.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return gore.Contains(key); }
		/// <summary>0 held or moved, 1 pressed, 2 released.</summary>
		internal static void Postavi(float x, float y, int kako)
		{
			mousePosition = new Vector3(x, y, 0);
			pritisnut = kako == 1; pusten = kako == 2; drzi = kako != 2;
		}
		internal static void Ocisti() { pritisnut = pusten = false; dole.Clear(); gore.Clear(); }
		internal static void Reset() { Ocisti(); drzi = false; mousePosition = Vector3.zero; acceleration = Vector3.zero; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

	public static class Screen
	{
		/// <summary>The device's short and long sides in pixels; the host part may change them.</summary>
		public static int ShortSide = 720, LongSide = 1280;
		static ScreenOrientation orijentacija;
		public static int sleepTimeout;
		public static int width { get { return orijentacija == ScreenOrientation.Portrait ? ShortSide : LongSide; } }
		public static int height { get { return orijentacija == ScreenOrientation.Portrait ? LongSide : ShortSide; } }
		public static ScreenOrientation orientation { get { return orijentacija; } set { orijentacija = value; } }
		internal static void Reset() { orijentacija = ScreenOrientation.Portrait; sleepTimeout = 0; ShortSide = 720; LongSide = 1280; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get; internal set; }
		/// <summary>Whether the scripts asked to quit (the stand-in only records it).</summary>
		public static bool QuitCalled { get; private set; }
		/// <summary>The level loads at the end of this frame.</summary>
		public static void LoadLevel(int index) { Debug.Log("LoadLevel " + index); Player.nivoZaUcitati = index; }
		public static void Quit() { Debug.Log("Quit"); QuitCalled = true; }
		/// <summary>Rendering is not rebuilt: writes a blank PNG of the screen size times the factor.</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int k = Math.Max(1, superSize);
			Texture2D t = new Texture2D(Screen.width * k, Screen.height * k);
			File.WriteAllBytes(filename, t.EncodeToPNG());
		}
		internal static void Reset() { targetFrameRate = -1; loadedLevel = 0; loadedLevelName = "Level0"; QuitCalled = false; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> vrednosti = new Dictionary<string, JsonElement>();
		static string Fajl { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Load()
		{
			vrednosti = File.Exists(Fajl) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Fajl)) : new Dictionary<string, JsonElement>();
		}
		/// <summary>
		/// Every Set and DeleteKey writes the file at once here, whereas Unity keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		static void Postavi(string key, object value) { vrednosti[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void Save() { File.WriteAllText(Fajl, JsonSerializer.Serialize(vrednosti)); }
		public static bool HasKey(string key) { return vrednosti.ContainsKey(key); }
		public static void DeleteKey(string key) { vrednosti.Remove(key); Save(); }
		public static void SetInt(string key, int value) { Postavi(key, value); }
		public static void SetFloat(string key, float value) { Postavi(key, value); }
		public static void SetString(string key, string value) { Postavi(key, value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			return vrednosti.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return vrednosti.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return vrednosti.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		/// <summary>Reads src/Resources copied beside the assembly: .xml/.txt as TextAsset, .png/.jpg as Texture2D; null when missing.</summary>
		public static Object Load(string path)
		{
			string osnova = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			// Only these four extensions are looked for, so a resource saved as .json, .bytes or
			// .csv gives null here, while Unity loads those as a TextAsset too.
			foreach (string ext in new[] { ".xml", ".txt" })
				if (File.Exists(osnova + ext)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(osnova + ext) };
			foreach (string ext in new[] { ".png", ".jpg" })
				if (File.Exists(osnova + ext))
				{
					Texture2D t = new Texture2D(2, 2) { name = Path.GetFileName(path) };
					t.LoadImage(File.ReadAllBytes(osnova + ext));
					return t;
				}
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public class UnityException : Exception { }

	public static class Debug
	{
		public static void Log(object message) { Zapisi(message?.ToString() ?? "Null"); }
		public static void LogError(object message) { Zapisi("Error: " + message); }
		static void Zapisi(string s) { lock (Player.Log) Player.Log.Add(s); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
