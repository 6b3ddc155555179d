/*
 * Holds the shared named actions that interactions run. The static constructor registers each
 * action in StringToAction under a fixed key, which other classes index to build interactions. An
 * action receives the interactable's own object and its target, and returns either null or an
 * Interrupt. Interaction.Release later calls that Interrupt to stop the action. Fire is the one
 * action here that returns one, StopFiring.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class InteractionTable : MonoBehaviour {

    /// <summary>
    /// Indexing a key not registered in the static constructor throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, Action> StringToAction;

    static InteractionTable()
    {
        StringToAction = new Dictionary<string, Action>();

        StringToAction.Add("None", None);

        StringToAction.Add("Examine", Examine);

        StringToAction.Add("Move", Move);

        StringToAction.Add("Fire", Fire);

        StringToAction.Add("Hack", Hack);

        StringToAction.Add("RHack", RemoteHack);
    }

    public delegate Interrupt Action(GameObject interactable, GameObject interacted);

    public delegate void Interrupt(GameObject interactable);

    //Trigger a display for examining an object
  static Interrupt Examine(GameObject obj, GameObject interacted)
  {
      // Shows the interactable's description as floating text at its position, through the main
      // camera's MouseController.
      Camera.main.GetComponent<MouseController>().UiMgr.CreateFloatingText(obj.GetComponent<AbstractInteractable>().getDescription(), obj.transform.position);
      return null;
  }

    //Trigger a move behavior
    static Interrupt Move(GameObject obj, GameObject interacted)
    {
        // Paths the acting object to the last mouse position the controller recorded; the target
        // argument is ignored.
        obj.GetComponent<PlayerBehaviorController>().PathTo(Camera.main.GetComponent<MouseController>().LastInteractedMousePosition);
        return null;
    }

    //Do nothing
    static Interrupt None(GameObject obj, GameObject interacted)
    {
        return null;
    }

    //Trigger fire
    static Interrupt Fire(GameObject obj, GameObject interacted)
    {
        obj.GetComponent<AbstractBehaviorController>().ShootWithPathing(interacted);
        return StopFiring;
    }

    static void StopFiring(GameObject obj)
    {
		Debug.Log("Done Firing");
        obj.GetComponent<AbstractBehaviorController>().StopShootingWithPathing();
    }

    //Remote hack an entity
    static Interrupt RemoteHack(GameObject obj, GameObject interacted)
    {
        // Passes both objects' GameTags, whereas Hack passes only the acting object's.
        Utils.SwitchSide(obj.GetComponent<GameTags>(), interacted.GetComponent<GameTags>());

        return null;
    }

    //Hack an entity. The hacker should only need to look at the enemy, hence this is done on itself.
    static Interrupt Hack(GameObject obj, GameObject interacted)
    {
        Utils.SwitchSide(obj.GetComponent<GameTags>());
        return null;
    }
}
