/*
 * Runs a three-lane dodge-and-collect minigame. StartMinigame starts a coroutine that spawns Point
 * and Obstruction prefabs along lanes, Update moves them and the player sprite, and StopMinigame
 * shows the result and tears everything down. Spawned objects are tracked only in
 * currentObstructions and currentPoints, and each is taken out of its list before being destroyed.
 * A round is lost by touching an obstruction or by collecting under 85% of points. A win sets
 * Done, and the next click then hides the whole minigame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LineRunnerController : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all instances. It is reset to false at each start and set to the
    /// round's result at each stop.
    /// </summary>
    public static bool MinigameCompleted = false;
    
    public GameObject MainMenu;
    public GameObject GameOver;
    /// <summary>
    /// Number of obstacle waves per round. The time field counts the waves already spawned.
    /// </summary>
    public float GameLength = 20;
    /// <summary>
    /// Seconds per spawn cycle. Each cycle is three ticks of ChangeInterval / 3: two point ticks,
    /// then one obstacle tick.
    /// </summary>
    public float ChangeInterval = 1f;


    private float JumpInterval = 3f;
    public bool Ingame= false;
    public bool Done=false;
    /// <summary>
    /// Player lane, from 0 to holes.Length - 1. Lane 1 is the middle of three.
    /// </summary>
    private int currentLocation = 1;
    /// <summary>
    /// Allocated in StartMinigame. Its length (3) sets the lane count for spawning and movement.
    /// </summary>
    private bool[] holes;
    private float MoveDelay = 0.2f;
    public  tk2dTextMesh EndGame;
    public tk2dSprite Character;
    private float waitLength;
    private List<Obstruction> currentObstructions = new List<Obstruction>();
    private List<Point> currentPoints = new List<Point>();
    public GameObject[] SpawnPoint;
    public GameObject[] ScoreEndPoint;
    public GameObject[] EndPoint;

    /// <summary>
    /// score counts points caught, and points counts every point that finished either way. Both
    /// feed the percentage.
    /// </summary>
    public int score=0;
    public int points=0;
    public int time;

    public void StartMinigame()
    {
		Debug.Log ("START GAME");
        if (GameOver && MainMenu && (MainMenu.activeInHierarchy))
        {
            MainMenu.SetActive(false);
        }
        Ingame = true;
        holes = new bool[3];
        MinigameCompleted = false;
        StartMinigameGraphics();
        StartCoroutine(GameIterator());
      
    }

    public void StopMinigame(bool completed)
    {
        
        // EndGameText reads score and points, so it must run before they are reset below.
        if (completed)
        {

            EndGameText("You Win!");
        }
        else
        {
            EndGameText("You Lost.");
        }
        if (GameOver)
        {
            GameOver.SetActive(true);
        }
        MinigameCompleted = completed;
        StopMinigameGraphics(completed);
        // Stops GameIterator, so no further waves spawn after the round ends.
        StopAllCoroutines();
        for (int i = currentObstructions.Count - 1; i >= 0; i--)
        {
            Obstruction temp = currentObstructions[i];
            currentObstructions.RemoveAt(i);
            Destroy(temp.gameObject);
        }
        for (int i = currentPoints.Count - 1; i >= 0; i--)
        {
            Point temp = currentPoints[i];
            currentPoints.RemoveAt(i);
            Destroy(temp.gameObject);
        }
        score = 0;
        points = 0;
        time = 0;
        Ingame = false;
        // Only a win sets Done, which Update uses to close the minigame on the next click.
        if (completed)
        {
            Done = true;
        }
    }
    private void StartMinigameGraphics()
    {
    }

    private void StopMinigameGraphics(bool completed)
    {
    }

    private void EndGameText(string message)
    {
        EndGame.gameObject.SetActive(true);
        // Integer percent of points caught, e.g. 17 of 20 gives 85. With no points it reports 100.
        int percentage = (points==0)?100:score * 100 / points;
        EndGame.text = message + "\nPoints Collected: " + percentage + "%\nScore: " + score + "\nClick to continue...";
        EndGame.Commit();
    }
    IEnumerator GameIterator()
    {
        var generate = 0;
        // With GameLength 20 and ChangeInterval 1, this runs 60 ticks, about 20 seconds.
        while (0< (GameLength - time)) { 
            generate++;
            if (generate % 3 == 0)
            {
                time++;
                MakeObstacle();
            }
            else
            {
                MakePoint();
            }
            GameUpdateGraphics();
            
            yield return new WaitForSeconds(ChangeInterval / 3);
        }
        // Uses the same integer percentage as EndGameText: 17 of 20 (85) wins, 16 of 20 (80)
        // loses.
        if (((points == 0) ? 100 : score * 100 / points) < 85)
        {
            StopMinigame(false);
        }
        else
        {
            StopMinigame(true);
        }


    }
  
    void Update()
    {
        
        if (Done)
        {
            if (Input.GetMouseButtonDown(0))
            {
                EndGame.gameObject.SetActive(false);
                gameObject.SetActive(false);
            }
        }
        if (Ingame)
        {
            // Reading CurrentPosition also advances each object along its lane. The backward loops
            // allow RemoveAt during iteration.
            for (var i = currentObstructions.Count - 1; i >= 0; i--)
            {
                currentObstructions[i].gameObject.transform.position = currentObstructions[i].CurrentPosition;
                if (currentObstructions[i].Done(Character.transform.position))
                {
                    Obstruction temp = currentObstructions[i];
                    currentObstructions.RemoveAt(i);
                    Debug.Log(temp.transform.position + " " + Character.transform.position);
                    // An obstruction that finished within one unit of the player is a loss. temp
                    // is already out of the list, so it is destroyed here, and break stops the
                    // loop over the list StopMinigame just emptied.
                    if ((temp.transform.position - Character.transform.position).magnitude < 1)
                    {
                        StopMinigame(false);
                        Destroy(temp.gameObject);
                        break;
                    }
                    Destroy(temp.gameObject);
                }
            }
            for (var i = currentPoints.Count - 1; i >= 0; i--)
            {
                currentPoints[i].gameObject.transform.position = currentPoints[i].CurrentPosition;
                if (currentPoints[i].Done(Character.transform.position))
                {
                    // A point scores if it ended near the player, or if it ended with transition
                    // below 1, meaning it was caught before the end of its lane.
                    points++;
                    Point temp = currentPoints[i];
                    currentPoints.RemoveAt(i);
                    Debug.Log(temp.transform.position + " " + Character.transform.position);
                    if ((temp.transform.position - Character.transform.position).magnitude < 1 || temp.transition < 1)
                    {
                        score++;

                    }
                    Destroy(temp.gameObject);
                }
            }
            // A move sets waitLength to MoveDelay, so holding a key changes lane at most once
            // every 0.2 s.
            if (waitLength >= 0)
            {
                waitLength -= Time.deltaTime;
            }

            if (Input.GetKey(KeyCode.UpArrow) && waitLength < 0)
            {
                MoveCharacterUp();
                waitLength = MoveDelay;
            }
            else if (Input.GetKey(KeyCode.DownArrow) && waitLength < 0)
            {
                MoveCharacterDown();
                waitLength = MoveDelay;
            }
        }
        else {
            // Outside a round, a click while the main menu is hidden brings the menu back and
            // hides the result and game-over panels.
            if ((!MainMenu.activeInHierarchy))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    MainMenu.SetActive(true);
                    EndGame.gameObject.SetActive(false);
                    GameOver.SetActive(false);
                }
            }
        }

      
    }

    private void MakePoint()
    {
        // Starts with every lane as an option and randomly removes holes.Length - lanesToFill of
        // them, so exactly one lane gets a point.
        float lanesToFill = 1;
        List<int> options = new List<int>();
        for (int i = 0; i < holes.Length; i++)
        {
            options.Add(i);
        }
        for (int i = 0; i < (holes.Length - lanesToFill); i++)
        {
            
            // Maps a 0..1 float to a list index, e.g. 0.37 gives 37 % 3 = 1.
            var randomNumber = (int)(Random.Range(0f, 1f)*100) % options.Count;
            options.RemoveAt(randomNumber);
        }
        var debug = "";
        for (int i = 0; i < holes.Length; i++)
        {
            debug += i + " " + options.Contains(i) + "\n";
            holes[i] = options.Contains(i);
            if (options.Contains(i))
            {   
                GeneratePoint(i);
            }
        }

        Debug.Log(debug);
    }

    private void MakeObstacle()
    {
        // 75% chance of one filled lane, otherwise two, so with three lanes at least one lane
        // stays open.
        float lanesToFill = (Random.Range(0f, 1f) < 0.75) ? 1 : 2;
        List<int> options = new List<int>();
        for (int i = 0; i < holes.Length; i++)
        {
            options.Add(i);
        }
        for (int i = 0; i < (holes.Length - lanesToFill); i++)
        {
            
            int randomNumber = (int)(Random.Range(0f, 1f)*100) % options.Count;
            options.RemoveAt(randomNumber);
        }
       var debug ="";
        for (int i = 0; i < holes.Length; i++)
        {
            debug += i + " " + options.Contains(i)+"\n";
            holes[i] = options.Contains(i);
            if (options.Contains(i))
            {
                GenerateObstruction(i);
            }
        }
        Debug.Log(debug);
    }

    private void GameUpdateGraphics()
    {
    }

    private void MoveCharacterUp()
    {
        if (currentLocation > 0)
        {
            currentLocation--;
            MoveCharacterGraphics();
        }
    }
    private void MoveCharacterDown()
    {
        if (currentLocation < (holes.Length - 1))
        {
            currentLocation++;
            MoveCharacterGraphics();
        }
    }
    private void MoveCharacterGraphics()
    {

        // Lane 0 sits at local y +JumpInterval, lane 1 at 0, and lane 2 at -JumpInterval (3, 0, -3
        // by default).
        Character.transform.localPosition = new Vector3(Character.transform.localPosition.x, (-1 * (currentLocation - 1) * JumpInterval), Character.transform.localPosition.z);

    }
    private void GenerateObstruction(int row)
    {
        float speed = Random.Range(3, 3);

        // Instantiates the prefab from Resources, puts it on the Minigame layer, and starts it on
        // the chosen lane's path.
        Obstruction missile = ((GameObject)Instantiate(Resources.Load("Obstruction"))).GetComponent<Obstruction>();

        missile.gameObject.layer = LayerMask.NameToLayer("Minigame");
        missile.Begin(speed, SpawnPoint[row].transform.position, EndPoint[row].transform.position, ScoreEndPoint[row].transform.position);
        currentObstructions.Add(missile);
    }

    private void GeneratePoint(int row)
    {
        // The integer Random.Range excludes its max, so points always get speed 3.
        float speed = Random.Range(3, 4);

        Point missile = ((GameObject)Instantiate(Resources.Load("Point"))).GetComponent<Point>();

        missile.gameObject.layer = LayerMask.NameToLayer("Minigame");
        missile.Begin(speed, SpawnPoint[row].transform.position, EndPoint[row].transform.position, ScoreEndPoint[row].transform.position);
        currentPoints.Add(missile);
    }
  
    


}
