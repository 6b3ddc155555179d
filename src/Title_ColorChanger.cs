/*
 * Pulses a sprite between unlitColor and litColor. Each fade lasts transitionTime, then the lit
 * colour holds for onTime and the unlit colour for offTime before the next fade.
 */
using UnityEngine;

public class Title_ColorChanger : MonoBehaviour
{

	public tk2dSprite sprite;
	
	public Color unlitColor;
	public Color litColor;
	internal bool isOn = false;
	internal bool isDelay = false;

	internal float currTime = 0;
	internal float currDelayTime = 0;
	
	internal float transitionTime = 0.5f;
	internal float onTime = 1.5f;
	internal float offTime = 0.5f;
	
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if (!isDelay)
		{
			currTime += Time.deltaTime;
			
			// The final fade frame's ratio can exceed 1; Color.Lerp clamps it, so the fade ends
			// exactly on the target colour.
			if (currTime > transitionTime) isDelay = true;
			
			if (isOn)
			{
				sprite.color = Color.Lerp(litColor, unlitColor, (currTime / transitionTime));
			}
			else
			{
				sprite.color = Color.Lerp(unlitColor, litColor, (currTime / transitionTime));
			}
		}
		else
		{
			currDelayTime += Time.deltaTime;
			
			if (isOn)
			{
				if (currDelayTime >= offTime)
				{
					currDelayTime = 0;
					currTime = 0;
					isOn = false;
					isDelay = false;
				}
			}
			else
			{
				if (currDelayTime >= onTime)
				{
					currDelayTime = 0;
					currTime = 0;
					isOn = true;
					isDelay = false;
				}
			}
		}
	}
}
