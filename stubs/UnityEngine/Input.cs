// Stand-in for Unity 4.6's Input (UnityEngine): keys, mouse buttons, mouse position, scroll and the axes of
// ProjectSettings/InputManager.asset. Host queues presses and releases; each counts in the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Holds only the keys listed, numbered from 0 in this order, so casts between KeyCode and int
	/// differ from Unity, whose KeyCode has many more keys and values such as Space = 32 and A =
	/// 97.
	/// </summary>
	public enum KeyCode
	{
		None,
		Return, Space, LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		F1, F2, F3, F4
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly List<Action> queued = new List<Action>();
		static float scroll, queuedScroll;
		static Dictionary<string, Dictionary<string, string>> axes;
		static Collider2D underMouse;

		public static Vector3 mousePosition { get; internal set; }

		internal static void Reset () {
			held.Clear(); down.Clear(); up.Clear(); queued.Clear();
			for (int i = 0; i < 3; i++) mouseHeld[i] = mouseDown[i] = mouseUp[i] = false;
			scroll = queuedScroll = 0f;
			mousePosition = Vector3.zero;
			underMouse = null;
		}

		internal static void Queue (KeyCode key, bool press) {
			queued.Add(() => {
				if (press) { if (held.Add(key)) down.Add(key); }
				else if (held.Remove(key)) up.Add(key);
			});
		}

		internal static void QueueMouse (int button, bool press) {
			queued.Add(() => {
				if (press && !mouseHeld[button]) mouseDown[button] = true;
				if (!press && mouseHeld[button]) mouseUp[button] = true;
				mouseHeld[button] = press;
			});
		}

		internal static void QueueScroll (float amount) { queuedScroll += amount; }

		internal static void BeginFrame () {
			foreach (Action a in queued) a();
			queued.Clear();
			scroll = queuedScroll;
			queuedScroll = 0f;
		}

		internal static void EndFrame () {
			down.Clear(); up.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
			scroll = 0f;
		}

		/// <summary>OnMouseEnter, OnMouseExit and OnMouseDown for the collider under the mouse on the main camera.</summary>
		internal static void MouseMessages () {
			Camera cam = Camera.main;
			Collider2D hit = null;
			if (cam != null) {
				Vector2 point = cam.ScreenToWorldPoint(mousePosition);
				hit = Physics2D.CollidersAt(point).OrderBy(c => c.transform.position.z).ThenByDescending(c => c.id).FirstOrDefault();
			}
			if (underMouse != hit) {
				if (underMouse) Host.Message(underMouse.gameObject, "OnMouseExit");
				underMouse = hit;
				if (hit) Host.Message(hit.gameObject, "OnMouseEnter");
			}
			// Only OnMouseEnter, OnMouseExit and OnMouseDown are sent in this stub; Unity also
			// sends OnMouseOver, OnMouseDrag, OnMouseUp and OnMouseUpAsButton.
			if (hit && mouseDown[0]) Host.Message(hit.gameObject, "OnMouseDown");
		}

		public static KeyCode KeyFromName (string name) {
			switch (name) {
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "space": return KeyCode.Space;
				case "return": return KeyCode.Return;
				case "left ctrl": return KeyCode.LeftControl;
			}
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			KeyCode key;
			if (Enum.TryParse(name, true, out key)) return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown (string name) { return down.Contains(KeyFromName(name)); }
		public static bool GetMouseButton (int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown (int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp (int button) { return mouseUp[button]; }

		public static float GetAxis (string axisName) {
			Dictionary<string, string> axis;
			if (!Axes().TryGetValue(axisName, out axis)) throw new ArgumentException("Input Axis " + axisName + " is not setup.");
			// Mouse movement axes (type 1 with axis other than 2) give 0 in this stub, unlike
			// Unity, which gives the mouse delta.
			if (Value(axis, "type") == "1") return Value(axis, "axis") == "2" ? scroll : 0f;
			// Key axes jump straight to 1, -1 or 0 in this stub, unlike Unity's GetAxis, which
			// eases toward them using the axis gravity and sensitivity.
			if (Held(axis, "positiveButton") || Held(axis, "altPositiveButton")) return 1f;
			if (Held(axis, "negativeButton") || Held(axis, "altNegativeButton")) return -1f;
			return 0f;
		}

		static string Value (Dictionary<string, string> axis, string field) {
			string v;
			return axis.TryGetValue(field, out v) ? v : "";
		}

		static bool Held (Dictionary<string, string> axis, string field) {
			string name = Value(axis, field);
			return name != "" && held.Contains(KeyFromName(name));
		}

		static Dictionary<string, Dictionary<string, string>> Axes () {
			if (axes != null) return axes;
			axes = new Dictionary<string, Dictionary<string, string>>();
			Dictionary<string, string> current = null;
			foreach (string raw in File.ReadAllLines(ProjectSettings.Path("InputManager.asset"))) {
				string line = raw.Trim();
				if (line.StartsWith("- ")) {
					current = new Dictionary<string, string>();
					line = line.Substring(2);
				}
				int colon = line.IndexOf(':');
				if (current == null || colon < 0) continue;
				string key = line.Substring(0, colon).Trim(), value = line.Substring(colon + 1).Trim();
				current[key] = value;
				if (key == "m_Name") axes[value] = current;
			}
			return axes;
		}
	}

	static class ProjectSettings
	{
		internal static string Path (string file) { return System.IO.Path.Combine(AppContext.BaseDirectory, "ProjectSettings", file); }
	}
}
