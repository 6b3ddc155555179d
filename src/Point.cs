/*
 * Uses the same lerp movement as Obstruction, but transition is public so a caller can tell a
 * point caught mid-path (below 1) from one that reached the end.
 */
using UnityEngine;

public class Point : MonoBehaviour {
    private float speed;
    public float transition;

	public Vector3 CurrentPosition
    {
        get {
			// Reading this advances the point, so it should be read once per frame.
			return Vector3.Lerp(start, end, transition+=0.1f * Time.deltaTime * speed); 
        
        
        }
    }
    private Vector3 currentPosition
    {
		get {
            return Vector3.Lerp(start, end, transition); 


        }
    }
    private Vector3 start;
    private Vector3 end;
    private Vector3 scoreEnd;

    public void Begin(float speed, Vector3 start, Vector3 end, Vector3 scoreEnd)
    {
        this.speed = speed;
        this.start = start;
        this.end = end;
        this.scoreEnd = scoreEnd;
    }

    public bool Done(Vector3 position)
    {
        // Squared distance 0.3 means within about 0.55 units, a wider catch than the 0.2 used by
        // Obstruction.
        if (transition > 1 || (position-currentPosition).sqrMagnitude < 0.3)
        { 
            return true;
        }
        return false;
    }
}
