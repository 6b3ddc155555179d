/*
 * Objective that shows a LineRunnerController minigame on Init and completes once the minigame
 * reports Done, switching the camera Zoom status on entry and on exit.
 */
using UnityEngine;

public class MinigameObjective : AbstractObjective
{
    public LineRunnerController game;

    public override void Init()
    {
        if (Camera.main.GetComponent<Zoom>())
        {
            Camera.main.GetComponent<Zoom>().Status(new bool[] { false, false, true });
        }
        // Clears Done left over from any earlier win before showing the game.
        game.Done = false;
        game.gameObject.SetActive(true);
    }
   
    public override bool IsObjectiveComplete()
    {
        if (game != null)
        {
            if (game.Done)
            {
                isComplete = true;
                if (Camera.main.GetComponent<Zoom>())
                {
                    // Passes the inverse of the flags set in Init.
                    Camera.main.GetComponent<Zoom>().Status(new bool[] { true, true, false });
                }
            }
        }
        return isComplete;
    }
}
