/*
 * Draws an editor gizmo cube in the R, G, B, A colour at the object's position, half as wide as
 * its BoxCollider2D.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class InvisibleBoxColliderGizmo : MonoBehaviour
{
	public float R;
	public float G;
	public float B;
	public float A = 1;
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(R,G,B,A);
		Vector2 size = ((BoxCollider2D)collider2D).size;
		size.x /= 2;
		Gizmos.DrawCube(transform.position, size);
	}
}
