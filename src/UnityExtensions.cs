/*
 * Searches a transform and its descendants depth first for a name, returning the first match or
 * null.
 */
using UnityEngine;

public static class UnityExtensions
{
	public static Transform Search(this Transform target, string name)
	{
		if(target.name == name) return target;

		for(int i = 0; i < target.childCount; ++i)
		{
			Transform found = Search(target.GetChild(i), name);
			if(found != null) return found;
		}
	
		return null;
	}
}
