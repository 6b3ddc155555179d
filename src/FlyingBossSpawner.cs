using UnityEngine;

/// <summary>
/// No behaviour; the component has empty Start and Update.
/// </summary>
public class FlyingBossSpawner : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
