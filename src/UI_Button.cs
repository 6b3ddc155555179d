/*
 * Eases a hover-highlighted button each frame. The base sprite's grey level, the text colour and
 * the highlight alpha move toward hover or default targets set by mouse enter and exit, and a
 * click drops the hover state.
 */
using UnityEngine;

public class UI_Button : MonoBehaviour {

	public tk2dSprite btnBase;
	public tk2dSprite btnHilight;
	public tk2dTextMesh btnText;
	
	bool isHover;
	public float brDefault = 0.7f;
	public float brHover = 1f;
	
	public Color colTextDefault = Color.gray;
	public Color colTextHover = Color.white;

	void Start () {		
		btnHilight.color = new Color(1f,1f,1f,0f);
	}
	
	void Update () 
	{
		float target = brDefault;
		if(isHover)
		{
			target = brHover;	
		}
		
		// The grey level is read back from the red channel because all three channels are kept
		// equal; from 0.7 toward 1, one frame gives 0.76.
		float curr = btnBase.color.r;
		curr = Mathf.Lerp(curr,target,0.2f);
		
		btnBase.color = new Color(curr,curr,curr,1f);
		
		
		//text color
		Color textTarget = colTextDefault;
		if(isHover)
			textTarget = colTextHover;
		
		Color currCol = btnText.color;
		currCol = Color.Lerp(currCol,textTarget,0.1f);
		
		btnText.color = currCol;
		
		float targetAlpha = 0f;
		if(isHover)
			targetAlpha = 1f;
		
		float currAlpha = btnHilight.color.a;
		currAlpha = Mathf.Lerp(currAlpha,targetAlpha,0.06f);
		
		btnHilight.color = new Color(btnHilight.color.r,btnHilight.color.g,btnHilight.color.b,currAlpha);
	}
	
	void OnMouseEnter()
	{
		isHover = true;	
	}
	
	void OnMouseExit()
	{
		isHover = false;
	}
	
	void OnMouseDown()
	{
		isHover = false;	
	}
}
