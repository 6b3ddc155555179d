using UnityEngine;

/// <summary>
/// Width of one avatar stat bar, eased toward the stat's fraction of the full bar width.
/// </summary>
public class UI_Hud_ValueBar : MonoBehaviour
{
    public enum BarTypes
    {
        Health,
        Energy,
        Shield
    }

    public tk2dTiledSprite barSprite;

    public UI_Hud_CharPanel Parent;

    public float maxValue = 10f;
    public float maxWidth;

    public BarTypes Type;

	// Use this for initialization
	void Start ()
    {
        // The authored width is the full bar width.
        maxWidth = barSprite.dimensions.x;
	}

    public void Reparent(UI_Hud_CharPanel parent)
    {
        Parent = parent;
    }
	
	// Update is called once per frame
	void Update ()
    {
        float dimX = barSprite.dimensions.x;

        if (Parent.LinkedAvatar == null)
        {
            // With no avatar linked, the bar eases toward zero width.
            dimX = Mathf.Clamp(Mathf.Lerp(dimX, 0f / maxValue * maxWidth, 0.2f), 0f, maxWidth);
            // default to 0.. we have no avatar
        }
        else if (Type == BarTypes.Health)
        {
            // return current health as fraction of total health
            dimX = Mathf.Clamp(Mathf.Lerp(dimX, ((float)Parent.LinkedAvatar.Health / (float)Parent.LinkedAvatar.MaxHealth * 10f) / maxValue * maxWidth, 0.2f), 0f, maxWidth);
        }
        else if (Type == BarTypes.Energy)
        {
            // return current energy as fraction of total energy
            dimX = Mathf.Clamp(Mathf.Lerp(dimX, ((float)Parent.LinkedAvatar.Energy / 100f * 10f) / maxValue * maxWidth, 0.2f), 0f, maxWidth);
        }
        else
        {
            // return current shield as fraction of total health
            dimX = Mathf.Clamp(Mathf.Lerp(dimX, ((float)Parent.LinkedAvatar.Shield / (float)Parent.LinkedAvatar.MaxHealth * 10f) / maxValue * maxWidth, 0.2f), 0f, maxWidth);
        }

        barSprite.dimensions = new Vector2(dimX, barSprite.dimensions.y);
	}
}
