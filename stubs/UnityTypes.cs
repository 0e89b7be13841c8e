// Stand-in for the Unity engine: values, time, input, sound, animation, physics, GUI, resources,
// saved preferences and the application, with only the members that src/ and these stubs call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Equality is exact, unlike Unity's Vector3 ==, which treats vectors within a tiny distance as
	/// equal.
	/// </summary>
	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 zero { get { return default; } }

		/// <summary>
		/// Floats print in full default format, unlike Unity, which rounds each to a fixed number
		/// of decimals.
		/// </summary>
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float length = MathF.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			if (length <= maxDistanceDelta || length == 0)
				return target;
			float k = maxDistanceDelta / length;
			return new Vector3 (current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
		}
	}

	// Kept as Euler angles, which is all that is asked of it here.
	public record struct Quaternion (Vector3 eulerAngles)
	{
		public static Quaternion identity { get { return default; } }

		public static Quaternion Euler (float x, float y, float z) { return new Quaternion (new Vector3 (x, y, z)); }
	}

	public record struct Color (float r, float g, float b, float a);

	public record struct Rect (float x, float y, float width, float height)
	{
		public bool Contains (Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }

		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size, unlike Unity, which reports the actual screen or window.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode key;

		public static bool GetKeyDown (KeyCode k) { return k != KeyCode.None && k == key; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float playedAt = float.MinValue;

		public bool isPlaying { get { return clip != null && Time.time < playedAt + clip.length; } }

		public void Play () { playedAt = Time.time; }

		public void Stop () { playedAt = float.MinValue; }

		/// <summary>
		/// An empty body: nothing plays, unlike Unity, where the clip sounds alongside the source's
		/// current one.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale) { }

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public int layer;
		public float speed = 1;
	}

	// Plays one state at a time, which is what the scripts here look at.
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string name] { get { return states.GetValueOrDefault (name); } }

		public void AddClip (AnimationClip clip, string newName) { states [newName] = new AnimationState { name = newName }; }

		public bool Play (string animation)
		{
			if (!states.ContainsKey (animation))
				return false;
			// A clip never ends here: it stays playing until Stop or another Play, unlike Unity,
			// where a clip that does not loop stops at its end.
			playing = animation;
			return true;
		}

		public void Stop () { playing = null; }

		public bool IsPlaying (string name) { return name != null && name == playing; }

		public IEnumerator GetEnumerator () { return states.Values.ToArray ().GetEnumerator (); }

		internal override Component Clone ()
		{
			Animation a = (Animation)base.Clone ();
			a.states = states.Values.ToDictionary (s => s.name, s => new AnimationState { name = s.name, layer = s.layer, speed = s.speed });
			return a;
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool freezeRotation;
		/// <summary>
		/// Nothing moves the body or applies gravity, unlike Unity's physics; velocity changes only
		/// when set or through AddForce.
		/// </summary>
		public Vector3 velocity;

		// A body of mass 1.
		public void AddForce (Vector3 force, ForceMode mode)
		{
			float k = mode == ForceMode.Impulse ? 1 : Time.deltaTime;
			velocity += new Vector3 (force.x * k, force.y * k, force.z * k);
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	// Keeps what it drew in the frame for the host; a tapped point presses the first button holding it.
	public static class GUI
	{
		public class Drawn
		{
			public string kind, text, style, texture;
			public Rect rect;
			public float alpha;

			public override string ToString ()
			{
				return kind + " (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") \"" + text + "\" style " + style + " texture " + texture + " alpha " + alpha;
			}
		}

		public static List<Drawn> drawn = new List<Drawn> ();
		public static GUISkin skin;
		public static Color color = new Color (1, 1, 1, 1);
		public static int depth;
		internal static Vector3? tap;

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Draw ("button", position, text, style, null);
			if (tap == null || !position.Contains (tap.Value))
				return false;
			tap = null;
			return true;
		}

		public static void Label (Rect position, string text, GUIStyle style) { Draw ("label", position, text, style, null); }

		public static void DrawTexture (Rect position, Texture image) { Draw ("texture", position, null, null, image); }

		static void Draw (string kind, Rect rect, string text, GUIStyle style, Texture image)
		{
			drawn.Add (new Drawn { kind = kind, rect = rect, text = text, style = style?.name, texture = image?.name, alpha = color.a });
		}
	}

	public static class Resources
	{
		// An asset is a file of that name, any extension, under Resources beside the program.
		public static Object Load (string path, Type systemTypeInstance)
		{
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists (dir) || Directory.GetFiles (dir, path + ".*").Length == 0)
				return null;
			Object asset = (Object)Activator.CreateInstance (systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}

	// Save writes the values to a file beside the program, read back at the next start.
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.json");
		static readonly Dictionary<string, string> values = File.Exists (file)
			? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (file)) : new Dictionary<string, string> ();

		/// <summary>
		/// Values reach the file only through Save, unlike Unity, which also writes them on quit.
		/// </summary>
		public static void SetString (string key, string value) { values [key] = value; }

		public static string GetString (string key) { return values.GetValueOrDefault (key, ""); }

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static void DeleteAll () { values.Clear (); }

		public static void Save () { File.WriteAllText (file, JsonSerializer.Serialize (values)); }
	}

	public static class Application
	{
		// The scenes in the build, by index; the host names them.
		public static string[] levels = new string[0];
		public static int loadedLevel;
		internal static string requested;

		public static void LoadLevel (string name) { requested = name; }

		public static void LoadLevel (int index) { requested = levels [index]; }

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0 }

	// The device's busy indicator: nothing to show here.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) { }

		public static void StartActivityIndicator () { }
	}

	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}

namespace UnityEngine.UI
{
	// levelHandler and GeneratePoints name this namespace.
	internal class Placeholder { }
}
