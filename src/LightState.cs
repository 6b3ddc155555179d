/*
 * Swaps a renderer between lit and unlit materials. It starts lit, and each ToggleLighting call
 * flips the flag and applies the matching material.
 */
using UnityEngine;

public class LightState : MonoBehaviour {

	public Material LitMaterial;
	public Material UnlitMaterial;
	private bool lit = true;
	
	// Use this for initialization
	void Start () {
		renderer.material = LitMaterial;
	}
	
	public bool IsLit{
		get{return lit;}
	}
	
	public void ToggleLighting(){
		lit = !lit;
		
		if(lit){
			renderer.material = LitMaterial;
		}else{
			renderer.material = UnlitMaterial;
		}
	}
}
