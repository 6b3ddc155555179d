/*
 * Owns one radial context menu. Start spawns a title and a subtitle text object above the menu's
 * position and two arc sprites on it. Update spins the arcs, grows them to their resting size, and
 * fades the highlight arc with isBtnHover, which the buttons set. The buttons read their lerp
 * rates and state from here. CloseMenu tells every entry in buttons to close, then removes the
 * texts, the arcs and this object, leaving the buttons to animate out on their own.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Rad_Mgr : MonoBehaviour
{
    public UI_Rad_Mgr_Text text;
    public UI_Rad_Mgr_Text subText;
    public tk2dSprite spriteArc;
    public tk2dSprite spriteArcHilight;


    public float positionLerpRate;
    public float scaleLerpRate;
    public float alphaLerpRate;

    public List<GameObject> buttons = new List<GameObject>();

    public Rad_Mgr_State state;

    public bool isBtnHover = false;

    void Start()
    {
        text = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Mgr_Text"))).GetComponent<UI_Rad_Mgr_Text>();
        text.transform.position = transform.position + new Vector3(0f, 0.5f, 0f);
        text.targetScale = 1;

        subText = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Mgr_Text"))).GetComponent<UI_Rad_Mgr_Text>();
        subText.transform.position = transform.position + new Vector3(0f, 0.1f, 0f);
        subText.targetScale = .65f;
        // The subtitle starts fully transparent; UI_Rad_Mgr_Text raises its alpha as text arrives.
        subText.targetColor = new Color(0.2509804f, 0.7529412f, 0.8784314f, 0f);

        spriteArc = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Arc"))).GetComponent<tk2dSprite>();
        spriteArcHilight = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Arc"))).GetComponent<tk2dSprite>();
        spriteArcHilight.spriteId = 21;
        spriteArcHilight.color = new Color(1f, 1f, 1f, 0f);

        spriteArc.color = new Color(1f, 1f, 1f, 0.5f);
        spriteArc.transform.position = transform.position;
        spriteArcHilight.transform.position = transform.position;

        // Both arcs start at scale 0 and grow in Update.
        spriteArc.scale = Vector3.zero;
        spriteArcHilight.scale = Vector3.zero;
    }

    void Update()
    {
        float rotateSpeed = .1f;
        // Rotation is per frame, not scaled by frame time, so 0.1 degrees a frame is 6 degrees a
        // second at 60 fps.
        spriteArc.transform.Rotate(new Vector3(0f, 0f, 1f), rotateSpeed);
        spriteArcHilight.transform.Rotate(new Vector3(0f, 0f, 1f), rotateSpeed);

        float tempArcScale = spriteArc.scale.x;
        // The arc eases toward 0.31 at half the buttons' scale rate, and the highlight arc copies
        // the result.
        tempArcScale = Mathf.Lerp(tempArcScale, .31f, (scaleLerpRate / 2f) * (Time.deltaTime * 70f));
        spriteArc.scale = new Vector3(tempArcScale, tempArcScale, 1f);
        spriteArcHilight.scale = spriteArc.scale;

        float targetHighlightOpacity = spriteArcHilight.color.a;
        float tempTargetOpacity = 1f;
        if (!isBtnHover)
        {
            tempTargetOpacity = 0f;
        }
        targetHighlightOpacity = Mathf.Lerp(targetHighlightOpacity, tempTargetOpacity, alphaLerpRate * 3f * (Time.deltaTime * 70f));
        spriteArcHilight.color = new Color(1f, 1f, 1f, targetHighlightOpacity);

    }

    public void CloseMenu()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            // Every entry in buttons must carry a UI_Rad_ContextElem.
            buttons[i].GetComponent<UI_Rad_ContextElem>().CloseBtn();
        }

        Destroy(text.gameObject);
        Destroy(subText.gameObject);
        Destroy(spriteArc.gameObject);
        Destroy(spriteArcHilight.gameObject);

        // DestroyImmediate removes this object at once rather than at the end of the frame.
        DestroyImmediate(gameObject);
    }
    
    /// <summary>
    /// Only sets targets. Each UI_Rad_Mgr_Text fades out its old string and fades in the new one
    /// over the following frames.
    /// </summary>
    public void updateText(string targetTxt, string targetSubTxt = "")
    {
        text.targetText = targetTxt;
        subText.targetText = targetSubTxt;
    }
}
