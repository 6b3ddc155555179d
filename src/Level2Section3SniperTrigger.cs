/*
 * When the first squad member enters this trigger, enables the listed objects and turns the Sniper
 * into a selectable squad member. It tags the Sniper and links the sniper HUD panel to the
 * Sniper's Avatar. The swapped flag keeps this from running a second time.
 */
using UnityEngine;

public class Level2Section3SniperTrigger : MonoBehaviour {

    public GameObject[] GameObjectsToEnable;
    public UI_Hud_CharPanel SniperHud;
    public GameObject Sniper;

    bool swapped = false;

    public void OnTriggerEnter2D(Collider2D coll)
    {
        // on collision create a sniper character
        if (!swapped && GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember))
        {
            for (int i = 0; i < GameObjectsToEnable.Length; i++)
            {
                GameObjectsToEnable[i].SetActive(true);
            }

            GameTags sniperTags = Sniper.GetComponent<GameTags>();

            // The three tags are added only when a GameTags component exists; the HUD link below
            // is set either way.
            if (sniperTags != null)
            {
                GameTags.GameObjectAddTag(Sniper, GameTags.Tags.SquadMember);
                GameTags.GameObjectAddTag(Sniper, GameTags.Tags.Interactable);
                GameTags.GameObjectAddTag(Sniper, GameTags.Tags.Selectable);
            }

            SniperHud.LinkedAvatar = Sniper.GetComponent<Avatar>();

            swapped = true;
        }
    }
}
