/*
 * Sets the next level-2 state from the starting section. Section 1 leads to Survival and section 2
 * to Boss; any other section leaves it unchanged.
 */
using UnityEngine;

public class Section3To1Callback : AbstractLevelChangeCallback {
    public override void Do() {
        int starting = Level2State.instance.StartingSection;
        if (starting == 1) {
            Level2State.instance.State = Level2State.States.Survival;
        }
        else if (starting == 2) {
            Level2State.instance.State = Level2State.States.Boss;
        }
    }
}
