// Stand-in for Unity's object model (Object, Component, Behaviour, MonoBehaviour, GameObject, Transform): only what
// this project calls. Not the engine: the lifecycle, frames and physics live in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		public override string ToString () { return name; }
		internal Object Copy () { return (Object)MemberwiseClone(); }

		public static Object Instantiate (Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy (Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
		/// <summary>
		/// Only components are searched here, so asking for GameObject or any other non-component
		/// type gives an empty array, whereas Unity's FindObjectsOfType also returns GameObjects
		/// and other loaded objects of that type.
		/// </summary>
		public static Object[] FindObjectsOfType (System.Type type) {
			return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}
		public static Object FindObjectOfType (System.Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Component GetComponent (System.Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		internal bool awoken, started, live;
		public bool enabled {
			get { return _enabled; }
			set { _enabled = value; Engine.Wake(new Behaviour[] { this }); }
		}
		public bool isActiveAndEnabled { get { return _enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StartCoroutine (string methodName) { Engine.Call(this, methodName); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool self = true, asset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			asset = Engine.assetMode;
			transform = AddComponent<Transform>();
			if (!asset) Engine.roots.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { self = value; Engine.Wake(Behaviours()); }
		public void SetActiveRecursively (bool value) {
			foreach (GameObject g in Engine.Tree(this)) g.self = value;
			Engine.Wake(Behaviours());
		}
		internal List<Behaviour> Behaviours () { return Engine.Tree(this).SelectMany(g => g.components).OfType<Behaviour>().ToList(); }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null && !asset) {
				Engine.behaviours.Add(b);
				Engine.Wake(new Behaviour[] { b });
			}
			return c;
		}
		public Component GetComponent (System.Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponentsInChildren<T> () where T : Component {
			return Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, methodName, value);
		}
		/// <summary>
		/// The whole name is compared here; Unity's GameObject.Find reads a name containing a slash
		/// as a path down the hierarchy.
		/// </summary>
		public static GameObject Find (string name) { return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public sealed class Transform : Component {
		Vector3 local;
		Quaternion localRot = Quaternion.identity;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT) parentT.children.Remove(this); else Engine.roots.Remove(gameObject);
				parentT = value;
				if (value) value.children.Add(this); else if (!gameObject.asset) Engine.roots.Add(gameObject);
				position = p;
				rotation = r;
			}
		}
		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		/// <summary>
		/// World position here ignores every parent's localScale, unlike Unity, which applies the
		/// parent's scale when converting between local and world positions.
		/// </summary>
		public Vector3 position {
			get { return parentT ? parentT.position + parentT.rotation * local : local; }
			set { local = parentT ? Quaternion.Inverse(parentT.rotation) * (value - parentT.position) : value; }
		}
		public Quaternion rotation {
			get { return parentT ? parentT.rotation * localRot : localRot; }
			set { localRot = parentT ? Quaternion.Inverse(parentT.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public void LookAt (Transform target) { LookAt(target.position); }
		public void LookAt (Vector3 point) {
			Vector3 dir = point - position;
			if (dir.sqrMagnitude > 0) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}
}
