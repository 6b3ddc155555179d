/*
 * Swings a sprite's alpha along a sine wave between minAlpha and maxAlpha; with the defaults it
 * runs from 0.3 to 0.9 around 0.6, one cycle about every 2.1 seconds.
 */
using UnityEngine;

public class UI_OscillateAlpha : MonoBehaviour {

	public tk2dSprite sprite;
	public float frequency = 3f;
	
	public float minAlpha = .3f;
	public float maxAlpha = .9f;
	
	internal float alphaAmplitude;
	
	void Start () 
	{
		if(sprite == null)
		{
			sprite = this.gameObject.GetComponent<tk2dSprite>();
		}
		
		alphaAmplitude = ((maxAlpha - minAlpha) / 2f);
	}
	
	void Update () 
	{
		float alpha = minAlpha + alphaAmplitude + alphaAmplitude * Mathf.Sin (frequency * Time.time);  
		
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,alpha);
	}
}
