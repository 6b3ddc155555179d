/*
 * Turns mouse input into unit selection and orders. A left click picks one Selectable object, or
 * toggles it with Control held. Holding longer than half a second drags a box, and two quick
 * clicks on a squad member add the other visible squad members. A short right click sends an
 * interaction through InteractableManager, while a longer hold opens the radial menu through UiMgr
 * on release. The selection lives in a static list that the static AddOutline and RemoveOutline
 * keep in step with each object's tint, so Awake must have created it first.
 */
using UnityEngine;
using System.Collections.Generic;

public class MouseController : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance and by the static outline methods; Awake replaces it with a new
	/// empty list.
	/// </summary>
	private static List<GameObject> selectedObjects;
	
	private float durationLeftClick = 0;
	private float durationRightClick = 0;
	/// <summary>
	/// Set to 0.2 on each quick click; once Update counts it down to zero, the pending double-click
	/// target is forgotten.
	/// </summary>
	private float doubleClickTimer = 0;
	/// <summary>
	/// Hold length in seconds that separates a click from a left drag, or from a right press that
	/// opens the radial menu.
	/// </summary>
	private float selectTime = .5f;
	/// <summary>
	/// Set on the first frame of a press so the click raycast runs once per press; cleared on
	/// release.
	/// </summary>
	private bool recentAction = false;
	private bool recentQuickSelect = false;
	private bool triggerRadialMenu = false;
	private Vector3 startMousePosition = Vector3.zero;
	private Vector3 lastMousePosition = Vector3.zero;
	private Vector3 currentMousePos = Vector3.zero;
	private GameObject hitObject;
	
	private GameObject selectionBox;
	private bool gatherSelectionBox = false;
	private GameObject interactedObject;
	private GameObject lastSelectedObject;
	private Vector3 menuLocation;

	public Vector3 LastInteractedMousePosition = Vector3.zero;
	public UI_Mgr UiMgr;
	public InteractableManager InteractableManager;
	public FloatingText FloatText;
	
	void Awake() {
		selectedObjects = new List<GameObject>();
		InteractableManager = new InteractableManager(this);
		UiMgr = GameObject.Find("UI_Manager").GetComponent<UI_Mgr>();
	}
	
	public void SetInteractions(string str, bool isDirectInteraction) {
		if(isDirectInteraction) {
			// A direct interaction goes once, from the first selected object or from null when
			// nothing is selected; an indirect one goes once per selected object.
			InteractableManager.SetInteraction(str, selectedObjects.Count == 0 ? null : selectedObjects[0], interactedObject, isDirectInteraction);
		} else {
			foreach(GameObject g in selectedObjects) {
				InteractableManager.SetInteraction(str, g, interactedObject, isDirectInteraction);
			}
		}
		// Cleared after every call, so GetInteractedObject returns null until the next right click
		// or radial menu sets it.
		interactedObject = null;
	}
	
	public GameObject GetInteractedObject() {
		return interactedObject;
	}

	private void Update()
	{
		if (doubleClickTimer >= 0) {
			doubleClickTimer -= Time.deltaTime;
		}

		if (lastSelectedObject && doubleClickTimer <= 0) {
			lastSelectedObject = null;
			recentQuickSelect = false;
		}

		InputMouseButtonUp ();
		InputMouseButton ();
	}
	
	private void InputMouseButton() {
		if (Input.GetMouseButton(0)) {
			//DragSelection
			if(durationLeftClick <= selectTime) {
				if(!recentAction) {
					recentAction = true;
					Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					List<GameTags.Tags> tagList = new List<GameTags.Tags>();
					tagList.Add(GameTags.Tags.Selectable);
					tagList.Add(GameTags.Tags.Interactable);
					tagList.Add(GameTags.Tags.Interface);
					RaycastHit2D pos = Utils.RaycastWithAnyTags(worldPos, tagList);
					// A hit on an Interactable or Interface collider without the Selectable tag
					// leaves the selection and radial menu unchanged; only a click on nothing
					// clears them.
					if(pos.collider != null && GameTags.GameObjectHasTags(pos.collider.gameObject, GameTags.Tags.Selectable)) {
						UiMgr.DestroyRad();
						if(Input.GetKey(KeyCode.LeftControl)) {
							if(selectedObjects.Contains(pos.transform.gameObject)) {
								RemoveOutline(pos.transform.gameObject);
							} else {
								AddOutline(pos.transform.gameObject);
							}
						} else {
							if(!selectedObjects.Contains(pos.transform.gameObject) || selectedObjects.Count != 1) {
								ResetSelectionBox();
								AddOutline(pos.transform.gameObject);
							}
						}
					} else {
						if(pos.collider == null) {
							ResetSelectionBox();
							UiMgr.DestroyRad();
						}
					}
				}
			} else {
				//Create the outline if the mouse hasn't moved around too much yet
				currentMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				currentMousePos.z = -2;

				// The first frame past selectTime drops the current selection and creates a quad
				// at the cursor as the visible box; later frames only resize it.
				if(selectionBox == null) {
					//Make sure we've aren't holding any objects while the mouse is being drug
					RemoveAllOutline();
					
					gatherSelectionBox = true;
					startMousePosition = currentMousePos;

					selectionBox = GameObject.CreatePrimitive(PrimitiveType.Quad);
					selectionBox.transform.position = startMousePosition;
					selectionBox.renderer.material.shader = Shader.Find("Transparent/Diffuse");
				}

				updateSelectionBoxMouse();
				
				lastMousePosition = currentMousePos;
			}
			
			durationLeftClick += Time.deltaTime;
			
		} else if(Input.GetMouseButton(1)) {
			recentAction = true;
			durationRightClick += Time.deltaTime;
			// Only a hold longer than selectTime records the object under the cursor and arms the
			// radial menu, and only if something stays selected once enemies are dropped.
			if(durationRightClick > selectTime) {
				RaycastHit2D hit = Utils.RaycastWithTag(Camera.main.ScreenToWorldPoint(Input.mousePosition), GameTags.Tags.Interactable);
				
				removeEnemyFromSelected();
				
				if(selectedObjects.Count > 0) {
					triggerRadialMenu = true;
					
					if(hit.collider != null) {
						this.hitObject = hit.collider.gameObject;
					} else {
						this.hitObject = null;
					}
				}
			} 
		} 
		
		// Update calls this after InputMouseButtonUp, so the release frame has already read the
		// accumulated right-click time.
		if(!Input.GetMouseButton(1)) {
			durationRightClick = 0;
		}
	}
	
	private void ResetSelectionBox() {
		RemoveAllOutline();
	}
	
	public List<GameObject> GetSelectedObjects() {
		return selectedObjects;
	}
	
	private void removeEnemyFromSelected() {
		//REMOVE CURRENT SELECTED ENEMIES
		if(selectedObjects.Count > 0) {
			//In case there are multiple enemies we don't want to iterate incorrectly
			for(int i = 0; i < selectedObjects.Count; i++) {
				if(GameTags.GameObjectHasTags(selectedObjects[i], GameTags.Tags.Enemy)) {
					RemoveOutline(selectedObjects[i--]);
				}
			}
		}
	}
	
	private void updateSelectionBoxMouse() {
		// The 1x1 quad is scaled to the box size and centred between the two corners; dragging
		// from (0,0) to (4,-2) gives scale (4,2,1) at (2,-1).
		float width = Mathf.Abs(currentMousePos.x - startMousePosition.x);
		float height = Mathf.Abs(currentMousePos.y - startMousePosition.y);
		
		selectionBox.transform.localScale = new Vector3((1 * width), (1 * height), 1);
		selectionBox.transform.position = new Vector3((currentMousePos.x - startMousePosition.x ) / 2 + startMousePosition.x , (currentMousePos.y - startMousePosition.y) / 2 + startMousePosition.y, selectionBox.transform.position.z);
	}
	
	
	private void doubleClick()
	{
		recentQuickSelect = false;
		// Only a squad member spreads the selection, and only to other visible, selectable squad
		// members known to InteractableManager.
		if(lastSelectedObject.GetComponent<GameTags>())
		{
			//Tags Filter
			GameTags.Tags filterTag = GameTags.Tags.SquadMember;
			if(GameTags.GameObjectHasTags(lastSelectedObject, GameTags.Tags.SquadMember))
			{
				foreach(AbstractInteractable g in InteractableManager.interactables)
				{
					if(g.gameObject != lastSelectedObject && g.gameObject.GetComponent<GameTags>().Tag(GameTags.Tags.Selectable) && g.gameObject.GetComponent<GameTags>().Tag(filterTag) && Utils.ObjectIsVisible(g.gameObject.transform.position)) {
						AddOutline(g.gameObject);
					}
				}
				
			}	
		}
	}
	
	private void InputMouseButtonUp() {
		if (Input.GetMouseButtonUp(0)) {
			recentAction = false;
			// A click under 0.2 seconds with one object selected starts or completes a double
			// click; the second quick click must land on the same object before doubleClickTimer
			// runs out.
			if(durationLeftClick < .2 && selectedObjects.Count == 1){	
				doubleClickTimer = .2f;
				if (recentQuickSelect && selectedObjects[0] == lastSelectedObject) {
					doubleClick();								
				} else {
					lastSelectedObject = selectedObjects [0];
					recentQuickSelect = true;
				}
			}

			//Finish the selection box scape and un-create it
			if(selectionBox) {
				//Get everything in the selection box, the filter allows others to be removed
				GatherObjectsFromSelectionBoxUsingTag(GameTags.Tags.SquadMember);
			
				//Delete the box
				GameObject tmp = selectionBox;
				selectionBox = null;
				Destroy(tmp);
			}

			durationLeftClick = 0;
		} else if (Input.GetMouseButtonUp(1)) {
			recentAction = false;
			if(durationRightClick <= selectTime) {
				removeEnemyFromSelected();
				LastInteractedMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				RaycastHit2D interactedObjectHit = Utils.RaycastWithTag(Camera.main.ScreenToWorldPoint(Input.mousePosition), GameTags.Tags.Interactable);
				
				//Make sure the mouse hit the interactable
				if(interactedObjectHit.collider != null) {
					interactedObject = interactedObjectHit.collider.gameObject;
					
					//If we didn't hit a enemy
					if(!GameTags.GameObjectHasTags(interactedObjectHit.collider.gameObject, GameTags.Tags.Enemy)) {
						SetInteractions(string.Empty, true);
					} else {
						//If we're going for the selected enemy
						if(selectedObjects.Count > 0 && selectedObjects.Contains(interactedObject)) {
							SetInteractions(string.Empty, true);
						} else if(selectedObjects.Count > 0 ) { //They may have intended to target an enemy
							SetInteractions(string.Empty, false);
						} else if(interactedObjectHit.collider.gameObject.GetComponent<GameTags>().Tag(GameTags.Tags.Hackable)) {
						}
					}
				} else {
					interactedObject = null;
					if(selectedObjects.Count > 0) {
						SetInteractions(string.Empty, false);
					}
				}
			} else if(triggerRadialMenu) {
				triggerRadialMenu = false;
				UpdateRadialMenu(hitObject);
			}
		}
		
	}
	
	private Interaction[] RadialMenuOptions(GameObject obj) {
		return InteractableManager.InteractionOptionsToArray(obj);
	}
	
	public Vector2 GetRadialMenuLocation() {
		return menuLocation;
	}
	
	private void UpdateRadialMenu(GameObject obj) {
		menuLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
		menuLocation.z = -1f;

		LastInteractedMousePosition = menuLocation;

		interactedObject = obj;
		Debug.Log(obj);

		Interaction[] options = RadialMenuOptions(obj);
		Debug.Log(options.Length);
		if(options.Length > 0) {
			UiMgr.CreateRad(options);
		} else {
			UiMgr.DestroyRad();
		}
	}
	
	private void GatherObjectsFromSelectionBoxUsingTag(GameTags.Tags tag) {
		GameObject[] objs = GameTags.GetGameObjectsWithTagsToArray(new GameTags.Tags[]{GameTags.Tags.Selectable, tag});
		foreach(GameObject g in objs) {
			// Each axis test accepts a coordinate between the two corners, inclusive, in either
			// drag direction; from (0,0) to (-3,2), an object at (-1,1) passes the second x test
			// and the first y test.
			if((currentMousePos.x >= g.transform.position.x && g.transform.position.x >= startMousePosition.x)||
			   (currentMousePos.x <= g.transform.position.x && g.transform.position.x <= startMousePosition.x)) {
				if((currentMousePos.y >= g.transform.position.y && g.transform.position.y >= startMousePosition.y)||
				   (currentMousePos.y <= g.transform.position.y && g.transform.position.y <= startMousePosition.y)) {
					if(!selectedObjects.Contains(g)) {
						AddOutline(g);
					}
					//We don't ever want to remove this object, it has the right to be selected, so we look no further!
					continue;
				}
			}
			
			if(selectedObjects.Contains(g)) {
				RemoveOutline(g);
			}
		}
	}
	
	/// <summary>
	/// Appends without a duplicate check, so callers test Contains or clear the list first; sprites
	/// get a light blue tint and other renderers switch to a tint shader.
	/// </summary>
	public static void AddOutline(GameObject obj) {
		selectedObjects.Add(obj);
		
		SpriteRenderer[] srs = obj.GetComponentsInChildren<SpriteRenderer>();
		
		if(srs.Length != 0) {
			foreach(SpriteRenderer sr in srs) {
				sr.material.color = new Color(.6f, .6f, 1, 1);
			}
		} else {
			obj.renderer.material.shader = Shader.Find("Custom/TintShader");
			obj.renderer.material.SetColor("_ColorTint", new Color(0, 0, .2f, 1));
		}
	}
	
	public static void RemoveOutline(GameObject obj) {
		selectedObjects.Remove(obj);
		
		SpriteRenderer[] srs = obj.GetComponentsInChildren<SpriteRenderer>();
		
		if(srs.Length != 0) {
			foreach(SpriteRenderer sr in srs) {
				sr.material.color = new Color(1, 1, 1, 1);
			}
		} else {
			obj.renderer.material.shader = Shader.Find("Sprites/Diffuse");
		}
	}
	
	private void RemoveAllOutline() {
		// i-- keeps the index at 0, so each pass removes the current first item until the list is
		// empty.
		for(int i = 0; i < selectedObjects.Count; i++) {
			RemoveOutline(selectedObjects[i--]);
		}
	}
}
