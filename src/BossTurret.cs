/*
 * Turns this object about z every frame so it faces the object passed to SetTarget, and does
 * nothing while no target is set.
 */
using UnityEngine;

public class BossTurret : MonoBehaviour {
	private GameObject target;

	// Use this for initialization
	void Start () {
	}

	public void GetTargetPos(){
		if(target != null){
			Vector3 targetPos = target.transform.position;
			BoxCollider2D targetCollider =  target.GetComponent<BoxCollider2D>();
			if(targetCollider != null){
				targetPos = targetCollider.transform.position;
				// If the target has a BoxCollider2D, the aim point moves off the transform
				// position by half of the transform's lossyScale on each axis.
				targetPos.x += targetCollider.transform.lossyScale.x/2;
				targetPos.y += targetCollider.transform.lossyScale.y/2;
			}

			// Acos gives 0–180°, so the sign is flipped when the turret is above the aim point.
			// For example, an offset of (3, 4) gives length 5 and adjacent 3, so acos 0.6 ≈ 53.1°,
			// and z ≈ 146.1° after the fixed 93 is added below.
			float length = Vector3.Distance (this.gameObject.transform.position, targetPos);
			float adjacent = targetPos.x - this.gameObject.transform.position.x;
			double angle = System.Math.Acos (adjacent / length);
			angle *= Mathf.Rad2Deg;
			if(this.gameObject.transform.position.y > targetPos.y){
				angle = -angle;
			}
			this.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, (float)angle+93));
		}
	}

	public void SetTarget(GameObject target){
		this.target = target;
	}

	// Update is called once per frame
	void Update () {
		GetTargetPos ();
	}
}
