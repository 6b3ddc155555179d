/*
 * Moves a menu cursor with the up and down keys, wrapping over yPositions, and eases this object
 * toward the selected y plus 1.2. By index, Return loads scene 1, opens the minigame, or quits.
 * While the minigame is open, menu input stops until it reports Done and the mouse is clicked.
 */
using UnityEngine;

public class Title_Mgr : MonoBehaviour
{
	public float[] yPositions;

	public LineRunnerController Minigame;
	private bool minigame;

	public int currSelection = 0;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (!minigame)
		{
			//cursor navigation
			if (Input.GetKeyDown("up"))
			{
				currSelection--;
			}
			
			//cursor navigation
			if (Input.GetKeyDown("down"))
			{
				currSelection++;
			}
			
			// With three entries, down from index 2 wraps to 0, and up from 0 wraps to 2.
			if (currSelection >= yPositions.Length)
			{
				currSelection = 0;
			}
			else if (currSelection < 0)
			{
				currSelection = yPositions.Length - 1;
			}
			
			//select current
			if (Input.GetKeyDown("return"))
			{
				switch (currSelection)
				{
				    case 0:
						Application.LoadLevel(1);
					break;
				    case 1:
						Debug.Log("options");
						Minigame.gameObject.SetActive(true);
						Minigame.Done = false;
						minigame = true;
					break;
					case 2:
						Debug.Log("exit");
				        Application.Quit();
					break;
					 default:
					break;
				
				}
			}
			
			float y = transform.position.y;
			
			// At 60 frames per second this closes about 8 percent of the gap each frame.
			y = Mathf.Lerp(y, yPositions[currSelection]+1.2f, 5 * Time.deltaTime);
			
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
		else if (Minigame.Done && Input.GetMouseButtonDown(0))
		{
			Minigame.gameObject.SetActive(false);
			minigame = false;
		}

	}
}
