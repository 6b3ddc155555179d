/*
 * Drives one HUD character panel that slides in from the left, lights up on hover and selection,
 * and brightens or dims its sprites and three value bars. Start records the rest, selected and
 * hidden x positions and parks the panel hidden. After a delay, Update blends the lights, position
 * and brightness each frame toward targets chosen from the hover and select flags. A click toggles
 * selection, which also adds or removes an outline on the linked avatar through MouseController.
 */
using UnityEngine;

public class UI_Hud_CharPanel : MonoBehaviour
{
    public tk2dSprite basePanel;
    public tk2dSprite portrait;

    public tk2dSprite lightSmall;
    public tk2dSprite lightLarge;

    public UI_Hud_ValueBar healthBar;
    public UI_Hud_ValueBar energyBar;
    public UI_Hud_ValueBar shieldBar;

    public Avatar LinkedAvatar;

    bool isHover = false;
    bool isSelect = false;

    float xHide;
    float xDefault;
    float xSelect;
    float yDefault;

    public float delay = 0;

	// Use this for initialization
	void Start ()
    {
        xDefault = transform.localPosition.x;
        // A selected panel sits 0.7 units right of rest and a hidden one 2.5 units left. For
        // example, rest x 1 gives select 1.7 and hide -1.5.
        xSelect = xDefault + .7f;
        xHide = xDefault - 2.5f;
        yDefault = transform.localPosition.y;

        transform.localPosition = new Vector3(xHide, yDefault, transform.localPosition.z);

        // Adds to any inspector value, so a delay of 0.5 keeps the panel hidden for 2.3 seconds
        // before it starts animating.
        delay += 1.8f;

        // Each bar looks up LinkedAvatar through the parent given here.
        healthBar.Reparent(this);
        energyBar.Reparent(this);
        shieldBar.Reparent(this);
	}

    public void Link(Avatar newLink)
    {
        LinkedAvatar = newLink;
    }

    public void Select()
    {
        // Uses LinkedAvatar.gameObject, so Link must have been called first.
        MouseController.AddOutline(LinkedAvatar.gameObject);

        isSelect = true;
    }

    public void Deselect()
    {
        MouseController.RemoveOutline(LinkedAvatar.gameObject);

        isSelect = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if(delay <= 0)
        {
            float lightSmallAlpha = lightSmall.color.a;
            float lightSmallTarget;

            float xBase;
            float targetBrightness;

            if (isHover)
            {
                lightSmallTarget = 1f;
                targetBrightness = 0.7f;
        	}
            else
            {
                lightSmallTarget = 0f;
                targetBrightness = 0.4f;
            }

            // Selection overrides hover's targets for the small light and brightness. A panel that
            // is both hovered and selected ends at small light 0.4 and brightness 1.
            if (isSelect)
            {
                lightSmallTarget = 0.4f;
                xBase = xSelect;
                targetBrightness = 1f;
            }
            else
            {
                xBase = xDefault;
            }

            // Multiplying by deltaTime * 70 scales the blend by frame time. At 60 fps the factor
            // is about 0.117 per frame; at 70 fps it is exactly 0.1.
            lightSmallAlpha = Mathf.Lerp(lightSmallAlpha, lightSmallTarget, 0.1f * (Time.deltaTime * 70f));
            lightSmall.color = new Color(1f, 1f, 1f, lightSmallAlpha);

            float lightLargeAlpha = lightLarge.color.a;
            float lightLargeTarget;

            if (isSelect)
            {
                lightLargeTarget = 0.7f;
            }
            else
            {
                lightLargeTarget = 0f;
            }

            lightLargeAlpha = Mathf.Lerp(lightLargeAlpha, lightLargeTarget, 0.1f * (Time.deltaTime * 70f));
            lightLarge.color = new Color(1f, 1f, 1f, lightLargeAlpha);

            // The panel slides back to its hidden x whenever there is no linked avatar or the
            // avatar is inactive in the hierarchy.
            float xPos = Mathf.Lerp(transform.localPosition.x, LinkedAvatar != null && LinkedAvatar.gameObject.activeInHierarchy ? xBase : xHide, 0.1f * (Time.deltaTime * 70f));
            transform.localPosition = new Vector3(xPos, yDefault, transform.localPosition.z);

            // The current brightness is read back from the panel's red channel, because all five
            // sprites share one grey value.
            float brightness = basePanel.color.r;
            brightness = Mathf.Lerp(brightness, targetBrightness, 0.2f * (Time.deltaTime * 70f));
            Color brightnessColor = new Color(brightness, brightness, brightness, 1f);

            basePanel.color = brightnessColor;
            portrait.color = brightnessColor;
            healthBar.barSprite.color = brightnessColor;
            energyBar.barSprite.color = brightnessColor;
            shieldBar.barSprite.color = brightnessColor;
        }
        else
        {
            delay -= Time.deltaTime;
        }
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
        if(isSelect)
        {
            Deselect();
        }
        else
        {
            Select();
        }
    }
}
