// Stand-in for Unity 4.6's object model (UnityEngine): Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and the attributes the scripts use. State is kept in memory; Host (Host.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent (Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Object
	{
		internal static long nextId;
		internal readonly long id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b) {
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }
		public override bool Equals (object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
		public override int GetHashCode () { return id.GetHashCode(); }
		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate (Object original) {
			return Host.Clone(original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Host.Clone(original, position, rotation);
		}

		public static void Destroy (Object obj) { Destroy(obj, 0f); }
		public static void Destroy (Object obj, float t) {
			if (obj) Host.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate (Object obj) {
			if (obj) Host.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool keepOnLoad;
		bool activeSelfValue = true;
		Transform transformValue;

		/// <summary>
		/// Any string is accepted in this stub; Unity throws when tag is set to a tag the project
		/// does not define.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") { }

		public GameObject (string name) {
			this.name = name;
			transformValue = new Transform();
			Attach(transformValue);
			Host.Register(this);
		}

		internal GameObject (string name, bool asset) {
			this.name = name;
			isAsset = asset;
			transformValue = new Transform();
			Attach(transformValue);
			if (!asset) Host.Register(this);
		}

		void Attach (Component c) {
			c.owner = this;
			components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return transformValue; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (activeSelfValue == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			// Deactivation only stops coroutines here; Unity also calls OnDisable on the scripts.
			if (wasActive && !activeInHierarchy) {
				foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true)) mb.StopAllCoroutines();
			} else if (!wasActive && activeInHierarchy && !isAsset) {
				Host.AwakeHierarchy(this);
			}
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1 }) {
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			Component c = AddComponentRaw(type);
			Host.FillSerialized(c);
			if (!isAsset) Host.Added(c);
			return c;
		}

		internal Component AddComponentRaw (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T> () {
			return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T> () {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			List<T> found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T> (GameObject go, List<T> found, bool includeInactive) {
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, found, includeInactive);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage (string methodName) { Host.Message(this, methodName); }

		public static GameObject Find (string name) {
			// The whole name is compared in this stub, unlike Unity, where a name containing '/'
			// is followed as a path through the hierarchy.
			return Host.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Host.SceneObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}

		public static GameObject CreatePrimitive (PrimitiveType type) {
			// The primitive gets an empty Mesh and no collider in this stub; Unity gives it its
			// shape's mesh and a matching collider.
			GameObject go = new GameObject(type.ToString());
			MeshFilter filter = go.AddComponent<MeshFilter>();
			filter.mesh = new Mesh();
			go.AddComponent<MeshRenderer>();
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T>(); }
		public T[] GetComponents<T> () { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		/// <summary>
		/// The setter only stores the flag here; Unity also calls OnEnable or OnDisable when the
		/// value changes.
		/// </summary>
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine (IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			routines.Add(c);
			Host.RunCoroutine(c);
			return c;
		}

		public Coroutine StartCoroutine (string methodName) {
			MethodInfo m = Host.FindMessage(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines () {
			foreach (Coroutine c in routines) c.stopped = true;
			routines.Clear();
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool stopped, done;
		internal long waitFrame;
		internal float waitUntil;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 m_LocalPosition;
		[SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] Vector3 m_LocalScale = Vector3.one;
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Quaternion rotation {
			get { return parentValue == null ? m_LocalRotation : parentValue.rotation * m_LocalRotation; }
			set { m_LocalRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentValue == null ? m_LocalScale : Vector3.Scale(parentValue.lossyScale, m_LocalScale); }
		}

		public Vector3 position {
			get { return parentValue == null ? m_LocalPosition : parentValue.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint (Vector3 local) {
			return position + rotation * Vector3.Scale(lossyScale, local);
		}

		public Vector3 InverseTransformPoint (Vector3 world) {
			Vector3 local = Quaternion.Inverse(rotation) * (world - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent {
			get { return parentValue; }
			set { SetParent(value); }
		}

		public void SetParent (Transform newParent) {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
				if (newParent.gameObject.isAsset && !gameObject.isAsset) Host.MakeAsset(gameObject);
			}
			// World position and rotation are restored but localScale is left as it was, so world
			// scale follows the new parent; Unity also adjusts the local scale to keep the world
			// scale.
			position = worldPosition;
			rotation = worldRotation;
		}

		internal void SetParentLocal (Transform newParent) {
			parentValue = newParent;
			newParent.children.Add(this);
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public IEnumerator GetEnumerator () { return children.ToList().GetEnumerator(); }

		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void Rotate (Vector3 axis, float angle) { m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); }
	}
}
