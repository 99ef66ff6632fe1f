// A plain stand-in for the Unity engine, which can't be had here; it is not Unity. It holds only
// the part of Unity's API that the scripts in src/ call, so that they build and run, and at its end
// the engine side (class Engine), which does what the Unity player does: it loads scenes by name,
// calls the lifecycle methods, runs frames and coroutines, draws the immediate-mode GUI as text and
// takes clicks typed in. WWW posts over real HTTP.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace UnityEngine.UI {
	// Only so that `using UnityEngine.UI;` in src/ builds: nothing there uses its types.
	internal class UINamespace {}
}

namespace UnityEngine {
	public class MonoBehaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(routine);
		}
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// A folder inside the program's own folder, as the player's data folder is.
		public static string dataPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static string persistentDataPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Persistent"); } }
		// Takes effect after the frame.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void Quit() { Engine.Quit(); }
		public static void CancelQuit() { Engine.quitCancelled = true; }
		// Written at the end of the frame, after OnGUI.
		public static void CaptureScreenshot(string filename) { Engine.shotPath = filename; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	// Nothing is drawn here, so a texture keeps no pixels.
	public class Texture2D {
		public Texture2D(int width, int height) {}
		public void SetPixels(Color[] colors) {}
		public void Apply() {}
	}

	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter }
	public enum ScaleMode { ScaleToFit }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public bool wordWrap;
		public bool richText;
	}

	public class GUISkin {
		public GUIStyle button = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[] { new GUIStyle() };
	}

	public class GUIContent {
		public string text;
		public Texture2D image;
		public GUIContent(string text, Texture2D image) { this.text = text; this.image = image; }
	}

	public static class GUI {
		public delegate void WindowFunction(int id);
		static GUISkin current = new GUISkin();
		public static GUISkin skin {
			get { return current; }
			set { current = value ?? new GUISkin(); }
		}
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("label", text, style, false); }
		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, GUIContent content) { return Button(position, content.text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Engine.Draw("button", text, style, false); }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Engine.Draw("toggle", text, style, value); }
		// The window's function is called at once, so its contents stand in place.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			func(id);
			return clientRect;
		}
		public static void DrawTexture(Rect position, Texture2D image) {}
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) {}
	}

	public static class GUIUtility {
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {}
	}

	public static class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();
		// max is left out, as Unity's int Range does.
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
	}

	public static class PlayerPrefs {
		public static void SetString(string key, string value) { Engine.Prefs[key] = value; }
		public static string GetString(string key) {
			string value;
			return Engine.Prefs.TryGetValue(key, out value) ? value : string.Empty;
		}
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// Posts the form url-encoded and waits for the reply.
	public class WWW : IDisposable {
		public string error { get; private set; }
		public string text { get; private set; }
		public WWW(string url, WWWForm form) {
			text = string.Empty;
			try {
				using (HttpClient client = new HttpClient()) {
					HttpResponseMessage reply = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
					text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!reply.IsSuccessStatusCode) { error = (int)reply.StatusCode + " " + reply.ReasonPhrase; }
				}
			} catch (HttpRequestException e) {
				error = e.Message;
			} catch (TaskCanceledException e) {
				error = e.Message;
			}
		}
		// The reply is read whole in the constructor, so nothing is left to free.
		public void Dispose() {}
	}

	// ==== The engine side: the Unity player's own part, not Unity's API. ====
	// A drawn label, button or toggle; Number counts the buttons and toggles of a pass from 1.
	public class Drawn {
		public string Kind, Text, Caption;
		public int Number;
		public bool On;
		public Color TextColor;
	}

	public static class Engine {
		// A scene is a name and the script classes on it.
		public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>();
		public static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
		public static readonly Dictionary<string, string> Prefs = new Dictionary<string, string>();
		public static readonly List<string> Log = new List<string>();
		public static List<Drawn> Drawing = new List<Drawn>();
		public static string ScreenText = string.Empty;
		public static string SceneName;
		public static bool Stopped;
		public static bool Running { get { return coroutines.Count > 0; } }

		internal static string levelToLoad, shotPath;
		internal static bool quitCancelled;
		static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
		static List<Drawn> pass = new List<Drawn>();
		static int controls;
		static string click, nextClick;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastFrame;

		static void Report(string line) {
			Log.Add(line);
			Console.WriteLine(line);
		}

		// Starts the player on a scene.
		public static void Start(string name) {
			Stopped = false;
			nextClick = null;
			Load(name);
		}

		// Creates the scene's scripts, gives their public skins and textures plain ones as the scene
		// file would, then calls Awake on each, then Start. A name no scene has is reported, and the
		// scene stays.
		static void Load(string name) {
			Type[] types;
			if (!Scenes.TryGetValue(name, out types)) {
				Report("Scene '" + name + "' is not in the build; the scene stays.");
				return;
			}
			coroutines.Clear();
			Scripts.Clear();
			SceneName = name;
			foreach (Type t in types) {
				MonoBehaviour script = (MonoBehaviour)Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					if (f.FieldType == typeof(GUISkin)) { f.SetValue(script, new GUISkin()); }
					if (f.FieldType == typeof(Texture2D)) { f.SetValue(script, new Texture2D(1, 1)); }
				}
				Scripts.Add(script);
			}
			Send("Awake");
			Send("Start");
		}

		static void Send(string method) {
			foreach (MonoBehaviour script in Scripts.ToArray()) {
				MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				if (m != null) { m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null); }
			}
		}

		// Runs to the first yield at once; the rest goes a step a frame.
		internal static void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) { coroutines.Add(routine); }
		}

		// Update on each script, a step of each coroutine, one OnGUI pass, then the screenshot and
		// the scene change that the frame asked for.
		public static void Frame() {
			if (Stopped) { return; }
			double now = clock.Elapsed.TotalSeconds;
			Time.deltaTime = (float)(now - lastFrame);
			lastFrame = now;
			Send("Update");
			foreach (IEnumerator routine in coroutines.ToArray()) {
				if (!routine.MoveNext()) { coroutines.Remove(routine); }
			}
			Gui(delegate { Send("OnGUI"); });
			if (shotPath != null) {
				System.IO.File.WriteAllText(shotPath, ScreenText);
				shotPath = null;
			}
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		// One GUI pass: what onGui draws becomes the screen. A click given before it acts in it only.
		public static string Gui(Action onGui) {
			pass = new List<Drawn>();
			controls = 0;
			click = nextClick;
			nextClick = null;
			onGui();
			Drawing = pass;
			StringBuilder text = new StringBuilder();
			foreach (Drawn d in pass) {
				if (d.Kind == "label") { text.AppendLine(d.Caption); continue; }
				text.Append("[" + d.Number + "] ");
				if (d.Kind == "toggle") { text.Append(d.On ? "[x] " : "[ ] "); }
				text.AppendLine(d.Caption + (d.TextColor.Equals(Color.gray) ? " (grey)" : string.Empty));
			}
			ScreenText = text.ToString();
			return ScreenText;
		}

		// Clicks a button or toggle by its number on the screen, or by its caption, in the next pass.
		public static void Click(string numberOrCaption) { nextClick = numberOrCaption; }

		internal static bool Draw(string kind, string text, GUIStyle style, bool on) {
			Drawn d = new Drawn { Kind = kind, Text = text ?? string.Empty, On = on, TextColor = style.normal.textColor };
			d.Caption = Regex.Replace(d.Text, "</?(color|size|b|i)(=[^>]*)?>", string.Empty);
			pass.Add(d);
			if (kind == "label") { return false; }
			d.Number = ++controls;
			bool clicked = click != null && (click == d.Number.ToString() || click == d.Caption);
			if (clicked) {
				click = null;
				d.On = !on;
			}
			return kind == "toggle" ? d.On : clicked;
		}

		// Sends OnApplicationQuit to the scene's scripts; unless one calls CancelQuit, the engine stops.
		internal static void Quit() {
			quitCancelled = false;
			Send("OnApplicationQuit");
			if (!quitCancelled) {
				Stopped = true;
				Report("The application quits.");
			}
		}
	}
}
