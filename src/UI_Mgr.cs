/*
 * Holds the in-level HUD: a full-screen black sprite, the alert light, the character panels and
 * the radial context menu. CreateRad replaces any open radial menu with a new one at the mouse,
 * giving each button an Interaction, an angle, a centre, a radius and a staggered delay. The world
 * position comes from AssociatedCamera, chosen in Start as the first camera with neither a Zoom
 * nor a tk2dUICamera component.
 */
using UnityEngine;

public class UI_Mgr : MonoBehaviour {
	
	public tk2dSprite blackScreen;
	
	UI_Rad_Mgr radMenu;
	
	public tk2dSprite alertLight;
	public UI_Hud_CharPanel[] characters;

	public Camera AssociatedCamera;
	
	bool paused;
	
	// Use this for initialization
	void Start () 
	{
		blackScreen.color = new Color(0,0,0,1f);
		
		blackScreen.scale = new Vector3(13f,7f,1f);
		
		// If no camera matches, AssociatedCamera keeps whatever was assigned in the inspector.
		foreach(Camera c in Camera.allCameras)
		{
			if(!c.GetComponent<Zoom>() && !c.GetComponent<tk2dUICamera>())
			{
				AssociatedCamera = c;
				break;
			}
		}
	}
	
	public void DestroyRad()
	{
		if(radMenu != null)
			radMenu.CloseMenu();
	}
	
	public void CreateRad(Interaction[] elements)
	{

		DestroyRad();
		
		radMenu = ((GameObject)Instantiate(Resources.Load ("p_UI_RadMenu"))).GetComponent<UI_Rad_Mgr>();
		
		int num = elements.Length;
		float radius = 2f;
		
		// The mouse point is taken one unit in front of the camera.
		Vector3 pos = AssociatedCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,1f));
		radMenu.gameObject.transform.position = pos;
		
		for(int i = 0; i < elements.Length; ++i)
		{
			
			// Buttons start at 90 degrees and step by 360 / num in integer division; with four
			// elements the angles are 90, 180, 270 and 0.
			float angle = (i * (360 / num) + 90) % 360;
			
			float x = radius * Mathf.Cos(angle * Mathf.Deg2Rad);
			float y = radius * Mathf.Sin(angle * Mathf.Deg2Rad);
			
			GameObject g = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Button")));
			g.transform.position = pos;
			
			UI_Rad_ContextElem elem = g.GetComponent<UI_Rad_ContextElem>();
			
			// Each button travels from the centre to its point on the circle of radius 2, pushed
			// one unit further along z.
			elem.targetPos = pos + new Vector3(x,y,1f);
			
			elem.radMgr = radMenu;
			
			elem.angle = angle;
			elem.centerPos = pos;
			elem.radius = radius;
			// Earlier buttons wait longer: with four elements, button 0 waits 0.25 seconds and
			// button 3 waits 0.0625.
			elem.delay = (num - i) * (10f / num) * .025f;
			
			radMenu.buttons.Add(g);
			
			elem.data = elements[i];
		}
	}
	
	public void ChangeAlertLevel(int level)
	{
		Color col = new Color(1,1,1,1);
		// Levels 1 to 3 pick one of three tints; any other level leaves the light white.
		switch(level)
		{
		case 1:
			col = new Color(68f/255f, 232f/255f, 1f, 1f);
			break;
		case 2:
			col = new Color(245f/255f, 1, 68f/255f, 1f);
			break;
		case 3:
			col = new Color(1, 68f/255f, 68f/255f, 1f);
			break;
		}
		alertLight.color = col;
	}
	
	public void CreateFloatingText(string Text, Vector3 Position)
	{
		tk2dTextMesh txt = ((GameObject)Instantiate(Resources.Load("p_UI_FloatingText"))).GetComponent<tk2dTextMesh>();
		
		txt.transform.position = Position;
		
		txt.text = Text;
	}
	
	public void CharacterSelect(int charNum, bool isAdditive = true)
	{
		if(!isAdditive)
			CharacterDeselect(0,true);
		
		// charNum is one-based, and deselect-all walks panels 1 to 4, so characters needs at least
		// four entries.
		characters[charNum-1].Select();
	}
	public void CharacterDeselect(int charNum, bool isAll = false)
	{
		if(isAll)
		{
			for(int i = 1; i <= 4; ++i)
				CharacterDeselect(i,false);
		} else {
			characters[charNum-1].Deselect();
		}
	}
	
	public System.Collections.Generic.List<string> radBtnTypes = new System.Collections.Generic.List<string>();
	
	void CreateRadDemo()
	{
		
		if(radMenu != null)
		{
			Debug.Log("alreadyexists");
			
			Debug.Log(radMenu.buttons.Count);
			
			for(int i = 0; i < radMenu.buttons.Count; ++i)
			{
				GameObject.Destroy(radMenu.buttons[i]);
			}
			
			GameObject.Destroy(radMenu.gameObject);
		}
		
		
		radMenu = ((GameObject)Instantiate(Resources.Load ("p_UI_RadMenu"))).GetComponent<UI_Rad_Mgr>();
		
		// Builds a test menu of 1 to 9 buttons at the main camera's mouse point and labels each
		// with a type from radBtnTypes, which needs at least one entry.
		int num = UnityEngine.Random.Range(1,10);
		float radius = 2f;
		
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,1f));
		radMenu.gameObject.transform.position = pos;
		
		for(int i = 0; i < num; ++i)
		{
			
			float angle = (i * (360 / num) + 90) % 360;
			
			float x = radius * Mathf.Cos(angle * Mathf.Deg2Rad);
			float y = radius * Mathf.Sin(angle * Mathf.Deg2Rad);
			
			GameObject g = ((GameObject)Instantiate(Resources.Load("p_UI_Rad_Button")));
			g.transform.position = pos;
			
			UI_Rad_ContextElem elem = g.GetComponent<UI_Rad_ContextElem>();
			
			elem.targetPos = pos + new Vector3(x,y,1f);
			
			elem.radMgr = radMenu;
			
			elem.angle = angle;
			elem.centerPos = pos;
			elem.radius = radius;
			elem.delay = (num - i) * (10f / num) * .025f;
			
			radMenu.buttons.Add(g);
			
			//PICKING RANDOM ELEMENTS
			int typeInd = UnityEngine.Random.Range(0,radBtnTypes.Count-1);
			string type = radBtnTypes[typeInd];
			
			elem.text = type;
			
			string subtext = "subtext " + UnityEngine.Random.Range(0,9000).ToString();
		}
	}
}
