// Stand-in for the Unity engine (not Unity): objects, components, the hierarchy and the live objects.
// Positions and rotations are world values; a parent link only builds the hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		// False for null and for destroyed objects, as in Unity.
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>
		/// The object is removed at once. Unity's Destroy waits until the end of the current frame,
		/// so code later in the same frame here already sees it as null.
		/// </summary>
		public static void Destroy(Object o)
		{
			var go = o as GameObject;
			if (go != null) {
				foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (var c in go.components) c.destroyed = true;
				go.transform.parent = null;
				GameObject.all.Remove(go);
			} else {
				((Component)o).gameObject.components.Remove((Component)o);
			}
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Only the flag changes. Awake of a newly active object runs at the next RunFrame, while
		/// Unity calls Awake and OnEnable inside SetActive.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			var b = c as Behaviour;
			if (b != null && activeInHierarchy) b.Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var c in components) if (c is T) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			var found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			foreach (var c in components) if (c is T) found.Add((T)c);
			foreach (var child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		// Calls the method of that name, public or private, on every script of this object.
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently. Unity's SendMessage, with its
			// default options, logs an error when nothing receives it.
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour) Application.Call((Behaviour)c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;

		internal void Wake()
		{
			if (awoken) return;
			awoken = true;
			Application.Call(this, "Awake");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Application.Call(this, methodName);
		}

		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Application.Call(this, methodName)); }

		public void StartCoroutine(IEnumerator routine) { Application.Run(this, routine); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentLink;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent {
			get { return parentLink; }
			set {
				if (parentLink != null) parentLink.children.Remove(this);
				parentLink = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }

		public void Translate(Vector3 translation) { position += rotation * translation; }

		// The angle is in radians.
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
