/*
 * Reports multi-touch contact with 2D colliders on `layerMask`, raycasting each touch through
 * `cameraControl`, which CreateTouchControl sets. onDown, onUp and OnHold fire per touch for
 * Began, Ended and each frame of contact. Objects hit this frame are then compared with last
 * frame's set to raise onEnter for new ones and onExit for ones no longer touched.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnTouchButton : MonoBehaviour {

	public delegate void EventTouchButton(GameObject button);
	[HideInInspector]
	public LayerMask layerMask;
	[HideInInspector]
	public Camera cameraControl;
	public EventTouchButton onExit;
	public EventTouchButton onEnter;
	public EventTouchButton onDown;
	public EventTouchButton onUp;
	public EventTouchButton OnHold;
	private List<GameObject> listButton = new List<GameObject>();
	private List<GameObject> listOld = new List<GameObject>();
	public static OnTouchButton CreateTouchControl(Camera camerControl, LayerMask layerMask){
		GameObject thisObject = new GameObject("TouchControl");
		OnTouchButton touch = thisObject.AddComponent<OnTouchButton>();
		touch.layerMask = layerMask;
		touch.cameraControl = camerControl;
		return touch;
	}

	void Update () 
	{
		if(Input.touchCount>0)
		{
			for(int i=0;i<Input.touchCount;i++)
			{
				Touch touch = Input.GetTouch(i);	
				Ray ray = cameraControl.ScreenPointToRay(touch.position);
				RaycastHit2D hit = Physics2D.Raycast(ray.origin,ray.direction,Mathf.Infinity,layerMask);
				if(hit.collider!=null)
				{
					GameObject button = hit.collider.gameObject;	
					// Two fingers on one object add it once, so enter and exit fire once per
					// object, while onDown and OnHold still fire per touch.
					if(!listButton.Contains(button))
					{
						listButton.Add(button);
					}
					if(touch.phase == TouchPhase.Began)
					{
						if(onDown!=null)
							onDown(button);
					}
					if(touch.phase == TouchPhase.Ended)
					{
						if(onUp!=null)
							onUp(button);
					}
					if(OnHold!=null)
						OnHold(button);
				}
			}	
		}

		foreach(GameObject button in listButton)
		{
			if(!listOld.Contains(button))
			{
				if(onEnter!=null)
					onEnter(button);
			}
		}

		foreach(GameObject button in listOld)
		{
			if(!listButton.Contains(button))
			{
				if(onExit!=null)
					onExit(button);
			}
		}
		// This frame's set becomes the previous set for the next comparison, and listButton is
		// emptied to collect fresh hits.
		listOld.Clear();
		foreach(GameObject button in listButton)
		{
			listOld.Add(button);
		}
		listButton.Clear();		
	}

}
