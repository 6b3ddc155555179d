using UnityEngine;

public class Scoreboard : MonoBehaviour {

    public LineRunnerController game;
    public tk2dTextMesh text;

	// Use this for initialization
	void Start () {
	    if (!game || !text)
        {
            Destroy(this);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Shows 0% until a point is scored, while the end screen shows 100% when no points have
        // spawned.
        text.text = "Time: " + (game.GameLength-game.time) +" | "+ ((game.score == 0 || game.points == 0) ? 0 : (game.score*100/game.points)) + "%";
        text.Commit();
	}
}
