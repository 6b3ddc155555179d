using UnityEngine;

// keeps track of state of level 2
public class Level2State : MonoBehaviour {
    
    public int StartingSection = 0;

    public enum States {
        First = 0, Boss = 1, Survival = 2
    };

    public States State = States.First;

    public static Level2State instance = null;

    /// <summary>
    /// The first one kept survives scene loads; later copies destroy themselves, so state carries
    /// between sections.
    /// </summary>
    void Awake() {
        //Check if instance already exists
        if (instance == null)
        {
            //if not, keep this one across scene loads and set instance to this
            DontDestroyOnLoad(this);
            instance = this;
        }
        //If instance already exists, destroy this so only one instance remains.
        else
            Destroy(gameObject);
    }
}
