// Stand-in for the Unity engine's runtime, not a rebuild: the host's side (scenes, resources, frames, input, contacts)
// and the lifecycle Unity gives scripts. No collision detection, no rendering: the host reports contacts, and a plain
// physics step moves bodies (no gravity, since nothing here holds them up).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<AudioSource> starting = new List<AudioSource>();
		internal static bool assetMode, loading;
		internal static string pendingLevel;
		internal static double time;
		static int frame;
		static List<Routine> routines = new List<Routine>();
		static List<Action> later = new List<Action>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<Object>> makers = new Dictionary<string, Func<Object>>();
		static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<int, GameObject> pressed = new Dictionary<int, GameObject>();

		public static Action<string> Output = Console.WriteLine;
		public static List<string> Log = new List<string>();
		public static List<string> Errors = new List<string>();
		public static List<string> Gui = new List<string>();
		public static Dictionary<string, object> Prefs = new Dictionary<string, object>();

		public static void Print (string line) { Log.Add(line); Output(line); }
		public static void RegisterScene (string name, Action build) { scenes[name] = build; }
		public static void RegisterResource (string name, Func<Object> make) { makers[name] = make; }
		public static void Later (Action action) { later.Add(action); }

		internal static Object Resource (string name) {
			Object o;
			if (resources.TryGetValue(name, out o)) return o;
			if (!makers.ContainsKey(name)) return null;
			assetMode = true;
			try { o = makers[name](); } finally { assetMode = false; }
			return resources[name] = o;
		}

		public static IEnumerable<GameObject> Tree (GameObject root) {
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}
		public static IEnumerable<GameObject> Objects { get { return roots.ToList().SelectMany(Tree); } }
		public static GameObject FindAny (string name) { return Objects.FirstOrDefault(g => g.name == name); }

		// Awake when an object is active for the first time, then OnEnable / OnDisable as it turns on or off.
		internal static void Wake (IEnumerable<Behaviour> list) {
			if (loading) return;
			foreach (Behaviour b in list.ToList()) {
				if (b.gameObject.asset || b.destroyed) continue;
				if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
				bool on = b.isActiveAndEnabled && b.awoken;
				if (on && !b.live) { b.live = true; Call(b, "OnEnable"); }
				else if (!on && b.live) { b.live = false; Call(b, "OnDisable"); }
			}
		}

		// Messages reach private methods by name; one taking the argument wins over one taking nothing.
		internal static void Call (Behaviour target, string name, object arg = null) {
			Type type = target.GetType();
			string key = type.FullName + "." + name + "/" + (arg == null ? "" : arg.GetType().Name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToArray();
					m = all.FirstOrDefault(x => arg != null && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
						?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
				}
				methods[key] = m;
			}
			if (m == null) return;
			try {
				object r = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)r);
			} catch (TargetInvocationException e) { Error(e.InnerException, type.Name + "." + name); }
		}

		static void Error (Exception e, string where) {
			string line = e.GetType().Name + ": " + e.Message + " (in " + where + ")";
			Errors.Add(line);
			Print("[exception] " + line);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step (Routine r) {
			r.frame = frame;
			try {
				if (!r.body.MoveNext()) { routines.Remove(r); return; }
			} catch (Exception e) { routines.Remove(r); Error(e, r.owner.GetType().Name + " coroutine"); return; }
			// Only WaitForSeconds delays a routine. Any other yielded value, whether null, an
			// end-of-frame wait or a nested routine, resumes it on the next frame after Update,
			// where Unity would wait for the end of the frame or for the nested routine to finish.
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wake = w != null ? time + w.seconds : 0;
		}

		// Instantiate: copies the whole tree; references inside it point at the copies, references outside stay.
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation) {
			GameObject root = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (GameObject g in Tree(root)) {
				map[g] = g.Copy();
				foreach (Component c in g.components) map[c] = c.Copy();
			}
			foreach (object copy in map.Values.ToList()) Remap(copy, map);
			GameObject top = (GameObject)map[root];
			top.transform.parentT = null;
			top.name = root.name + "(Clone)";
			foreach (object o in map.Values) {
				if (o is GameObject) ((GameObject)o).asset = false;
				Behaviour b = o as Behaviour;
				if (b != null) { b.awoken = b.started = b.live = false; behaviours.Add(b); }
			}
			roots.Add(top);
			if (position.HasValue) top.transform.position = position.Value;
			if (rotation.HasValue) top.transform.rotation = rotation.Value;
			Wake(top.Behaviours());
			return (Object)map[original];
		}

		static void Remap (object obj, Dictionary<object, object> map) {
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(obj, Copied(f.GetValue(obj), map));
		}

		static object Copied (object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			if (v is Object) return v;
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				map[v] = a;
				for (int i = 0; i < a.Length; i++) a.SetValue(Copied(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				map[v] = l;
				foreach (object x in (IList)v) l.Add(Copied(x, map));
				return l;
			}
			if ((v.GetType().Attributes & TypeAttributes.Serializable) != 0 && v.GetType().Assembly != typeof(object).Assembly && !(v is Delegate)) {
				object c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				map[v] = c;
				Remap(c, map);
				return c;
			}
			return v;
		}

		// Application.LoadLevel's work: the old scene goes, the named one is built and woken.
		public static void Load (string name) {
			Unload();
			Application.loadedLevelName = name;
			Print("[load] " + name);
			Action build;
			loading = true;
			try { if (scenes.TryGetValue(name, out build)) build(); } finally { loading = false; }
			Wake(behaviours);
		}

		static void Unload () {
			foreach (GameObject g in roots.ToList()) Kill(g);
			roots.Clear(); behaviours.Clear(); routines.Clear(); destroyQueue.Clear(); pressed.Clear(); starting.Clear();
		}

		static void Kill (GameObject g) {
			// OnDisable is sent, but OnDestroy never is, here or in EndOfFrame, while Unity sends
			// OnDestroy to every destroyed script.
			foreach (Behaviour b in g.Behaviours()) if (b.live) { b.live = false; Call(b, "OnDisable"); }
			foreach (GameObject x in Tree(g)) { x.destroyed = true; foreach (Component c in x.components) c.destroyed = true; }
		}

		public static void Frames (int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame () {
			frame++;
			List<Action> now = later.ToList();
			later.Clear();
			foreach (Action a in now) {
				try { a(); } catch (Exception e) { Error(e, "service answer"); }
			}
			// deltaTime is fixed at 0.02 scaled by timeScale, and FixedUpdate runs exactly once
			// per frame. Unity measures real frame time and may run FixedUpdate zero or several
			// times a frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			foreach (Behaviour b in behaviours.ToList())
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
			if (Time.timeScale > 0) {
				Run("FixedUpdate");
				Physics(Time.deltaTime);
			}
			Run("Update");
			foreach (Routine r in routines.ToList()) {
				if (!routines.Contains(r) || r.frame == frame) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (time >= r.wake - 1e-6) Step(r);
			}
			Gui.Clear();
			// OnGUI runs once per frame here. Unity calls it at least twice, for layout and
			// repaint, and again for each input event.
			Run("OnGUI");
			EndOfFrame();
		}

		static void Run (string message) {
			foreach (Behaviour b in behaviours.ToList()) if (b.started && b.isActiveAndEnabled) Call(b, message);
		}

		static void EndOfFrame () {
			foreach (Object o in destroyQueue.ToList()) {
				GameObject g = o as GameObject;
				if (g != null) {
					Kill(g);
					if (g.transform.parentT) g.transform.parentT.children.Remove(g.transform); else roots.Remove(g);
				} else {
					Component c = (Component)o;
					Behaviour b = c as Behaviour;
					if (b != null && b.live) { b.live = false; Call(b, "OnDisable"); }
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			destroyQueue.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			Input.keys.Clear();
			Input.mouseDown = false;
			foreach (Touch t in Input.touches) {
				Touch n = t;
				n.phase = TouchPhase.Stationary;
				n.deltaPosition = new Vector2();
				if (t.phase == TouchPhase.Ended) Input.touchMap.Remove(t.fingerId); else Input.touchMap[t.fingerId] = n;
			}
			foreach (AudioSource a in starting) if (a.isActiveAndEnabled) a.Play();
			starting.Clear();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		// A wheel's motor and brake torque push or slow its body along the wheel's heading, its steer angle turns the body
		// (no side slip), and its rpm follows the body's speed.
		static void Physics (float dt) {
			foreach (Rigidbody body in Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) {
				if (body.isKinematic) { body.force = body.torque = Vector3.zero; continue; }
				Transform tr = body.transform;
				Vector3 v = body.velocity + body.force * (dt / body.mass);
				WheelCollider[] wheels = body.GetComponentsInChildren<WheelCollider>().Where(w => w.attachedRigidbody == body).ToArray();
				if (wheels.Length > 0) {
					Quaternion rot = tr.rotation;
					float brake = 0, yaw = 0;
					int steered = 0;
					foreach (WheelCollider w in wheels) {
						v += rot * Quaternion.Euler(0, w.steerAngle, 0) * Vector3.forward * (w.motorTorque / w.radius * dt / body.mass);
						brake += w.brakeTorque / w.radius * dt / body.mass;
					}
					float along = Vector3.Dot(v, rot * Vector3.forward);
					along = along > 0 ? Mathf.Max(0, along - brake) : Mathf.Min(0, along + brake);
					foreach (WheelCollider w in wheels) {
						float z = (Quaternion.Inverse(rot) * (w.transform.position - tr.position)).z;
						if (w.steerAngle != 0 && z != 0) { yaw += along * Mathf.Tan(w.steerAngle * Mathf.Deg2Rad) / (2 * z); steered++; }
					}
					if (steered > 0) tr.rotation = Quaternion.Euler(0, yaw / steered * Mathf.Rad2Deg * dt, 0) * rot;
					v = tr.rotation * Vector3.forward * along + Vector3.up * v.y;
					foreach (WheelCollider w in wheels) w.rpm = along / (2 * Mathf.PI * w.radius) * 60;
				}
				body.velocity = v * Mathf.Clamp01(1 - body.drag * dt);
				body.angularVelocity = (body.angularVelocity + body.torque * (dt / body.mass)) * Mathf.Clamp01(1 - body.angularDrag * dt);
				tr.position += body.velocity * dt;
				if (body.angularVelocity.sqrMagnitude > 0) tr.rotation = Quaternion.Euler(body.angularVelocity * (Mathf.Rad2Deg * dt)) * tr.rotation;
				body.force = body.torque = Vector3.zero;
			}
		}

		// Touches also drive the mouse (finger 0), as Unity does on phones.
		public static void Touch (int id, float x, float y, GameObject press = null) {
			Touch old;
			bool known = Input.touchMap.TryGetValue(id, out old) && old.phase != TouchPhase.Ended;
			Vector2 p = new Vector2(x, y);
			Input.touchMap[id] = new Touch { fingerId = id, position = p, deltaPosition = known ? p - old.position : new Vector2(),
				phase = !known || old.phase == TouchPhase.Began ? TouchPhase.Began : TouchPhase.Moved };
			if (id == 0) {
				Input.mouse = new Vector3(x, y, 0);
				if (!Input.mouseHeld) Input.mouseDown = true;
				Input.mouseHeld = true;
			}
			// OnMouseDown goes to whichever object the host names, with no check that the touch
			// point lies over it. Unity would pick the collider under the touch.
			if (press) { pressed[id] = press; press.SendMessage("OnMouseDown"); }
		}

		public static void Lift (int id) {
			Touch t;
			if (!Input.touchMap.TryGetValue(id, out t)) return;
			t.phase = TouchPhase.Ended;
			Input.touchMap[id] = t;
			if (id == 0) Input.mouseHeld = false;
			GameObject g;
			if (pressed.TryGetValue(id, out g)) { pressed.Remove(id); if (g) g.SendMessage("OnMouseUp"); }
		}

		public static void Key (string name) { Input.keys.Add(name); }
		public static void SetAxis (string name, float value) { Input.axes[name] = value; }

		// A collision or trigger reaches the collider's object and its rigidbody's object.
		static IEnumerable<GameObject> Receivers (GameObject g, Collider c) {
			Rigidbody body = c ? c.attachedRigidbody : null;
			return body && body.gameObject != g ? new[] { g, body.gameObject } : new[] { g };
		}

		public static void Collide (GameObject a, GameObject b, float speed) {
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
			foreach (var side in new[] { new { me = a, mine = ca, other = b, theirs = cb }, new { me = b, mine = cb, other = a, theirs = ca } }) {
				Vector3 dir = (side.me.transform.position - side.other.transform.position).normalized;
				if (dir.sqrMagnitude == 0) dir = Vector3.up;
				// relativeVelocity is the given speed along the line between the two centres, and
				// the one contact point lies halfway between them. Neither is worked out from the
				// shapes, as Unity would do.
				Collision hit = new Collision { gameObject = side.other, collider = side.theirs, relativeVelocity = dir * speed,
					contacts = new[] { new ContactPoint { point = point, normal = dir, thisCollider = side.mine, otherCollider = side.theirs } } };
				foreach (GameObject r in Receivers(side.me, side.mine)) r.SendMessage("OnCollisionEnter", hit);
			}
		}

		public static void Trigger (GameObject a, GameObject b) {
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			foreach (GameObject r in Receivers(a, ca)) r.SendMessage("OnTriggerEnter", cb);
			foreach (GameObject r in Receivers(b, cb)) r.SendMessage("OnTriggerEnter", ca);
		}

		// Empties the world between tests: the engine stand-in is one static world.
		public static void Reset () {
			Unload();
			later.Clear(); pendingLevel = null; Prefs.Clear(); Log.Clear(); Errors.Clear(); Gui.Clear();
			time = 0; frame = 0; Time.timeScale = 1; AudioListener.volume = 1; Application.loadedLevelName = null;
			Input.touchMap.Clear(); Input.keys.Clear(); Input.axes.Clear(); Input.mouseHeld = Input.mouseDown = false;
			GoogleIAB.clearForTest(); PlayGameServices.signedIn = false;
		}
	}
}
