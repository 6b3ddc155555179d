using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivatePlasmaField : MonoBehaviour
{

    private List<Collider2D> collList = new List<Collider2D>();

    private void Start()
    {

        // Start the coroutine that damages the target every second as long as
        // it remains in the plasma field
        StartCoroutine(StartPlasma());

        // Plasma fields will auto destruct after being initialized
        Destroy(gameObject, 5);
    }

    /// <summary>
    /// Each second, every squad member inside the field takes 5 damage; the field itself is
    /// destroyed after 5 seconds, which ends the loop.
    /// </summary>
    private IEnumerator StartPlasma()
    {
        while (true)
        {
            for(int i = 0; i < collList.Count; i++)
            {
                // Deal damage every second
                collList[i].gameObject.GetComponent<Avatar>().ApplyDamage(5, this.gameObject);
            }

            yield return new WaitForSeconds(1);
        }
    }


    void OnTriggerEnter2D(Collider2D coll)
    {
        // The check prevents a collider from being listed twice and so taking double damage.
        if (!collList.Contains(coll))
        {
            if (GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember))
            {
                collList.Add(coll);
            }
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        collList.Remove(coll);
    }
}
