// Stand-in for the Unity player and editor: Host builds and loads scenes, runs frames (Start, FixedUpdate,
// the physics step, mouse messages, Update, coroutines, destroys, level loads) and feeds input. The example
// and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> world = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static bool building, inFrame;
		static object pendingLoad;
		internal static long frame;

		public static string LoadedLevel { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static void Reset () {
			foreach (GameObject go in world.ToArray()) DestroyNow(go);
			world.Clear();
			scenes.Clear();
			resources.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			pendingLoad = null;
			building = inFrame = false;
			frame = 0;
			LoadedLevel = null;
			QuitRequested = false;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Input.Reset();
			Physics2D.Reset();
			Screen.width = 1024;
			Screen.height = 768;
			Random.seed = 0;
		}

		public static void AddScene (string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static GameObject Asset (string name) { return new GameObject(name, true); }

		public static void AddResource (string path, Object asset) { resources[path] = asset; }
		internal static Object LoadResource (string path) { Object o; return resources.TryGetValue(path, out o) ? o : null; }

		public static void Press (KeyCode key) { Input.Queue(key, true); }
		public static void Release (KeyCode key) { Input.Queue(key, false); }
		public static void MouseAt (Vector3 screenPosition) { Input.mousePosition = screenPosition; }
		public static void MouseDown (int button) { Input.QueueMouse(button, true); }
		public static void MouseUp (int button) { Input.QueueMouse(button, false); }
		public static void Scroll (float amount) { Input.QueueScroll(amount); }
		public static void SetScreen (int width, int height) { Screen.width = width; Screen.height = height; }

		public static void Run (float seconds, float dt = 1f / 60f) {
			int frames = Mathf.CeilToInt(seconds / dt - 1e-4f);
			for (int i = 0; i < frames; i++) Step(dt);
		}

		public static void Step (float dt = 1f / 60f) {
			frame++;
			inFrame = true;
			Time.deltaTime = dt;
			Time.time += dt;
			Input.BeginFrame();

			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour mb in behaviours) {
				if (!mb.started && Live(mb) && mb.enabled) {
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in behaviours) {
				// FixedUpdate runs exactly once per step with the frame's dt; Unity runs it on its
				// fixed timestep, zero or more times per frame.
				if (mb.started && Live(mb) && mb.enabled) Call(mb, "FixedUpdate");
			}
			Physics2D.Step(dt);
			Input.MouseMessages();
			foreach (MonoBehaviour mb in behaviours) {
				if (mb.started && Live(mb) && mb.enabled) Call(mb, "Update");
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.stopped || c.done) { coroutines.Remove(c); continue; }
				if (c.waitFrame < frame && Time.time >= c.waitUntil - 1e-5f) Resume(c);
			}
			for (int i = 0; i < pendingDestroys.Count; i++) {
				KeyValuePair<Object, float> d = pendingDestroys[i];
				if (d.Value <= Time.time + 1e-5f) {
					pendingDestroys.RemoveAt(i--);
					DestroyNow(d.Key);
				}
			}
			Input.EndFrame();
			inFrame = false;
			if (pendingLoad != null) {
				object level = pendingLoad;
				pendingLoad = null;
				Load(level);
			}
		}

		static bool Live (MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

		internal static void RequestLoad (object level) {
			if (inFrame) pendingLoad = level;
			else Load(level);
		}

		static void Load (object level) {
			foreach (GameObject go in world.ToArray()) {
				if (!go.destroyed && !go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
			}
			pendingDestroys.RemoveAll(d => d.Key.destroyed);
			Physics2D.Reset();
			int index = level is int i ? i : scenes.FindIndex(s => s.Key == (string)level);
			// A name or index with no registered scene still clears the old scene and records the
			// level as loaded; Unity logs an error and keeps the current scene.
			if (index < 0 || index >= scenes.Count) {
				LoadedLevel = level.ToString();
				return;
			}
			long firstNew = Object.nextId;
			building = true;
			try {
				scenes[index].Value();
			} finally {
				building = false;
			}
			LoadedLevel = scenes[index].Key;
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.id > firstNew)) AwakeOne(mb);
		}

		internal static IEnumerable<GameObject> SceneObjects () { return world.Where(go => !go.destroyed).ToArray(); }

		internal static void Register (GameObject go) { world.Add(go); }

		internal static void Added (Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !building && c.gameObject.activeInHierarchy) AwakeOne(mb);
		}

		internal static void MakeAsset (GameObject go) {
			go.isAsset = true;
			world.Remove(go);
			foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in world) {
				if (go.destroyed) continue;
				foreach (Component c in go.components) {
					if (c is MonoBehaviour mb && !mb.destroyed) all.Add(mb);
				}
			}
			all.Sort((a, b) => a.id.CompareTo(b.id));
			return all;
		}

		internal static void AwakeHierarchy (GameObject go) {
			if (building) return;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>().OrderBy(b => b.id)) AwakeOne(mb);
		}

		static void AwakeOne (MonoBehaviour mb) {
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static MethodInfo FindMessage (Type type, string name, int parameters) {
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (messages.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsAbstract);
			}
			messages[key] = found;
			return found;
		}

		internal static void Call (MonoBehaviour mb, string name, params object[] args) {
			MethodInfo m = FindMessage(mb.GetType(), name, args.Length);
			if (m == null) return;
			object result;
			try {
				result = m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return;
			}
			// Any message that returns an IEnumerator starts a coroutine, Awake and Update
			// included; Unity does not run Awake or Update as coroutines.
			if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
		}

		/// <summary>Sends a message to every MonoBehaviour on the object, enabled or not.</summary>
		internal static void Message (GameObject go, string name, params object[] args) {
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
				if (!go.destroyed && go.activeInHierarchy) Call(mb, name, args);
			}
		}

		internal static void RunCoroutine (Coroutine c) {
			coroutines.Add(c);
			Resume(c);
		}

		static void Resume (Coroutine c) {
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.stopped) {
				c.done = true;
				c.owner.routines.Remove(c);
				return;
			}
			c.waitFrame = frame;
			// Only WaitForSeconds delays by time. Any other yielded value, including a Coroutine
			// from StartCoroutine, resumes on the next frame, whereas Unity waits for a yielded
			// Coroutine to finish.
			c.waitUntil = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		internal static void ScheduleDestroy (Object obj, float t) {
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow (Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) {
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
					c.destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				world.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				if (comp is MonoBehaviour mb) mb.StopAllCoroutines();
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		/// <summary>Instantiate: copies the object and its children, then their serialized fields.</summary>
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToArray()) {
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy) {
				foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>()) AwakeOne(mb);
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParentLocal(parent);
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				map[c] = copy.AddComponentRaw(c.GetType());
			}
			foreach (Transform child in source.transform.children) CopyHierarchy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>As Unity's serializer does, a new component's null serialized strings, arrays and lists start empty.</summary>
		internal static void FillSerialized (Component c) {
			foreach (FieldInfo f in SerializedFields(c.GetType())) {
				if (f.GetValue(c) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		static IEnumerable<FieldInfo> SerializedFields (Type type) {
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (Serializable(f.FieldType)) yield return f;
				}
			}
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool Serializable (Type type) {
			if (type.IsArray) return Plain(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Plain(type.GetGenericArguments()[0]);
			return Plain(type);
		}

		/// <summary>
		/// Fields of other types, such as custom [Serializable] classes and structs, are not
		/// copied, so Instantiate leaves them as the new component starts; Unity copies them.
		/// </summary>
		static bool Plain (Type type) {
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector2) || type == typeof(Vector3)
				|| type == typeof(Quaternion) || type == typeof(Color) || type == typeof(Color32) || typeof(Object).IsAssignableFrom(type);
		}

		static object CopyValue (object value, Dictionary<Object, Object> map) {
			if (value == null) return null;
			if (value is Object o) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value is Array array) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}
	}
}
