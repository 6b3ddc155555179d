/*
 * Sets up a three-lane runner game with lanes at y = 3, 0 and -3, and spawn, score and end points
 * at x = 10, 0 and -2. It starts the game and checks lane changes from the arrow keys and the end
 * screen once the game has run out.
 */
using UnityEngine;
using Xunit;

public class MinigameTests
{
	[Fact]
	public void J21_Minigame () {
		LineRunnerController game = null;
		SceneKit.Load("Minigame", () => {
			Host.AddResource("Obstruction", Host.Asset("Obstruction").AddComponent<Obstruction>().gameObject);
			Host.AddResource("Point", Host.Asset("Point").AddComponent<Point>().gameObject);
			game = new GameObject("LineRunner").AddComponent<LineRunnerController>();
			game.GameLength = 3;
			game.MainMenu = new GameObject("MainMenu");
			game.GameOver = new GameObject("GameOver");
			game.GameOver.SetActive(false);
			game.EndGame = new GameObject("EndGame").AddComponent<tk2dTextMesh>();
			game.Character = new GameObject("Character").AddComponent<tk2dSprite>();
			game.SpawnPoint = new GameObject[3];
			game.ScoreEndPoint = new GameObject[3];
			game.EndPoint = new GameObject[3];
			for (int lane = 0; lane < 3; lane++) {
				// Lane 0 is at y = 3, lane 1 at 0 and lane 2 at -3.
				float y = 3f - 3f * lane;
				game.SpawnPoint[lane] = new GameObject("Spawn" + lane);
				game.SpawnPoint[lane].transform.position = new Vector3(10f, y, 0f);
				game.ScoreEndPoint[lane] = new GameObject("ScoreEnd" + lane);
				game.ScoreEndPoint[lane].transform.position = new Vector3(0f, y, 0f);
				game.EndPoint[lane] = new GameObject("End" + lane);
				game.EndPoint[lane].transform.position = new Vector3(-2f, y, 0f);
			}
		});
		Host.Step();
		game.StartMinigame();
		Assert.False(game.MainMenu.activeSelf);

		// Up moves the character to the top lane within one step. Holding down for 0.3 seconds
		// brings it to the bottom lane at -3.
		Host.Press(KeyCode.UpArrow);
		Host.Step();
		Host.Release(KeyCode.UpArrow);
		Assert.Equal(3f, game.Character.transform.position.y, 3);
		Host.Run(0.3f);
		Host.Press(KeyCode.DownArrow);
		Host.Run(0.3f);
		Host.Release(KeyCode.DownArrow);
		Assert.Equal(-3f, game.Character.transform.position.y, 3);

		Host.Run(10f);
		Assert.False(game.Ingame);
		Assert.True(game.GameOver.activeSelf);
		// A win must show 85 to 100 percent of points collected, while a loss may show any
		// percentage.
		Assert.Matches(LineRunnerController.MinigameCompleted ? "^You Win!\nPoints Collected: (8[5-9]|9[0-9]|100)%" : "^You Lost.\nPoints Collected: [0-9]+%", game.EndGame.text);
	}
}
