using UnityEngine;

public class UI_AlertColor : MonoBehaviour
{
    public tk2dSprite sprite;

    /// <summary>
    /// The colour state is static, so one ChangeColor call moves every alert sprite together; the
    /// last Start to run sets the shared start colour.
    /// </summary>
    static Color32 currentColor;
	static Color32 newColor;
	static float t;
	static float lastStep;
    float transitionRate = 1f;
	static bool switchColor = false;

	void Start()
    {
        if (sprite == null)
        {
            sprite = gameObject.GetComponent<tk2dSprite>();
        }
        currentColor = sprite.color;
    }

    void Update()
    {
        if (switchColor)
        {
            // t goes from 0 to 1 at transitionRate per second; it is shared, so only the first
            // instance to update in a frame advances it.
            if (lastStep != Time.time)
            {
                lastStep = Time.time;
                t += transitionRate * Time.deltaTime;
            }
            sprite.color = Color32.Lerp(currentColor, newColor, t);
            // transitionRate changes the rate of change for transaction. if it's 1, it deafults the change in 1 second. smaller numbers are slower, larger numbers are faster

            // The switch ends a frame after t reaches 1, once every instance has drawn newColor.
            if (t >= 1 + transitionRate * Time.deltaTime)
            {
                currentColor = newColor;
                switchColor = false;
            }
        }
        
    }

    public static void ChangeColor(Color32 color)
    {
        newColor = color;
        switchColor = true;
        t = 0;
    }

    public static void ChangeColor(byte r, byte g, byte b)
    {
        // This overload keeps the current alpha.
        newColor = new Color32(r, g, b, currentColor.a);
        switchColor = true;
        t = 0;
    }
}
