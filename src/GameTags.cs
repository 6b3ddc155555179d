/*
 * Tags objects with enum values kept in a list on each object. Static helpers fetch an object's
 * GameTags component to query or edit that list. Scene-wide lookups find candidates by the Unity
 * tag in GameTag, then filter them by enum tags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameTags : MonoBehaviour {
	public static string GameTag = "GameTags";
	public List<Tags> AssignedTags;

	public enum Tags {
		SquadMember,
		Enemy,
		Vision,
		ActionPoint,
		Waypoint,
		Selectable,
		Interactable,
		Hackable,
		Interface,
		Door,
		Pathfinding,
		None,
		Objective,
		Boss
	}

	public bool Tag (Tags tag) {
		for (int i = 0; i < AssignedTags.Count; i++) {
			if (tag == AssignedTags[i]) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// An empty list gives false here but true in HasAllTags.
	/// </summary>
	public bool HasAnyTags (List<Tags> tags) {
		for (int i = 0; i < tags.Count; i++) {
			if(Tag(tags[i])) {
				return true;
			}
		}
		return false;
	}

	public bool HasAllTags (List<Tags> tags) {
		bool hasAllTags = true;
		for (int i = 0; i < tags.Count; i++) {
			hasAllTags &= Tag(tags[i]);
		}
		return hasAllTags;
	}

	public bool HasAllTags (Tags[] tags) {
		bool hasAllTags = true;
		for (int i = 0; i < tags.Length; i++) {
			hasAllTags &= Tag(tags[i]);
		}
		return hasAllTags;
	}

	/// <summary>
	/// Adds only when absent, so this path adds no duplicates.
	/// </summary>
	public static void GameObjectAddTag(GameObject obj, Tags tag) {
		GameTags goTags = obj.GetComponent<GameTags>();
		if (!GameObjectHasTags(obj, tag)) {
			goTags.AssignedTags.Add(tag);
		}
	}

	public static void GameObjectRemoveTag (GameObject obj, Tags tag) {
		GameTags goTags = obj.GetComponent<GameTags>();
		if (GameObjectHasTags(obj, tag)) {
			goTags.AssignedTags.Remove(tag);
		}
	}

	public static void GameObjectReplaceTag (GameObject obj, Tags oldTag, Tags newTag) {
		GameTags goTags = obj.GetComponent<GameTags>();
		// Swaps only when the old tag is present and the new one absent; otherwise the list is
		// untouched.
		if (GameObjectHasTags(obj, oldTag) && !GameObjectHasTags(obj, newTag)) {
			goTags.AssignedTags.Remove(oldTag);
			goTags.AssignedTags.Add(newTag);
		}
	}

	/// <summary>
	/// Requires every listed tag. An object without GameTags gives false, and passing no tags gives
	/// true whenever the component exists.
	/// </summary>
	public static bool GameObjectHasTags (GameObject obj, params Tags[] tag) {
		GameTags gt = obj.GetComponent<GameTags>();
		if(gt != null) {
			return gt.HasAllTags(tag);
		}
		return false;
	}

	public static List<GameObject> GetGameObjectsWithTags (params Tags[] tag) {
		// Objects must also carry the Unity tag named by GameTag to be found at all.
		List<GameObject> objs = new List<GameObject>(GameObject.FindGameObjectsWithTag(GameTag));
		if (objs != null) {
			return objs.Where(obj=>obj.GetComponent<GameTags>() == null? false : obj.GetComponent<GameTags>().HasAllTags(tag)).ToList();
		} else {
			return null;
		}
	}

	public static GameObject[] GetGameObjectsWithTagsToArray (params Tags[] tag) {
		return GetGameObjectsWithTags(tag).ToArray();
	}
}
