/*
 * Tiles the texture by the object's scale over XScale and YScale; a 4-by-2 object with scales 2
 * and 1 tiles 2 by 2.
 */
using UnityEngine;

public class Tile : MonoBehaviour
{
	public float XScale = 1;
	public float YScale = 1;

	// Use this for initialization
	public void Start()
	{
		Vector2 TextureRepeat = renderer.material.mainTextureScale;
		TextureRepeat.x = transform.localScale.x /  XScale ;
		TextureRepeat.y = transform.localScale.y / YScale;
		
		renderer.material.mainTextureScale = TextureRepeat;
	}
}
