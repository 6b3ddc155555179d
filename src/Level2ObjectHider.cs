/*
 * Shows only the object group for the current level-2 visit. On Start it reads the Level2State
 * singleton and activates one of FirstVisit, BossVisit or SurvivalVisit. It deactivates the other
 * two groups first.
 */
using UnityEngine;

public class Level2ObjectHider : MonoBehaviour {

    public GameObject[] FirstVisit;
    public GameObject[] BossVisit;
    public GameObject[] SurvivalVisit;

    public void Start() {
        // Level2State.instance must exist by now; that component assigns it in Awake.
        Hide(Level2State.instance.State);
    }

    public void Hide(Level2State.States state) {
        // The other groups are turned off before the chosen one is turned on, so an object listed
        // in two groups ends up active.
        if(state == Level2State.States.First) {
            SetBoss(false);
            SetSurvival(false);
            SetFirst(true);
        }
        else if(state == Level2State.States.Boss) {
            SetFirst(false);
            SetSurvival(false);
            SetBoss(true);
        }
        else if(state == Level2State.States.Survival) {
            SetFirst(false);
            SetBoss(false);
            SetSurvival(true);
        }
    }

    public void SetFirst(bool val) {
        foreach(GameObject o in FirstVisit) {
            o.SetActive(val);
        }
    }

    public void SetBoss(bool val) {
        foreach (GameObject o in BossVisit) {
            o.SetActive(val);
        }
    }

    public void SetSurvival(bool val) {
        foreach (GameObject o in SurvivalVisit) {
            o.SetActive(val);
        }
    }
}
