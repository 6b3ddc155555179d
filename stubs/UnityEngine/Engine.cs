// Stand-in for the rest of Unity 4.6 that the scripts touch (UnityEngine): Time, Application, Resources,
// Debug, Screen, Camera, renderers, materials, meshes, Animator, audio and Gizmos. Nothing is drawn or
// heard: state is kept so the game's logic can be run and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static void LoadLevel (int index) { Host.RequestLoad(index); }
		public static void LoadLevel (string name) { Host.RequestLoad(name); }
		public static void Quit () { Host.QuitRequested = true; }
	}

	public static class Resources
	{
		public static Object Load (string path) { return Host.LoadResource(path); }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log (object message) { Console.Out.WriteLine(message); }
		public static void LogError (object message) { Console.Error.WriteLine(message); }
		public static void LogException (Exception exception) { Console.Error.WriteLine(exception); }
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine (Vector3 from, Vector3 to) { }
		public static void DrawWireSphere (Vector3 center, float radius) { }
		public static void DrawCube (Vector3 center, Vector3 size) { }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		static IEnumerable<Camera> Enabled () {
			return Host.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Camera>()).Where(c => c.enabled);
		}

		public static Camera main { get { return Enabled().FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera[] allCameras { get { return Enabled().ToArray(); } }

		/// <summary>
		/// The camera is always treated as orthographic and its rotation is ignored, whereas
		/// Unity's Camera uses its projection and full transform.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToViewportPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f, ((p.y - c.y) / orthographicSize + 1f) / 2f, p.z - c.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name returns a new shader here; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureScale = Vector2.one;

		public Material (Shader shader) { this.shader = shader; }

		/// <summary>
		/// Colors set here are stored separately, so SetColor("_Color", c) leaves color unchanged;
		/// in Unity both name the same property.
		/// </summary>
		public void SetColor (string propertyName, Color value) { colors[propertyName] = value; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] int m_SortingOrder;
		[NonSerialized] Material ownMaterial;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		/// <summary>The renderer's own material, made on first use.</summary>
		public Material material {
			get { return ownMaterial ?? (ownMaterial = new Material(Shader.Find("Default"))); }
			set { ownMaterial = value; }
		}

		/// <summary>
		/// The box is the transform's absolute lossy scale around its position, not the extent of
		/// drawn geometry as in Unity.
		/// </summary>
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Color m_Color = Color.white;
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];

		public void Clear () {
			vertices = new Vector3[0];
			triangles = new int[0];
			colors = new Color[0];
			uv = new Vector2[0];
			normals = new Vector3[0];
		}

		public void RecalculateNormals () {
			Vector3[] result = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a);
				result[triangles[i]] += n;
				result[triangles[i + 1]] += n;
				result[triangles[i + 2]] += n;
			}
			normals = result.Select(n => n.normalized).ToArray();
		}

		public void RecalculateBounds () { }
		public void Optimize () { }
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly List<string> triggers = new List<string>();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool b; return bools.TryGetValue(name, out b) && b; }
		public void SetTrigger (string name) { triggers.Add(name); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop; in Unity it turns false when a non-looping clip
		/// finishes.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { oneShots.Add(clip); }
	}
}

namespace UnityEngine.UI
{
	// Unity's UI namespace; the scripts import it but use none of its types.
	internal static class Namespace { }
}
