// Stand-in for the UnityEngine object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain objects holding values, written from the calls that src/ makes.
// No rendering; the frames that run the scripts are in Host.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		public string name;

		public int GetInstanceID() => id;

		public static Object Instantiate(Object original) =>
			Instantiate(original, ((GameObject) original).transform.position, ((GameObject) original).transform.rotation);

		// A deep copy of the GameObject, its components (field by field) and its children, as a live root.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject) original).Copy();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			World.roots.Add(copy);
			return copy;
		}

		/// <summary>
		/// Removal waits for the next RunDue. Even after it, the reference still compares unequal
		/// to null, unlike Unity, whose Object equality reports a destroyed object as null.
		/// </summary>
		public static void Destroy(Object obj) => Destroy(obj, 0);

		public static void Destroy(Object obj, float t) => World.Later(t, () => World.Remove(obj));

		public static void DontDestroyOnLoad(Object obj) => World.kept.Add((GameObject) obj);

		internal Object Clone()
		{
			Object copy = (Object) MemberwiseClone();
			copy.id = ++lastId;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;

		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		GameObject(string name, bool live)
		{
			this.name = name;
			transform = Attach(new Transform());
			if (live)
				World.roots.Add(this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only flips the flag; no OnEnable or OnDisable is called, unlike Unity's SetActive.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new() => Attach(new T());

		T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		// Itself and its active descendants.
		public Component[] GetComponentsInChildren(Type type) =>
			World.Tree(this, true).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

		public static GameObject Find(string name) => World.Tree(null, true).FirstOrDefault(g => g.name == name);

		public static GameObject FindWithTag(string tag) => World.Tree(null, true).FirstOrDefault(g => g.tag == tag);

		// Calls that method, public or not, on each MonoBehaviour of this object that has it.
		public void SendMessage(string methodName, object value = null)
		{
			// When no script has the method, nothing happens, whereas Unity by default reports an
			// error for a message without a receiver.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				script.Call(methodName, value);
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name, false) { tag = tag, layer = layer, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(c => !(c is Transform)))
				copy.Attach(component.Copy());
			foreach (Transform child in transform.children)
			{
				Transform childCopy = child.gameObject.Copy().transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool destroyed;

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public Component GetComponent(string type) => gameObject.GetComponent(type);

		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);

		/// <summary>
		/// Fields are copied as they stand by MemberwiseClone, so a field that refers to something
		/// inside the original keeps pointing there. Unity's Instantiate redirects such references
		/// to the matching parts of the copy.
		/// </summary>
		internal virtual Component Copy() => (Component) Clone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal bool Runs => enabled && !destroyed && !gameObject.destroyed && gameObject.activeInHierarchy;

		public void Invoke(string methodName, float time) =>
			World.Later(time, () => { if (!destroyed && !gameObject.destroyed) Call(methodName, null); });

		internal void Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			if (method == null)
				return;
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	// Local position, rotation and scale under its parent; position and rotation are world values.
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition
				: parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			set => localPosition = parentTransform == null ? value
				: Vector3.Unscale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Transform parent { get => parentTransform; set => SetParent(value); }

		// Keeps the world position and rotation.
		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				World.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			else
				World.roots.Add(gameObject);
			position = worldPosition;
			rotation = worldRotation;
		}

		public Transform GetChild(int index) => children[index];

		public int childCount => children.Count;

		public void Translate(Vector3 translation) => position += rotation * translation;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 forward = worldPosition - position;
			float length = forward.magnitude;
			if (length == 0)
				return;
			float pitch = (float) (Math.Asin(-forward.y / length) * 180 / Math.PI);
			float yaw = (float) (Math.Atan2(forward.x, forward.z) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}
	}

	// The scene: its live roots, the roots kept across scene loads, and what is due later.
	static class World
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static List<(double due, Action action)> timers = new List<(double, Action)>();

		// The live objects below root (all roots when null), depth first; activeOnly skips inactive branches.
		internal static IEnumerable<GameObject> Tree(GameObject root, bool activeOnly)
		{
			Stack<GameObject> stack = new Stack<GameObject>(root == null ? Enumerable.Reverse(roots.ToList()) : new[] { root });
			while (stack.Count > 0)
			{
				GameObject next = stack.Pop();
				if (next.destroyed || (activeOnly && !next.activeSelf))
					continue;
				yield return next;
				for (int i = next.transform.children.Count - 1; i >= 0; i--)
					stack.Push(next.transform.children[i].gameObject);
			}
		}

		internal static void Later(float seconds, Action action) => timers.Add((Time.now + seconds, action));

		internal static void RunDue()
		{
			List<(double due, Action action)> due = timers.FindAll(t => t.due <= Time.now + 1e-6);
			timers.RemoveAll(t => t.due <= Time.now + 1e-6);
			foreach ((double _, Action action) in due)
				action();
		}

		internal static void Remove(Object obj)
		{
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
			else if (obj is GameObject gameObject && !gameObject.destroyed)
			{
				foreach (GameObject part in Tree(gameObject, false).ToList())
					part.destroyed = true;
				if (gameObject.transform.parentTransform != null)
					gameObject.transform.parentTransform.children.Remove(gameObject.transform);
				roots.Remove(gameObject);
				kept.Remove(gameObject);
			}
		}
	}
}
