/*
 * Moves along a straight path from start to end. Done reports when the path is past its end or the
 * object is near a given position.
 */
using UnityEngine;

public class Obstruction : MonoBehaviour {
    private float speed;
	private float transition;

    public Vector3 CurrentPosition
    {
        get {
            // Each read advances transition by 0.1 × deltaTime × speed, so read it once per frame.
            // At speed 3 the path takes about 3.3 s.
            return (Vector3.Lerp(start, end, transition+=0.1f * Time.deltaTime * speed));
        
        
        }
    }
    private Vector3 currentPosition
    {
        get
        {
            return (Vector3.Lerp(start, end, transition));


        }
    }
    private Vector3 start;
    private Vector3 end;

    public void Begin(float speed, Vector3 start, Vector3 end, Vector3 scoreEnd)
    {
        this.speed = speed;
        this.start = start;
        this.end = end;
    }

    public bool Done(Vector3 position)
    {
        // Squared distance 0.2 means within about 0.45 units.
        if (transition > 1 || (position-currentPosition).sqrMagnitude < 0.2)
        {
            return true;
        }
        return false;
    }

}
