using System;
using System.Collections.Generic;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the editor does for a test scene: new objects with GameTags, and a one-scene world to load.
/// </summary>
static class SceneKit
{
	public static void Load (string name, Action build) {
		Host.Reset();
		Host.AddScene(name, build);
		Application.LoadLevel(name);
	}

	public static GameObject Tagged (string name, Vector3 position, params GameTags.Tags[] tags) {
		GameObject go = new GameObject(name);
		go.tag = GameTags.GameTag;
		go.transform.position = position;
		go.AddComponent<GameTags>().AssignedTags = new List<GameTags.Tags>(tags);
		return go;
	}

	public static T Box<T> (GameObject go, Vector2 size, bool trigger) where T : Component {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = trigger;
		return go.GetComponent<T>();
	}

	/// <summary>A moving unit: a Rigidbody2D without gravity and a trigger box.</summary>
	public static GameObject Unit (string name, Vector3 position, params GameTags.Tags[] tags) {
		GameObject go = Tagged(name, position, tags);
		go.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Box<BoxCollider2D>(go, Vector2.one, true);
		return go;
	}
}
