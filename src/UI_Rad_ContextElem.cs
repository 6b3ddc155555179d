/*
 * Animates one button of the radial context menu owned by UI_Rad_Mgr. Start makes the base sprite
 * transparent, gives it a random 45-degree rotation, and spawns unparented overlay, icon and
 * highlight-icon sprites filled from the Interaction in data. While the manager is in FADE_IN,
 * Update moves, scales and fades the base sprite toward targetPos and targetScale and marks the
 * button ready once it arrives. Update then copies the base sprite's position, scale and colours
 * onto the three companion sprites. CloseBtn, called from the manager's CloseMenu, switches to a
 * fly-out-and-fade that ends by destroying all four objects.
 */
using UnityEngine;

public class UI_Rad_ContextElem : MonoBehaviour {
    public tk2dSprite sprite;
    public tk2dSprite spriteOverlay;
    public tk2dSprite spriteIcon;
    public tk2dSprite spriteIconHilight;

    public string text = "placeholder Text";
    public string subText = "subtext placeholder";

    public Vector3 targetPos;
    public float targetScale = 1;

    public UI_Rad_Mgr radMgr;

    bool overButton = false;

    public float delay = 0;

    public Vector3 centerPos;
    public float radius;
    public float angle;

    public bool isClosing = false;
    public bool isClicked = false;
    public bool isReady = false;

    public Interaction data;
	
	void Start () 
    {
        sprite = GetComponent<tk2dSprite>();

        sprite.color = new Color(1f, 1f, 1f, 0f);
        sprite.scale = new Vector3(1f, 1f, 1f);

        // The int form of RandomRange excludes its max, so this yields 0 to 270 degrees in
        // 45-degree steps.
        int chooseDirection = 45 * Random.RandomRange(0, 7);
        transform.Rotate(new Vector3(0f, 0f, 1f), chooseDirection);

        spriteOverlay = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Button_Overlay"))).GetComponent<tk2dSprite>();
        // The overlay gets the same rotation so it lines up with the base sprite; the icons stay
        // unrotated.
        spriteOverlay.transform.Rotate(new Vector3(0f, 0f, 1f), chooseDirection);

        spriteIcon = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Button_Icon"))).GetComponent<tk2dSprite>();
        spriteIconHilight = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Button_Icon"))).GetComponent<tk2dSprite>();

        // data must be assigned before Start runs. Both icon sprite names come from it, with the
        // highlight using SpriteName followed by ON.
        Debug.Log(data.SpriteName);
        spriteIcon.SetSprite(data.SpriteName);
        spriteIconHilight.SetSprite(data.SpriteName + "ON");
        // Both icons start invisible. Update later copies the base sprite's alpha to the icon and
        // the overlay's alpha to the highlight icon.
        spriteIconHilight.color = new Color(1f, 1f, 1f, 0f);
        spriteIcon.color = spriteIconHilight.color;

        text = data.Text;
        subText = data.SubText;
	}

    void OnMouseEnter()
    {
        overButton = true;

        // The text and arc highlight respond only once the button has arrived and is not closing,
        // though overButton is set regardless.
        if(!isClosing && isReady)
        {
            radMgr.updateText(text.ToUpper(), subText);
            radMgr.isBtnHover = true;
        }

    }

    void OnMouseExit()
    {
        // Exit clears the manager's text and hover flag unconditionally, even when enter did not
        // set them.
        radMgr.updateText(string.Empty, string.Empty);
        overButton = false;
        radMgr.isBtnHover = false;
    }

    void OnMouseDown()
    {
        if(isReady)
        {
            // Marking the click makes CloseBtn choose the grow-and-fade close for this button,
            // since CloseMenu below calls CloseBtn on every button, this one included.
            isClicked = true;
            // Only interactions that have an Action pass their Text and IsDirectInteraction to the
            // main camera's MouseController.
            if (data.Action != null)
            {
                Camera.main.GetComponent<MouseController>().SetInteractions(data.Text, data.IsDirectInteraction);
            }
            radMgr.CloseMenu();
        }
    }

    public void CloseBtn()
    {
        isClosing = true;

        if(!isClicked)
        {
            // The fly-out target lies 1.7 times the radius along angle. For example, radius 2 at
            // angle 0 gives an offset of (3.4, 0) from centerPos.
            float beginX = radius * 1.7f * Mathf.Cos(angle * Mathf.Deg2Rad);
            float beginY = radius * 1.7f * Mathf.Sin(angle * Mathf.Deg2Rad);

            targetPos = new Vector3(centerPos.x + beginX, centerPos.y + beginY, 1f);
            targetScale = 0;
        }
        else
        {
            // A clicked button holds for 0.1 s, then grows toward three times its scale while
            // fading out.
            delay = .1f;
            targetScale *= 3;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // delay postpones all animation and counts down by frame time in the else branch.
        if (delay <= 0)
        {
            if (!isClosing)
            {
                // Only FADE_IN moves, fades in and scales the button. In any other state the
                // button stays put and only the hover blending below runs.
                switch (radMgr.state)
                {
                    case Rad_Mgr_State.FADE_IN:
                        Vector3 tempPos = transform.position;
                        tempPos.x = Mathf.Lerp(transform.position.x, targetPos.x, radMgr.positionLerpRate * (Time.deltaTime * 70f));
                        tempPos.y = Mathf.Lerp(transform.position.y, targetPos.y, radMgr.positionLerpRate * (Time.deltaTime * 70f));
                        transform.position = tempPos;

                        float tempAlpha = sprite.color.a;
                        tempAlpha = Mathf.Lerp(tempAlpha, 1f, radMgr.alphaLerpRate * (Time.deltaTime * 70f));
                        sprite.color = new Color(1f, 1f, 1f, tempAlpha);

                        float tempScale = sprite.scale.x;
                        tempScale = Mathf.Lerp(tempScale, targetScale, radMgr.scaleLerpRate * (Time.deltaTime * 70f));
                        sprite.scale = new Vector3(tempScale, tempScale, 1f);

                        // The distance includes z. Once the button is within about one unit of its
                        // target, it counts as ready for hover and clicks.
                        if (Vector3.Distance(targetPos, transform.position) < 1.00001f)
                        {
                            isReady = true;
                        }
                        break;
                }

                // This runs after the FADE_IN scaling in the same frame, so until the button is
                // ready the sprite is also pulled toward 0.8.
                if (overButton && isReady)
                {
                    float tempBtnScale = sprite.scale.x;
                    tempBtnScale = Mathf.Lerp(tempBtnScale, 1f, radMgr.scaleLerpRate * (Time.deltaTime * 70f));
                    sprite.scale = new Vector3(tempBtnScale, tempBtnScale, 1f);
                    spriteOverlay.scale = new Vector3(tempBtnScale, tempBtnScale, 1f);

                    float tempBtnAlpha = spriteOverlay.color.a;
                    // The overlay fades in four times faster than it fades out in the branch
                    // below.
                    tempBtnAlpha = Mathf.Lerp(tempBtnAlpha, 1f, radMgr.alphaLerpRate * 4f * (Time.deltaTime * 70f));
                    spriteOverlay.color = new Color(1f, 1f, 1f, tempBtnAlpha);
                }
                else
                {
                    float tempBtnScaleN = sprite.scale.x;
                    tempBtnScaleN = Mathf.Lerp(tempBtnScaleN, 0.8f, radMgr.scaleLerpRate * (Time.deltaTime * 70f));
                    sprite.scale = new Vector3(tempBtnScaleN, tempBtnScaleN, 1f);
                    spriteOverlay.scale = new Vector3(tempBtnScaleN, tempBtnScaleN, 1f);

                    float tempBtnAlphaN = spriteOverlay.color.a;
                    tempBtnAlphaN = Mathf.Lerp(tempBtnAlphaN, 0f, radMgr.alphaLerpRate * (Time.deltaTime * 70f));
                    spriteOverlay.color = new Color(1f, 1f, 1f, tempBtnAlphaN);
                }
            }

            else
            {
                Vector3 tempPos = transform.position;
                tempPos.x = Mathf.Lerp(transform.position.x, targetPos.x, radMgr.positionLerpRate * (Time.deltaTime * 70f));
                tempPos.y = Mathf.Lerp(transform.position.y, targetPos.y, radMgr.positionLerpRate * (Time.deltaTime * 70f));
                transform.position = tempPos;

                float tempBtnScale = sprite.scale.x;
                // Scale moves at a third of the open rate while alpha falls ten times faster, so
                // alpha reaching 0.01, not the scale target, is what ends the button.
                tempBtnScale = Mathf.Lerp(tempBtnScale, targetScale, radMgr.scaleLerpRate / 3f * (Time.deltaTime * 70f));
                sprite.scale = new Vector3(tempBtnScale, tempBtnScale, 1f);

                float tempAlpha = sprite.color.a;
                tempAlpha = Mathf.Lerp(tempAlpha, 0f, radMgr.alphaLerpRate * 10f * (Time.deltaTime * 70f));
                sprite.color = new Color(1f, 1f, 1f, tempAlpha);

                spriteOverlay.color = new Color(1f, 1f, 1f, tempAlpha);

                // The companions are separate root objects, so each one is destroyed here. Destroy
                // takes effect at the end of the frame, so the copying below still runs this
                // frame.
                if (tempAlpha <= 0.01f)
                {
                    Destroy(gameObject);
                    Destroy(spriteOverlay.gameObject);
                    Destroy(spriteIcon.gameObject);
                    Destroy(spriteIconHilight.gameObject);
                }
            }

            // The companions follow the base sprite every frame. The highlight icon takes the
            // overlay's alpha, so it appears as the hover overlay fades in.
            spriteOverlay.transform.position = sprite.transform.position;
            spriteIcon.transform.position = sprite.transform.position;
            spriteIconHilight.transform.position = sprite.transform.position;

            spriteOverlay.scale = sprite.scale;
            spriteIcon.scale = sprite.scale;
            spriteIcon.color = sprite.color;
            spriteIconHilight.scale = sprite.scale;
            spriteIconHilight.color = spriteOverlay.color;
        }
        else
        {
            delay -= Time.deltaTime;
        }
    }
}
