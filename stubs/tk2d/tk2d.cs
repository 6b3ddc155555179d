// Stand-in for 2D Toolkit (tk2d): the five classes the game's scripts use. Nothing is drawn; sprite and
// text state is kept so it can be read.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color m_Color = Color.white;
	[SerializeField] Vector3 m_Scale = Vector3.one;
	[SerializeField] int m_SpriteId;
	[SerializeField] string m_SpriteName;

	public Color color { get { return m_Color; } set { m_Color = value; } }
	public Vector3 scale { get { return m_Scale; } set { m_Scale = value; } }
	public int spriteId { get { return m_SpriteId; } set { m_SpriteId = value; } }
	public string spriteName { get { return m_SpriteName; } }
	/// <summary>
	/// Only the name is kept and spriteId stays as it was; 2D Toolkit looks the name up and sets
	/// spriteId.
	/// </summary>
	public void SetSprite (string name) { m_SpriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 m_Dimensions;
	public Vector2 dimensions { get { return m_Dimensions; } set { m_Dimensions = value; } }
}

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string m_Text = "";
	[SerializeField] Color m_Color = Color.white;
	[SerializeField] Vector3 m_Scale = Vector3.one;

	public string text { get { return m_Text; } set { m_Text = value; } }
	public Color color { get { return m_Color; } set { m_Color = value; } }
	public Vector3 scale { get { return m_Scale; } set { m_Scale = value; } }
	public void Commit () { }
}

public class tk2dUICamera : MonoBehaviour { }

public class tk2dUIToggleButton : MonoBehaviour { }
