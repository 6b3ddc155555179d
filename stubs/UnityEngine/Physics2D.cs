// Stand-in for Unity 4.6's 2D physics (UnityEngine): box and polygon colliders tested as convex polygons,
// Rigidbody2D moved by velocity and gravity with no collision response, trigger messages and the queries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		[SerializeField] bool m_IsTrigger;
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		internal virtual Vector2[] LocalPoints () { return new Vector2[0]; }

		internal Vector2[] WorldPoints () {
			return LocalPoints().Select(p => (Vector2)transform.TransformPoint(p)).ToArray();
		}

		internal bool Counts { get { return !destroyed && enabled && gameObject.activeInHierarchy && !gameObject.isAsset; } }

		internal Rigidbody2D Body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body) return body;
				}
				return null;
			}
		}

		public bool OverlapPoint (Vector2 point) { return Physics2D.Contains(WorldPoints(), point); }
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Center;
		[SerializeField] Vector2 m_Size = Vector2.one;
		public Vector2 center { get { return m_Center; } set { m_Center = value; } }
		public Vector2 size { get { return m_Size; } set { m_Size = value; } }

		internal override Vector2[] LocalPoints () {
			Vector2 h = m_Size / 2f;
			return new[] { m_Center + new Vector2(-h.x, -h.y), m_Center + new Vector2(h.x, -h.y), m_Center + new Vector2(h.x, h.y), m_Center + new Vector2(-h.x, h.y) };
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		[SerializeField] Vector2[] m_Points = new Vector2[0];
		/// <summary>
		/// The index argument is ignored and the single path is replaced, whereas Unity sets the
		/// path at that index among pathCount paths.
		/// </summary>
		public void SetPath (int index, Vector2[] points) { m_Points = points; }
		internal override Vector2[] LocalPoints () { return m_Points; }
	}

	public class Rigidbody2D : Component
	{
		[SerializeField] Vector2 m_Velocity;
		[SerializeField] float m_GravityScale = 1f;
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
		/// <summary>
		/// Force times Time.deltaTime is added straight to velocity with no mass, whereas Unity
		/// divides a force by the body's mass.
		/// </summary>
		public void AddForce (Vector2 force) { m_Velocity += force * Time.deltaTime; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		internal float fraction;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct LayerMask
	{
		static string[] names;

		public static int NameToLayer (string layerName) {
			if (names == null) {
				names = new string[32];
				names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
				foreach (string raw in File.ReadAllLines(ProjectSettings.Path("TagManager.asset"))) {
					string line = raw.Trim();
					if (!line.StartsWith("User Layer ")) continue;
					int colon = line.IndexOf(':');
					int index = int.Parse(line.Substring(11, colon - 11));
					names[index] = line.Substring(colon + 1).Trim();
				}
			}
			return Array.IndexOf(names, layerName);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Physics2D
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static readonly Dictionary<Tuple<Collider2D, Collider2D>, bool> contacts = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();

		internal static void Reset () { contacts.Clear(); }

		static List<Collider2D> Colliders () {
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in Host.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>()) {
					if (c.Counts) all.Add(c);
				}
			}
			return all;
		}

		internal static void Step (float dt) {
			foreach (GameObject go in Host.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null) continue;
				// This stub pulls 2D bodies with the 3D Physics.gravity, whereas Unity moves
				// Rigidbody2D by Physics2D.gravity.
				body.velocity += (Vector2)Physics.gravity * body.gravityScale * dt;
				go.transform.position += (Vector3)(body.velocity * dt);
			}

			List<Collider2D> all = Colliders();
			List<Vector2[]> shapes = all.Select(c => c.WorldPoints()).ToList();
			List<Rigidbody2D> bodies = all.Select(c => c.Body).ToList();
			HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					if (!all[i].isTrigger && !all[j].isTrigger) continue;
					if (bodies[i] == null && bodies[j] == null) continue;
					if (bodies[i] != null && bodies[i] == bodies[j]) continue;
					if (Overlap(shapes[i], shapes[j])) touching.Add(Tuple.Create(all[i], all[j]));
				}
			}
			foreach (Tuple<Collider2D, Collider2D> pair in contacts.Keys.ToArray()) {
				if (!pair.Item1.Counts || !pair.Item2.Counts) contacts.Remove(pair);
			}
			List<KeyValuePair<Tuple<Collider2D, Collider2D>, string>> messages = new List<KeyValuePair<Tuple<Collider2D, Collider2D>, string>>();
			foreach (Tuple<Collider2D, Collider2D> pair in touching) {
				messages.Add(new KeyValuePair<Tuple<Collider2D, Collider2D>, string>(pair, contacts.ContainsKey(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D"));
				contacts[pair] = true;
			}
			foreach (Tuple<Collider2D, Collider2D> pair in contacts.Keys.ToArray()) {
				if (touching.Contains(pair)) continue;
				contacts.Remove(pair);
				messages.Add(new KeyValuePair<Tuple<Collider2D, Collider2D>, string>(pair, "OnTriggerExit2D"));
			}
			foreach (KeyValuePair<Tuple<Collider2D, Collider2D>, string> m in messages) {
				Collider2D a = m.Key.Item1, b = m.Key.Item2;
				if (a.Counts && b.Counts) Host.Message(a.gameObject, m.Value, b);
				if (a.Counts && b.Counts) Host.Message(b.gameObject, m.Value, a);
			}
		}

		internal static IEnumerable<Collider2D> CollidersAt (Vector2 point) {
			return Colliders().Where(c => c.OverlapPoint(point));
		}

		static bool InMask (Collider2D c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		public static RaycastHit2D Linecast (Vector2 start, Vector2 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask) {
			return Cast(start, end, layerMask).FirstOrDefault();
		}

		public static RaycastHit2D[] LinecastAll (Vector2 start, Vector2 end) { return Cast(start, end, DefaultRaycastLayers).ToArray(); }

		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			return RayHits(origin, direction, distance, layerMask).FirstOrDefault();
		}

		public static RaycastHit2D[] RaycastAll (Vector2 origin, Vector2 direction) {
			return RayHits(origin, direction, Mathf.Infinity, DefaultRaycastLayers).ToArray();
		}

		static IEnumerable<RaycastHit2D> RayHits (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			if (direction.sqrMagnitude < 1e-12f) {
				return Colliders().Where(c => InMask(c, layerMask) && c.OverlapPoint(origin))
					.Select(c => new RaycastHit2D { collider = c, point = origin });
			}
			// An infinite distance becomes a 100000-unit segment here, so colliders beyond it are
			// missed, unlike Unity, whose ray has no end.
			float reach = float.IsInfinity(distance) ? 100000f : distance;
			return Cast(origin, origin + direction.normalized * reach, layerMask);
		}

		public static Collider2D[] OverlapCircleAll (Vector2 point, float radius) {
			return Colliders().Where(c => InMask(c, DefaultRaycastLayers) && CircleMeets(c.WorldPoints(), point, radius)).ToArray();
		}

		static List<RaycastHit2D> Cast (Vector2 start, Vector2 end, int layerMask) {
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders()) {
				if (!InMask(c, layerMask)) continue;
				float t;
				if (SegmentEntry(c.WorldPoints(), start, end, out t)) {
					hits.Add(new RaycastHit2D { collider = c, point = start + (end - start) * t, fraction = t });
				}
			}
			return hits.OrderBy(h => h.fraction).ToList();
		}

		// Convex polygon helpers. Points may wind either way.

		internal static bool Contains (Vector2[] poly, Vector2 p) {
			if (poly.Length < 3) return false;
			int sign = 0;
			for (int i = 0; i < poly.Length; i++) {
				Vector2 a = poly[i], b = poly[(i + 1) % poly.Length];
				float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
				if (Mathf.Abs(cross) < 1e-6f) continue;
				int s = cross > 0 ? 1 : -1;
				if (sign == 0) sign = s;
				else if (s != sign) return false;
			}
			return true;
		}

		static bool Overlap (Vector2[] a, Vector2[] b) {
			if (a.Length < 3 || b.Length < 3) return false;
			return !Separated(a, b) && !Separated(b, a);
		}

		static bool Separated (Vector2[] a, Vector2[] b) {
			for (int i = 0; i < a.Length; i++) {
				Vector2 edge = a[(i + 1) % a.Length] - a[i];
				Vector2 axis = new Vector2(-edge.y, edge.x);
				float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
				foreach (Vector2 p in a) { float d = Vector2.Dot(p, axis); minA = Math.Min(minA, d); maxA = Math.Max(maxA, d); }
				foreach (Vector2 p in b) { float d = Vector2.Dot(p, axis); minB = Math.Min(minB, d); maxB = Math.Max(maxB, d); }
				if (maxA < minB || maxB < minA) return true;
			}
			return false;
		}

		/// <summary>Cyrus-Beck clipping: the fraction along start..end where the segment enters the polygon.</summary>
		static bool SegmentEntry (Vector2[] poly, Vector2 start, Vector2 end, out float entry) {
			entry = 0f;
			if (poly.Length < 3) return false;
			if (Contains(poly, start)) return true;
			float tIn = 0f, tOut = 1f;
			Vector2 d = end - start;
			Vector2 centre = Vector2.zero;
			foreach (Vector2 p in poly) centre += p;
			centre /= poly.Length;
			for (int i = 0; i < poly.Length; i++) {
				Vector2 a = poly[i], b = poly[(i + 1) % poly.Length];
				Vector2 edge = b - a;
				Vector2 normal = new Vector2(edge.y, -edge.x);
				if (Vector2.Dot(normal, centre - a) > 0) normal = -normal;
				float num = Vector2.Dot(normal, a - start);
				float den = Vector2.Dot(normal, d);
				if (Mathf.Abs(den) < 1e-9f) {
					if (num < 0) return false;
					continue;
				}
				float t = num / den;
				if (den < 0) tIn = Math.Max(tIn, t);
				else tOut = Math.Min(tOut, t);
				if (tIn > tOut) return false;
			}
			entry = tIn;
			return true;
		}

		static bool CircleMeets (Vector2[] poly, Vector2 centre, float radius) {
			if (poly.Length < 3) return false;
			if (Contains(poly, centre)) return true;
			for (int i = 0; i < poly.Length; i++) {
				Vector2 a = poly[i], b = poly[(i + 1) % poly.Length];
				Vector2 ab = b - a;
				float t = ab.sqrMagnitude < 1e-12f ? 0f : Mathf.Clamp01(Vector2.Dot(centre - a, ab) / ab.sqrMagnitude);
				if ((a + ab * t - centre).sqrMagnitude <= radius * radius) return true;
			}
			return false;
		}
	}
}
