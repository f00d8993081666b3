// Stand-in for Unity's components and services (physics bodies, GUI, audio, input, time, prefs, ...): only the members
// this project calls. Nothing is drawn or heard: what a person would see or hear is printed or shown by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, freezeRotation;
		internal Vector3 force, torque;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce (Vector3 f) { force += f; }
		public void AddForceAtPosition (Vector3 f, Vector3 at) { force += f; torque += Vector3.Cross(at - position, f); }
	}

	/// <summary>
	/// Collider can be added directly here. In Unity it is abstract, and only its shape subclasses
	/// can be added.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;
		public Rigidbody attachedRigidbody {
			get { for (Transform t = transform; t; t = t.parent) if (t.rigidbody) return t.rigidbody; return null; }
		}
	}

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle, radius = 0.5f;
		public float rpm { get; internal set; }
	}

	public struct ContactPoint {
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public class Renderer : Component { public bool enabled = true; }

	public class ParticleEmitter : Component {
		public float minEmission, maxEmission, emitterVelocityScale;
		public bool emit;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public static Camera main { get { GameObject g = Engine.Objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy); return g ? g.camera : null; } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		// Unity's rule: the transform's x and y are fractions of the screen, the pixel inset is added to them.
		public Rect GetScreenRect () {
			Vector3 p = transform.position;
			// The transform's scale is ignored here; Unity adds scale times the screen size to the
			// width and height.
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class AudioClip : Object {
		public float length = 1;
		public bool isReadyToPlay = true;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>
		/// playOnAwake starts false here, while Unity's default is true.
		/// </summary>
		public bool playOnAwake;
		float end = -1;
		public bool isPlaying { get { return Time.time < end; } }
		public void Play () { PlayOneShot(clip); }
		public void PlayOneShot (AudioClip sound) {
			end = Time.time + (sound ? sound.length : 0);
			Engine.Print("[audio] " + name + " plays " + (sound ? sound.name : "nothing") + (AudioListener.volume == 0 ? " (muted)" : ""));
		}
		// Starts at the end of the frame it turned on in, so a source hidden while the scene starts stays silent.
		void OnEnable () { if (playOnAwake) Engine.starting.Add(this); }
	}

	public static class AudioListener { public static float volume = 1; }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		internal static SortedDictionary<int, Touch> touchMap = new SortedDictionary<int, Touch>();
		internal static HashSet<string> keys = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouseHeld, mouseDown;
		internal static Vector3 mouse;
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton (int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown (string name) { return keys.Contains(name); }
		public static float GetAxis (string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static Touch[] touches { get { return touchMap.Values.ToArray(); } }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Screen { public static int width = 1280, height = 720; }

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel (string name) { Engine.pendingLevel = name; }
		public static void OpenURL (string url) { Engine.Print("[url] " + url); }
	}

	public static class PlayerPrefs {
		public static int GetInt (string key, int defaultValue = 0) { object v; return Engine.Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { object v; return Engine.Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt (string key, int value) { Engine.Prefs[key] = value; }
		public static void SetString (string key, string value) { Engine.Prefs[key] = value; }
	}

	public static class Resources {
		public static Object Load (string path) { return Engine.Resource(path); }
	}

	public static class Debug {
		public static void Log (object message) { Engine.Print("" + message); }
		public static void LogError (object message) { Engine.Print("[error] " + message); }
	}

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset();
	}

	// GUI rectangles have their origin at the top left; screen points at the bottom left.
	public static class GUI {
		public static bool Button (Rect position, Texture image, GUIStyle style) {
			Engine.Gui.Add("button " + position + " " + image);
			// This returns true on the frame a press starts inside the button and ignores the
			// style. Unity's button reports the click on release.
			return Input.mouseDown && position.Contains(new Vector2(Input.mouse.x, Screen.height - Input.mouse.y));
		}
		public static void Label (Rect position, string text, GUIStyle style) { Engine.Gui.Add("label " + position + " " + text); }
	}
}
