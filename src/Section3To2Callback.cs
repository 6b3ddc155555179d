/*
 * Sets the next level-2 state from the starting section: section 1 leads to Boss and section 2 to
 * Survival, the reverse of Section3To1Callback.
 */
using UnityEngine;

public class Section3To2Callback : AbstractLevelChangeCallback {
    public override void Do() {
        int starting = Level2State.instance.StartingSection;
        if (starting == 1) {
            Level2State.instance.State = Level2State.States.Boss;
        }
        else if (starting == 2) {
            Level2State.instance.State = Level2State.States.Survival;
        }
    }
}
