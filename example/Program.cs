// The example host: plays the engine's part, running one typed command per line of standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Commands {
	/// <summary>
	/// Only public members are reached: show lists public instance fields and properties, and
	/// static and set see only public static fields.
	/// </summary>
	const BindingFlags Inst = BindingFlags.Public | BindingFlags.Instance, Stat = BindingFlags.Public | BindingFlags.Static;
	/// <summary>
	/// Class names given to static and set are looked up only in this assembly, the one holding the
	/// game scripts, by their full names.
	/// </summary>
	static readonly Assembly game = typeof(JCar).Assembly;

	public static void Main () {
		Scenes.Register();
		// Reads until the end of input. Blank lines and lines starting with # are skipped as
		// comments.
		for (string l; (l = Console.ReadLine()) != null; ) {
			l = l.Trim();
			if (l.Length > 0 && l[0] != '#') Run(l);
		}
	}

	public static void Run (string line) {
		line = line.Trim();
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		// rest keeps everything after the command word, with its inner spaces, so names with
		// spaces survive: "show Main Camera" gives rest "Main Camera".
		string rest = line.Substring(a[0].Length).Trim();
		try {
			switch (a[0]) {
			case "load": Engine.Load(rest); break;
			case "frames": Engine.Frames(a.Length > 1 ? int.Parse(a[1]) : 1); break;
			// The arguments are finger id, x, y and an optional object name taken from the fifth
			// word on, so it may hold spaces. That object is sent OnMouseDown.
			case "touch": Engine.Touch(int.Parse(a[1]), F(a[2]), F(a[3]), a.Length > 4 ? Find(Join(a, 4)) : null); break;
			case "lift": Engine.Lift(int.Parse(a[1])); break;
			case "key": Engine.Key(rest); break;
			case "axis": Engine.SetAxis(a[1], F(a[2])); break;
			// Here each name is a single word, so collide and trigger cannot name an object whose
			// name has a space.
			case "collide": Engine.Collide(Find(a[1]), Find(a[2]), F(a[3])); break;
			case "trigger": Engine.Trigger(Find(a[1]), Find(a[2])); break;
			case "show": Show(Find(rest)); break;
			case "static":
				foreach (FieldInfo f in Class(rest).GetFields(Stat)) P(f.Name + " = " + S(f.GetValue(null)));
				break;
			case "gui": foreach (string s in Engine.Gui) P(s); break;
			case "prefs": foreach (var kv in Engine.Prefs) P(kv.Key + " = " + S(kv.Value)); break;
			case "time": P("time=" + S(Time.time) + " timeScale=" + S(Time.timeScale)); break;
			case "set": Set(a[1], Join(a, 2)); break;
			default: P("error: unknown command " + a[0]); break;
			}
		} catch (Exception e) {
			// A missing argument raises IndexOutOfRangeException and a malformed number raises
			// FormatException; both report the whole line as bad arguments. Other failures, such
			// as an unknown object or class, print their own message, and reading goes on.
			P("error: " + (e is IndexOutOfRangeException || e is FormatException ? "bad arguments: " + line : e.Message));
		}
	}

	static void P (string s) { Engine.Print(s); }
	static string Join (string[] a, int from) { return string.Join(" ", a.Skip(from)); }
	/// <summary>
	/// Parsed with the invariant culture, so 0.5 reads the same whatever the machine's locale.
	/// </summary>
	static float F (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find (string name) {
		GameObject g = Engine.FindAny(name);
		if (!g) throw new Exception("no object " + name);
		return g;
	}

	static Type Class (string name) {
		Type t = game.GetType(name);
		if (t == null) throw new Exception("no class " + name);
		return t;
	}

	static void Set (string path, string v) {
		int d = path.LastIndexOf('.');
		// The path splits at its last dot: changetexture.swipegear gives class changetexture and
		// field swipegear. A path without a dot, or a field that isn't public static, is an error.
		FieldInfo f = d < 0 ? null : Class(path.Substring(0, d)).GetField(path.Substring(d + 1), Stat);
		if (f == null) throw new Exception("no static field " + path);
		Type t = f.FieldType;
		// Enums parse by name, ignoring case. Other types go through Convert.ChangeType, so "set
		// changetexture.swipegear true" stores the bool true.
		f.SetValue(null, t.IsEnum ? Enum.Parse(t, v, true) : Convert.ChangeType(v, t, CultureInfo.InvariantCulture));
	}

	// Values as Unity's inspector reads them: floats to 3 decimals, objects by name.
	static string S (object o) {
		switch (o) {
		case null: return "null";
		case float f: return S((double)f);
		// Adding 0.0 turns a negative zero into a positive zero, so -0.0001 rounds to -0 but
		// prints as 0.
		case double d: return (Math.Round(d, 3) + 0.0).ToString(CultureInfo.InvariantCulture);
		case Vector3 v: return "(" + S(v.x) + ", " + S(v.y) + ", " + S(v.z) + ")";
		case Quaternion q: return S(q.eulerAngles);
		case Rect r: return "(" + S(r.x) + ", " + S(r.y) + ", " + S(r.width) + ", " + S(r.height) + ")";
		case Object u: return u ? u.name : "null";
		case string s: return s;
		case Array arr: return "[" + string.Join(", ", arr.Cast<object>().Select(S)) + "]";
		default: return o.ToString();
		}
	}

	/// <summary>
	/// Only these kinds are listed by show; vectors, arrays and object references are left out.
	/// </summary>
	static bool Simple (Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string); }

	static void Show (GameObject g) {
		Transform t = g.transform;
		P(g.name + ": active=" + g.activeInHierarchy + " position=" + S(t.position) + " rotation=" + S(t.eulerAngles));
		Rigidbody rb = g.rigidbody;
		if (rb) P("  Rigidbody: velocity=" + S(rb.velocity) + " isKinematic=" + rb.isKinematic);
		GUITexture gt = g.guiTexture;
		if (gt) P("  GUITexture: rect=" + S(gt.GetScreenRect()) + " alpha=" + S(gt.color.a));
		AudioSource au = g.GetComponent<AudioSource>();
		if (au) P("  AudioSource: isPlaying=" + au.isPlaying + " clip=" + S(au.clip));
		ParticleEmitter pe = g.particleEmitter;
		if (pe) P("  ParticleEmitter: minEmission=" + S(pe.minEmission) + " maxEmission=" + S(pe.maxEmission) + " emit=" + pe.emit + " emitterVelocityScale=" + S(pe.emitterVelocityScale));
		Camera c = g.camera;
		if (c) P("  Camera: fieldOfView=" + S(c.fieldOfView));
		// The game's scripts on it (GetComponentsInChildren skips inactive objects).
		foreach (Type ty in game.GetTypes()) {
			MonoBehaviour m = typeof(MonoBehaviour).IsAssignableFrom(ty) ? g.GetComponent(ty) as MonoBehaviour : null;
			// GetComponent also returns subclasses, so without the exact-type check a
			// JControlledCar would be listed a second time under JCar.
			if (!m || m.GetType() != ty) continue;
			string s = "  " + ty.Name + (m.enabled ? ":" : " (disabled):");
			foreach (FieldInfo f in ty.GetFields(Inst))
				if (Simple(f.FieldType) && f.DeclaringType.Assembly == game) s += " " + f.Name + "=" + S(f.GetValue(m));
			foreach (PropertyInfo p in ty.GetProperties(Inst)) {
				// Indexers and properties without a public getter are skipped, and a getter that
				// throws just leaves its property out.
				if (!Simple(p.PropertyType) || p.DeclaringType.Assembly != game || p.GetIndexParameters().Length > 0 || p.GetGetMethod() == null) continue;
				try { s += " " + p.Name + "=" + S(p.GetValue(m)); } catch { }
			}
			P(s);
		}
	}
}
