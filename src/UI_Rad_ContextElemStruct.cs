/*
 * Plain data holder for one context menu entry. The constructor copies its arguments into the
 * public fields and leaves the click Interaction and obj1 null when they are omitted.
 */
using UnityEngine;

/// <summary>
/// Structure to hold context elem data 
/// </summary>
public class UI_Rad_ContextElemStruct {
    public string text = "No Text";
    public string subText = "No Subtext";
    public string spriteName = string.Empty;
    public Interaction onClickScript = null;
    public GameObject obj1 = null;

    public UI_Rad_ContextElemStruct(string Text, string SubText, string SpriteName, Interaction OnClickScript = null, GameObject Obj1 = null)
    {
        text = Text;
        subText = SubText;
        spriteName = SpriteName;
        onClickScript = OnClickScript;
        obj1 = Obj1;
    }
}
