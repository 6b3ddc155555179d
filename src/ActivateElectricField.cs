/*
 * Runs the same enter, stay and exit trigger flow as the other traps, using the ElectricField type
 * and a 1-second reset. A target that keeps producing stay events is therefore hit again about
 * once a second. Show makes the field visible by enabling its renderers.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trap to put these components into. 
/// </summary>
public class ActivateElectricField : Trap 
{
    private bool trapActivated = false;
    private void Start()
	{
		TrapType = Traps.ElectricField;
		TrapResetTime = 1;
	}
	
	private IEnumerator TrapReset(float waitTime)
	{
		TrapTriggered = true;
        yield return new WaitForSeconds(waitTime);
		TrapTriggered = false;
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (IsTrapInteractable(coll))
        {
            if (!collList.Contains(coll))
                collList.Add(coll);
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (IsTrapInteractable(coll))
        {
                // Any interactable collider's stay event starts the pass, but the pass acts on the
                // whole tracked list, not only on coll.
                if (!TrapTriggered)
                {
                    for (int i = 0; i < collList.Count; i++)
                    {
                        if (IsValidTarget(collList[i]))
                        {
                            collList[i].gameObject.GetComponent<Avatar>().TrapInteract(TrapType, gameObject);
                            StartCoroutine(TrapReset(TrapResetTime));
                        }
                    }
                }
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        collList.Remove(coll);
    }

    void Show()
    {
        // GetComponentsInChildren also returns this object's own renderer, so that renderer is
        // enabled too.
        SpriteRenderer[] sprites = gameObject.GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer sprite in sprites)
        {
            sprite.enabled = true;
        }
    }
}
