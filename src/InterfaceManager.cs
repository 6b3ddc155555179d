/*
 * Handles the pause menu, level loads and quitting. Pausing shows the menu over a translucent
 * black quad, and Continue, MainMenu and Restart load levels using the numbers kept in Constants.
 */
using UnityEngine;
using System.Collections;

public class InterfaceManager : MonoBehaviour {
	bool paused = false;
	public GameObject PauseMenu;
	GameObject fog;

	/// <summary>
	/// Needs Constants.instance already assigned.
	/// </summary>
	void Start () {
		Constants.instance.CurrentLevel = 0;
	}
	IEnumerator Continue () {
		Application.LoadLevel(Constants.instance.LastPlayedLevel);
		Constants.instance.CurrentLevel = Constants.instance.LastPlayedLevel;
		yield break;
	}

	IEnumerator MainMenu () {
		Application.LoadLevel(0);
		Constants.instance.CurrentLevel = 0;
		yield break;
	}

	IEnumerator Exit () {
		Application.Quit();
		yield break;
	}

	void pause () {
		// The paused flag keeps repeated calls from stacking menus and fog quads.
		if(!paused)
		{
			PauseMenu.SetActive(true);
			fog = GameObject.CreatePrimitive(PrimitiveType.Quad);
			float fogWidth = Screen.width;
			float fogHeight = Screen.height;
			// The quad is scaled by the screen's pixel size, for example 1920 by 1080 units.
			fog.transform.localScale = new Vector3(1f*fogWidth,1f*fogHeight,1);
			fog.renderer.material.shader = Shader.Find("Transparent/Diffuse");
			fog.renderer.material.color = new Color(0f,0f,0f,0.3f);

			paused = true;
		}
	}

	IEnumerator Restart () {
		Application.LoadLevel(Constants.instance.LastPlayedLevel);
		yield return 0;
	}

	IEnumerator TogglePause () {
		if(paused) {
			unpause();
		} else {
			pause();
		}
		yield return 0;
	}

	void unpause () {
		if(paused) {
			PauseMenu.SetActive(false);
			paused = false;
			GameObject temp = fog;
			fog = null;
			Destroy(temp);
		}
	}
}
