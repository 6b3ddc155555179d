/*
 * Overrides action to only log a message to the console.
 */
using UnityEngine;

public class UI_Rad_ActionAttack :UI_Rad_Action_Parent {
    public override void action()
    {
        Debug.Log("Attack function called");
    }
}
