/*
 * Static helpers for 2D physics queries filtered by GameTags, a viewport visibility test, and
 * moving objects between the squad and enemy sides. Most physics helpers gather every collider
 * Physics2D reports and keep those whose GameTags match; misses come back as null or a default
 * RaycastHit2D with a null collider. SwitchSide retags an object and toggles its controllers and
 * pathfinding list to fit its new side.
 */
using UnityEngine;
using System.Collections.Generic;

public class Utils : MonoBehaviour {
	//tag argument for blockers
	public static List<GameObject> ObjectsInRadiusWithTag(Vector2 point, float radius, GameTags.Tags tag)
	{
		// Null comes back only when the circle overlaps no collider at all; if colliders overlap
		// but none has the tag, the list is empty.
		Collider2D[] blockers = Physics2D.OverlapCircleAll(point, radius);
		List<GameObject> matches = new List<GameObject>();
		for (int i = 0; i < blockers.Length; i++)
		{
			
			if (blockers[i].gameObject.GetComponent<GameTags>() != null && blockers[i].gameObject.GetComponent<GameTags>().Tag(tag))
			{
				matches.Add(blockers[i].gameObject);
			}
		}
		if (blockers.Length > 0)
		{
			return matches;
		}
		return null;
	}



	public static bool ObjectIsVisible(Vector3 position)
	{
		var pos = Camera.main.WorldToViewportPoint(position);
		// Bounds are strict, so (0.5, 0.5, 3) is visible but (1.0, 0.5, 3), on the right edge, is
		// not; negative z lies behind the camera.
		if (pos.z >= 0.0f && pos.x > 0.0f && pos.x < 1.0f && pos.y > 0.0f && pos.y < 1.0f)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	//tag argument for blockers
	public static GameObject ObjectInRadiusWithTag(Vector2 point, float radius, GameTags.Tags tag)
	{
		Collider2D[] blockers = Physics2D.OverlapCircleAll(point, radius);
		// Returns the first match in Physics2D's order, not necessarily the nearest.
		for (int i = 0; i < blockers.Length; i++)
		{
			
			if (blockers[i].gameObject.GetComponent<GameTags>() != null && blockers[i].gameObject.GetComponent<GameTags>().Tag(tag))
			{
				return blockers[i].gameObject;
			}
		}
		return null;
	}

	//tag argument for blockers
	public static GameObject ClosestObjectInRadiusWithTag(Vector2 point, float radius, GameTags.Tags tag)
	{
		Collider2D[] blockers = Physics2D.OverlapCircleAll(point, radius);
		Vector3 loc = new Vector3(point.x, point.y, 0);
		GameObject closestObject = null;
		float minDist = Mathf.Infinity;
		for (int i = 0; i < blockers.Length; i++)
		{
			if (blockers[i].gameObject.GetComponent<GameTags>() != null && blockers[i].gameObject.GetComponent<GameTags>().Tag(tag))
			{
				float dist = Mathf.Infinity;
				// Squared distances order the same as real ones; the point is given z 0, so an
				// object's z offset adds to its distance. Ties keep the earlier hit.
				if ((dist = (loc - blockers[i].gameObject.transform.position).sqrMagnitude) < minDist)
				{
					closestObject = blockers[i].gameObject;
					minDist = dist;
				}
			}
		}
		return closestObject;
	}

	public static bool LinecastWithObject(GameObject start, GameObject goal)
	{
		RaycastHit2D [] blockers = Physics2D.LinecastAll(start.transform.position, goal.transform.position);
		// Only a single hit is inspected: true if it is goal, false if it is neither start nor
		// goal. Zero or several hits give true.
		if (blockers != null && blockers.Length == 1)
		{
			foreach(RaycastHit2D block in blockers)
			{
				if (block.collider.gameObject == goal)
				{
					return true;
				}
				if (block.collider.gameObject != start)
				{//have touched something bad
					return false;
				}
			}
		}
		return true;

	}

	public static bool LinecastWithLocation(GameObject start, Vector3 goal)
	{
		RaycastHit2D [] blockers = Physics2D.LinecastAll(start.transform.position, goal);
		// Same rule against a point: a single hit other than start gives false; every other hit
		// count gives true.
		if (blockers != null && blockers.Length == 1)
		{
			foreach(RaycastHit2D block in blockers)
			{
				if (block.collider.gameObject != start)
				{//have touched something bad
					return false;
				}
			}
		}
		return true;
		
	}
	
	public static RaycastHit2D LinecastWithTag(Vector3 start, Vector3 end, GameTags.Tags tag)
	{
		RaycastHit2D [] lines = Physics2D.LinecastAll(start, end);
		if (lines != null)
		{
			foreach (RaycastHit2D line in lines)
			{
				if (line.collider.gameObject.GetComponent<GameTags>() != null && line.collider.gameObject.GetComponent<GameTags>().Tag(tag))
				{
					return line;
				}
			}
		}
		return new RaycastHit2D();
	}

	public static void SwitchSide(GameTags self, GameTags target)
	{
		// If self is a squad member, target swaps Enemy for SquadMember, becomes Selectable and
		// gets an enabled PlayerBehaviorController, adding and refreshing one if absent; if self
		// is an enemy, the reverse is applied.
		if (self.Tag(GameTags.Tags.SquadMember))
		{
			GameTags.GameObjectReplaceTag(target.gameObject, GameTags.Tags.Enemy, GameTags.Tags.SquadMember);
			GameTags.GameObjectAddTag(target.gameObject, GameTags.Tags.Selectable);
			if (target.GetComponent<EnemyBehaviorController>())
			{
				target.GetComponent<EnemyBehaviorController>().enabled = false;
				// Here the pathfinding list changes only when an EnemyBehaviorController exists;
				// the enemy branch changes it whenever a PathfindingController exists.
				if (target.GetComponent<PathfindingController>())
				{
					target.GetComponent<PathfindingController>().UsedPathfindingList = PathfindingLists.Squad;
				}
			}
			
			if (!target.GetComponent<PlayerBehaviorController>())
			{
				PlayerBehaviorController newPlayerController = target.gameObject.AddComponent<PlayerBehaviorController>();
				newPlayerController.Refresh();
			}
			else
			{
				target.GetComponent<PlayerBehaviorController>().enabled = true;
			}
		}
		else if (self.Tag(GameTags.Tags.Enemy))
		{
			GameTags.GameObjectReplaceTag(target.gameObject, GameTags.Tags.SquadMember, GameTags.Tags.Enemy);
			GameTags.GameObjectRemoveTag(target.gameObject, GameTags.Tags.Selectable);
			if (target.GetComponent<EnemyBehaviorController>())
			{
				target.GetComponent<EnemyBehaviorController>().enabled = true;
			}
			if (target.GetComponent<PathfindingController>())
			{
				target.GetComponent<PathfindingController>().UsedPathfindingList = PathfindingLists.Enemy;
			}
			if (target.GetComponent<PlayerBehaviorController>())
			{
				target.GetComponent<PlayerBehaviorController>().enabled = false;
			}
		}
		
		
	} 

	public static void SwitchSide(GameTags self)
	{
		// Flips self to the other side, changing only tags, the enemy controller and the
		// pathfinding list; Selectable and PlayerBehaviorController stay as they are.
		if (self.Tag(GameTags.Tags.Enemy))
		{	
			GameTags.GameObjectReplaceTag(self.gameObject, GameTags.Tags.Enemy, GameTags.Tags.SquadMember);
			if (self.GetComponent<EnemyBehaviorController>())
			{
				self.GetComponent<EnemyBehaviorController>().enabled = false;
			}
			if (self.GetComponent<PathfindingController>())
			{
				self.GetComponent<PathfindingController>().UsedPathfindingList = PathfindingLists.Squad;
			}
		}
		else if (self.Tag(GameTags.Tags.SquadMember))
		{
			GameTags.GameObjectReplaceTag(self.gameObject, GameTags.Tags.SquadMember, GameTags.Tags.Enemy);
			if (self.GetComponent<EnemyBehaviorController>())
			{
				self.GetComponent<EnemyBehaviorController>().enabled = true;
				if (self.GetComponent<PathfindingController>())
				{
					self.GetComponent<PathfindingController>().UsedPathfindingList = PathfindingLists.Enemy;
				}
			}
		}
	}

	//tag argument for blockers
	public static RaycastHit2D RaycastWithTag(Vector3 position, GameTags.Tags tag)
	{
		// A zero direction turns the raycast into a point query for colliders at position.
		RaycastHit2D[] hit = Physics2D.RaycastAll(position, Vector3.zero);
		if (hit != null)
		{
			foreach (RaycastHit2D block in hit)
			{
				if (block.collider.gameObject.GetComponent<GameTags>() != null && block.collider.gameObject.GetComponent<GameTags>().Tag(tag))
				{
					return block;
				}
			}
		}
		return new RaycastHit2D();
	}

	/* This function raycasts with a list of tags, all of which must match */
	public static RaycastHit2D RaycastWithAllTags(Vector3 position, List<GameTags.Tags> tags)
	{
		RaycastHit2D[] hit = Physics2D.RaycastAll(position, Vector3.zero);
		if (hit != null)
		{
			foreach (RaycastHit2D block in hit)
			{
				// The first hit whose object has every listed tag is returned.
				if (block.collider.gameObject.GetComponent<GameTags>() != null && block.collider.gameObject.GetComponent<GameTags>().HasAllTags(tags))
				{
					return block;
				}
			}
		}
		return new RaycastHit2D();
	}

	/* This function raycasts with a list of tags, any of which may match */
	public static RaycastHit2D RaycastWithAnyTags(Vector3 position, List<GameTags.Tags> tags)
	{
		RaycastHit2D[] hit = Physics2D.RaycastAll(position, Vector3.zero);
		if (hit != null)
		{
			foreach (RaycastHit2D block in hit)
			{
				// The first hit whose object has at least one listed tag is returned.
				if (block.collider.gameObject.GetComponent<GameTags>() != null && block.collider.gameObject.GetComponent<GameTags>().HasAnyTags(tags))
				{
					return block;
				}
			}
		}
		return new RaycastHit2D();
	}
}
