/*
 * Fades its text in, holds it, fades it out near the end of maxLifeTime and then destroys the
 * object; currLife counts seconds since the first Update.
 */
using UnityEngine;

public class UI_FloatingText : MonoBehaviour {

	public tk2dTextMesh text;
	
	public float transitionTime = 0.5f;
	internal float currLife = 0f;
	public float maxLifeTime = 7f;
	
	public float targetAlpha = 192f/255f;
	
	void Start () 
	{
		text.color = new Color(text.color.r,text.color.g,text.color.b,0f);
	}
	
	
	void Update () 
	{
		//fade in
		if(currLife < transitionTime)
		{
			float alpha = text.color.a;
			// The blend factor grows from 0 to 1 across transitionTime; with the defaults,
			// fade-out starts after 6.5 seconds.
			alpha = Mathf.Lerp(alpha,targetAlpha,currLife / transitionTime);
			text.color = new Color(text.color.r,text.color.g,text.color.b,alpha);
		}
		//fade out
		else if(currLife > maxLifeTime - transitionTime)
		{
			float alpha = text.color.a;
			alpha = Mathf.Lerp(alpha,0f,(currLife - (maxLifeTime - transitionTime)) / transitionTime);
			text.color = new Color(text.color.r,text.color.g,text.color.b,alpha);
			
			if(currLife > maxLifeTime)
			{
				Destroy(gameObject);	
			}
		}
		
		currLife += Time.deltaTime;
	}
}
