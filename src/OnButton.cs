/*
 * Turns left-button mouse input into press events on 2D colliders and publishes them through the
 * delegate fields. Each frame it raycasts from the pointer and tracks the object pressed in
 * `button`. It raises onDown, onExit, onMove, onUp, onUpOver and onClick as the press goes on. A
 * click needs the release over the same object while `active` is still true. `active` is cleared
 * by the CancelButton timeout or by the pointer drifting farther than Setting.radius from
 * `startPos`.
 */
using System.Collections;
using UnityEngine;
using System;

public class OnButton : MonoBehaviour
{
	public delegate void ClickOn(GameObject button);

	/// <summary>
	/// timeClick is the number of seconds a press stays clickable; radius is the world-space drift
	/// from the press point at which the press becomes a move.
	/// </summary>
	public class Setting
	{
		public float timeClick = 0.2f;
		public float radius = 0.2f;
	}

	public static Action<GameObject> soundOnButton;
	public ClickOn onClick;
	public ClickOn onDown;
	public ClickOn onUp;
	public ClickOn onUpOver;
	public ClickOn onMove;
	public ClickOn onCancel;
	public ClickOn onExit;
	public Setting settingButton = new Setting();
	public static OnButton instance = null;
	private GameObject button;
	private bool active;
	private RaycastHit2D hit;
	private Coroutine cancelButton;
	private Vector3 startPos = Vector3.one;
	void Awake()
	{
		instance = this;
	}
	public static OnButton CreateButtonControl(string name)
	{
		// Any existing instance is returned as is, so the name only applies to the first control
		// created; Awake of the new component sets instance.
		if (instance == null)
		{
			return new GameObject { name = name}.AddComponent<OnButton>();	
		}
		return instance;
	
	}
	public static OnButton CreateButtonControl()
	{
		return CreateButtonControl("Event System: Button");
	}
	void Update()
	{

		// Cameras are tried from last to first, and the first whose 2D ray hits a collider
		// converts the pointer to world space; with no hit, camera 0 is used and hit stays empty.
		Camera cameraControl = Camera.allCameras[0];
		for (int i = Camera.allCamerasCount - 1; i > -1; i--)
		{
			Ray ray = Camera.allCameras[i].ScreenPointToRay(Input.mousePosition);
			hit = Physics2D.Raycast(ray.origin, ray.direction);
			if (hit.collider != null)
			{
				cameraControl = Camera.allCameras[i];
				break;
			}
		}
		Vector3 mousePosition = cameraControl.ScreenToWorldPoint(Input.mousePosition);
		if (hit.collider != null)
		{
			// Leaving the pressed object stops the timeout and fires onExit; `button` is not
			// cleared here, so this repeats on each frame until a move or release clears it.
			if (button != hit.collider.gameObject)
			{
				if (button != null)
				{
					if (cancelButton != null)
					{
						StopCoroutine(cancelButton);
					}
					if (onExit != null)
						onExit(button);
				}
			}
		}
		else
		{
			if (button != null)
			{
				if (cancelButton != null)
				{
					StopCoroutine(cancelButton);
				}
				if (onExit != null)
					onExit(button);
			}

		}
		if (Input.GetMouseButtonDown(0))
		{
			if (hit.collider != null)
			{
				active = true;
				button = hit.collider.gameObject;
				startPos = mousePosition;
				if (onDown != null)
					onDown(button);
				if (cancelButton != null)
				{
					StopCoroutine(cancelButton);
				}
				cancelButton = StartCoroutine(CancelButton(button));
			}
			else
				button = null;
		}
		// With radius 0.2, a press at x 1.0 followed by the pointer at x 1.3 gives distance 0.3,
		// so the click is lost; the press is dropped only when onMove is set.
		if (Vector3.Distance(mousePosition, startPos) > settingButton.radius)
		{
			active = false;
			if (onMove!=null && button != null)
			{
				if (cancelButton != null)
				{
					StopCoroutine(cancelButton);
				}
				onMove(button);
				button = null;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (onUp != null && button != null)
				onUp(button);
			if (onUpOver != null && button != null && hit.collider != null && hit.collider.gameObject == button)
			{
				if (soundOnButton!=null)
					soundOnButton(button);
				onUpOver(button);
			}
			// `active` must still be true, so the release has to come within timeClick and without
			// a move past radius.
			if (hit.collider != null && hit.collider.gameObject == button && active && onClick != null)
				onClick(button);
			button = null;

		}
	}
	/// <summary>
	/// Fires onCancel for the pressed object after timeClick seconds and ends clickability; a new
	/// press or an exit stops it first.
	/// </summary>
	IEnumerator CancelButton(GameObject button)
	{
		yield return new WaitForSeconds(settingButton.timeClick);
		if (onCancel != null)
			onCancel(button);
		active = false;
	}
}
