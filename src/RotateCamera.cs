/*
 * Sweeps the object back and forth about z between two end angles at a fixed 20 degrees per
 * second, and rebuilds a one-triangle view-cone mesh every frame. The cone's apex is at the local
 * origin, and its two edges sit at plus and minus FOV/2, each MaxDistance long unless a raycast
 * against the Terrain layer hits sooner. The same triangle becomes the PolygonCollider2D path.
 * Pause freezes the sweep and recolours the cone to alertColor; Go restores searchingColor and
 * resumes, and the colour is applied at the next mesh rebuild.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
	// Standard colors.
	private static Color searchingColor = new Color(86f/255f, 249f/255f, 86f/255f, 0.6f);
	private static Color alertColor = new Color(0.37719297f, 37f/255f, 37f/255f, 0.6f);	
	
	public float RotateAngle = 45.0f;
	public float FOV = 30.0f;
	public float MaxDistance = 10.0f;
	public float Speed = 1f;
	public bool ReverseDirection = false;
	
	private Quaternion quat = Quaternion.identity;	
	private bool paused = false;
	private bool direction = false;
	private Color currentColor = searchingColor;	
	private float startAngle;

	public void Pause()
	{
		currentColor = alertColor;
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		ColorMesh(mesh);
		GetComponent<MeshFilter>().mesh = mesh;
		paused = true;
	}
	
	public void Go()
	{
		currentColor = searchingColor;
		paused = false;
	}
	
	void Start()
	{
		startAngle = gameObject.transform.localEulerAngles.z;
		// Quaternion euler angles come back in the range 0 to 360. With startAngle 90 and
		// RotateAngle 45 this gives 135, so a reversed sweep runs between 90 and 135; startAngle
		// 10 unreversed gives a lower end of 325.
		quat.eulerAngles = new Vector3(0,0,startAngle+RotateAngle);
		if(!ReverseDirection)
		{
			// After Start, RotateAngle and startAngle hold the two absolute end angles of the
			// sweep, not the offset; unreversed, the sweep runs RotateAngle below the start.
			quat.eulerAngles = new Vector3(0,0,startAngle-RotateAngle);
			// For startAngle 90 and RotateAngle 45, the upper end becomes 90 here and the lower
			// end 45 below.
			RotateAngle = startAngle;
			startAngle = quat.eulerAngles.z;
		}
		else
		{
			RotateAngle = quat.eulerAngles.z;
		}
		GetComponent<MeshRenderer>().material = new Material(Shader.Find("Custom/VertexColor"));
		GetComponent<MeshFilter>().mesh = new Mesh();
		UpdateMesh();
	}
	
		
	// Update is called once per frame
	void Update()
	{
		float curAngle = gameObject.transform.localEulerAngles.z;
		if(!paused)
		{
			if(!direction)
			{
				// Moving toward RotateAngle, being within 1 degree counts as arrival. An
				// unreversed camera starts at RotateAngle, so its first frame flips straight to
				// heading down.
				if(Mathf.Abs(curAngle-RotateAngle) < 1)
				{
					direction = !direction;
				}
				else
				{
				gameObject.transform.localEulerAngles = new Vector3(
					    gameObject.transform.localEulerAngles.x,
					    gameObject.transform.localEulerAngles.y,
					    curAngle + 20*Time.deltaTime );
				}
			}
			else
			{
				if(Mathf.Abs(curAngle-startAngle) < 1)
				{
					direction = !direction;
				}
				else
				{
					gameObject.transform.localEulerAngles = new Vector3(
					    gameObject.transform.localEulerAngles.x,
					    gameObject.transform.localEulerAngles.y,
					    curAngle - 20*Time.deltaTime );
				}
			}
			
			UpdateMesh();
		}
	}
	
	private void UpdateMesh()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		
		Vector3[] vertices = GetMeshPoints();
		
		int[] triangles = new int[]
		{
			0, 1, 2
		};
			
		mesh.vertices = vertices;
		ColorMesh( mesh );
		mesh.triangles = triangles;
		
		Vector2[] uvMap = new Vector2[vertices.Length];
		for( int i = 0; i < uvMap.Length; ++i )
		{
			uvMap[i] = new Vector2( vertices[i].x, vertices[i].y );
		}
		mesh.uv = uvMap;
		
		mesh.RecalculateNormals();
		Vector3[] normals = mesh.normals;
		for( int i = 0; i < normals.Length; ++i )
		{
			normals[i] = -normals[i];
		}
		mesh.normals = normals;
		
		mesh.RecalculateBounds();
		mesh.Optimize();
		
		PolygonCollider2D col = GetComponent<PolygonCollider2D>();
		Vector2[] points = new Vector2[3];
		for( int i = 0; i < 3; ++i )
		{
			// The collider path uses the same local points, so raycast-shortened edges also shrink
			// the detection area.
			points[i] = vertices[i];
		}
		col.SetPath( 0, points );
	}
	
	private void ColorMesh( Mesh mesh )
	{
		Color[] colors = new Color[3];
		colors[0] = colors[1] = colors[2] = currentColor;
		
		mesh.colors = colors;
	}
	
	private Vector3[] GetMeshPoints()
	{
		 // use sin and cos to get the x and y coords for the triangles points.
		Vector3[] points = new Vector3[3];
		points[0] = new Vector3(0, 0, 0);
		// Local points ignore rotation because the transform rotates the mesh; with FOV 30 and
		// MaxDistance 10 this edge lies near (9.66, -2.59).
		points[1] = new Vector2(
								Mathf.Cos(-FOV/2 * Mathf.Deg2Rad),
								Mathf.Sin(-FOV/2 * Mathf.Deg2Rad)) * MaxDistance;
		points[2] = new Vector2(
								Mathf.Cos(FOV/2 * Mathf.Deg2Rad),
								Mathf.Sin(FOV/2 * Mathf.Deg2Rad)) * MaxDistance;
		
		// first we need to test for collision with a raycast on the points.
		Vector2 leftPoint = new Vector2(
		Mathf.Cos(((-FOV/2 + transform.eulerAngles.z) * Mathf.Deg2Rad)),
		Mathf.Sin(((-FOV/2 + transform.eulerAngles.z) * Mathf.Deg2Rad)));
		// The ray follows the world angle of the same edge, so a hit 4 units away rescales this
		// edge to length 4.
		RaycastHit2D result = Physics2D.Raycast(transform.position, leftPoint, MaxDistance, 1 << LayerMask.NameToLayer("Terrain"));
		if(result)
		{
			float distance = (result.point - new Vector2(transform.position.x, transform.position.y)).magnitude;
			points[1].Normalize();
			points[1] *= distance;
		}
		
		Vector2 rightPoint = new Vector2(
		Mathf.Cos(((FOV/2 + transform.eulerAngles.z) * Mathf.Deg2Rad)),
		Mathf.Sin(((FOV/2 + transform.eulerAngles.z) * Mathf.Deg2Rad)));
		result = Physics2D.Raycast(transform.position, rightPoint, MaxDistance, 1 << LayerMask.NameToLayer("Terrain"));
		if(result)
		{
			float distance = (result.point - new Vector2(transform.position.x, transform.position.y)).magnitude;
			points[2].Normalize();
			points[2] *= distance;
		}

		return points;
	}

}
