/*
 * Paints a translucent cube over this object to show a room's fog state: clear while Active, half
 * of Alpha once explored, full Alpha otherwise. Activate, Deactivate and Toggle change Active and
 * repaint, but do nothing while lockedState is set. EnableFog and DisableFog paint a state
 * directly and set that lock, and Release clears it and repaints from Active and ExploredRoom
 * through Commit.
 */
using UnityEngine;

public class Fog : MonoBehaviour {
	
	public float Red = 0;
	public float Green = 0;
	public float Blue = 0;
	public float Alpha = 1f;
	
	public bool ExploredRoom = false;
	
	public bool Active = false;
	
	bool lockedState = false;
	
	GameObject fog;
		
	void Awake () 
	{
		// The cube is parented with an identity local transform and unit scale, so it fills this
		// object's own scaled bounds.
		fog = GameObject.CreatePrimitive(PrimitiveType.Cube);
		fog.layer = LayerMask.NameToLayer("Background");
			
		fog.transform.parent = transform;
		fog.transform.localRotation = Quaternion.identity;
		fog.transform.localPosition = Vector3.zero;
		fog.transform.localScale = Vector3.one;
		
		fog.renderer.material.shader = Shader.Find("Transparent/Diffuse");
		
		Commit();
	}
	
	void fogExplored()
	{
		// With Alpha at 1, an explored room is drawn at alpha 0.5.
		fog.renderer.material.color = new Color(Red,Green,Blue,Alpha / 2f);
	}
	void fogUnexplored()
	{	 
		fog.renderer.material.color = new Color(Red,Green,Blue,Alpha);
	}
	void fogHide()
	{
		fog.renderer.material.color = new Color(Red,Green,Blue,0f);
	}
	
	public void Release()
	{
		lockedState = false;
		Commit();
	}
	public void EnableFog()
	{
		if(ExploredRoom)
		{
			fogExplored();
		} else {
			fogUnexplored();
		}
		
		lockedState = true;
	}
	public void DisableFog()
	{
		fogHide();
		
		lockedState = true;
	}
	public void Commit()
	{
		if(Active)
		{
			fogHide();
		} else if(!Active && ExploredRoom){
			fogExplored();
		} else if(!Active && !ExploredRoom){
			fogUnexplored();
		}
	}
	public void Activate()
	{
		if(!lockedState)
		{
			if(!Active)
			{
				fogHide();
				Active = true;
			}
		}
	}
	public void Deactivate()
	{
		if(!lockedState)
		{
			if(Active && ExploredRoom)
			{
				fogExplored();
				Active = false;
			} else if(Active && !ExploredRoom){
				fogUnexplored();
				Active = false;
			}
		}
	}
	
	public void Toggle()
	{
		if(!lockedState)
		{
			if(Active && ExploredRoom)
			{
				fogExplored();
				Active = false;
			} else if(Active && !ExploredRoom){
				fogUnexplored();
				Active = false;
			} else if(!Active){
				fogHide();
				Active = true;
			}
		}
	}
}
