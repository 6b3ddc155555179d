/*
 * Base type whose virtual action does nothing until a subclass overrides it.
 */
using UnityEngine;

public class UI_Rad_Action_Parent
{
    public virtual void action()
    {

    }
}
