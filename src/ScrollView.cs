/*
 * Scrolls its children horizontally as a carousel spaced `distance` apart. It is dragged by mouse
 * or touch that starts inside the cached BoxCollider2D bounds. On release it either glides with
 * decaying speed (TypeMove.Free) or snaps to a slot that is a multiple of `distance` from
 * `xAwake`. With `loop` off, movement is resisted past -xMax and -xMin, and the content is pulled
 * back to `left` or `right`. Clicks routed through the shared OnButton onto another ItemScrollView
 * child slide the view by that item's slot offset. The static `enable` gates every instance.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider2D))]
public class ScrollView : MonoBehaviour {

	public delegate void EventDelegate();
	[SerializeField]
	private Camera cameraControl;
	[SerializeField]
	private TypeMove typeMove;
	[SerializeField]
	private bool touchBeside = true;
	[SerializeField]
	private float friction;
	[SerializeField]
	private float forceLimit;
	[SerializeField]
	private bool single;
	[Range(0,1)]
	public float alphaFade = 1;
	[Range(0,1)]
	public float accuracy = 0.5f;
	public float distance;
	public float scaleMin;
	private float left;
	private float right;
	private Vector3 offset;
	private Vector3 mouseOldPosition;
	private float speed;
	private Coroutine move;
	private Coroutine moveBack;
	private float xThis;
	private float xMax;
	private float xMin;
	private float xAwake;
	private bool push;
	private bool swipe;
	private Vector3 startPos;
	private Coroutine moveBeside;
	private Bounds bounds;
	private int touchCount;
	[HideInInspector]
	public GameObject main;
	public bool loop = true;
	[HideInInspector]
	public Vector3 scrollViewPosition = Vector3.zero;
	public EventDelegate OnCenter;
	public EventDelegate OnOutCenter;

	void Awake () 
	{
		xAwake = transform.position.x; 
		// CreateButtonControl returns the shared OnButton when one exists, so every ScrollView
		// subscribes to the same click source and filters by its own bounds.
		OnButton buttonControl = OnButton.CreateButtonControl ("ControlButton" + name);
		buttonControl.onClick += OnClick;
	}
	void Start()
	{
		SetPosition ();
		bounds = GetComponent<BoxCollider2D>().bounds;
		// Bounds are cached first; disabling the collider keeps it out of OnButton's raycasts, and
		// the touch area stays where it was at Start while the transform scrolls.
		GetComponent<BoxCollider2D> ().enabled = false;
		xMax = GetXMax ();
		xMin = GetXMin ();
		// With unit scale, 5 children at local x 0 to 8 and orthographic size 3, left becomes -5
		// and right -3.
		left = -xMax;
		right = -xMin;
		left+=cameraControl.orthographicSize;
		right-=cameraControl.orthographicSize;
		MoveToRight ();
	}

	void OnDisable()
	{
		SetStartPosition(new Vector3 (xAwake,0,0));
	}
		
	private void SetPosition()
	{
		Vector3 firstPos = transform.GetChild (0).position;
		for (int i = 1; i < transform.childCount; i++) {
			transform.GetChild (i).position = firstPos + new Vector3 (distance * i, 0, 0);
		}
	}

	private float GetXMax()
	{
		float yMaxNow = transform.GetChild (0).localPosition.x;
		for (int i = transform.childCount, j = 1; j < i; j++) {
			float yNow = transform.GetChild (j).localPosition.x;
			if (yMaxNow < yNow) {
				yMaxNow = yNow;
			}
		}
		return yMaxNow;
	}

	private float GetXMin()
	{
		float yMinNow = transform.GetChild (0).localPosition.x;
		for (int i = transform.childCount, j = 1; j < i; j++) {
			float yNow = transform.GetChild (j).localPosition.x;
			if (yMinNow > yNow) {
				yMinNow = yNow;
			}
		}
		return yMinNow;
	}

	private bool CheckOnBound(Vector3 mousePosition)
	{
		return mousePosition.x < bounds.center.x+bounds.extents.x && mousePosition.x > bounds.center.x-bounds.extents.x && mousePosition.y < bounds.center.y+bounds.extents.y && mousePosition.y > bounds.center.y-bounds.extents.y;
	}

	public static bool enable = true;
	void Update () 
	{
		if (!enable) {
			return;
		}
		Vector3 mouseNow = cameraControl.ScreenToWorldPoint (Input.mousePosition);
		// A press also starts when the number of touches changes while any remain, such as a
		// second finger landing.
		if (Input.GetMouseButtonDown (0)||Input.touchCount>0&&touchCount!=Input.touchCount) {
			if(CheckOnBound(mouseNow))
			{
				push = true;
				swipe = false;
				touchCount = Input.touchCount;
				offset = mouseNow - transform.position;
				mouseOldPosition = mouseNow;
				startPos.x = mouseNow.x;
				// Nearest slot: with xAwake 1, distance 2 and x 4.2, (4.2-1)/2 is 1.6, which
				// rounds to 2, giving 5.
				xThis = Mathf.RoundToInt ((transform.position.x - xAwake) / distance) * distance + xAwake;
				if (move != null) {
					StopCoroutine (move);
					move = null;
				}
				if (moveBack != null) {
					StopCoroutine (moveBack);
					moveBack = null;
				}
				StopMove (moveBeside);
			}
			else
			{
				push = false;
			}
		}
		if (Input.GetMouseButton (0)&&push) 
		{
			Vector3 mouse = mouseNow-offset;
			mouse.y = transform.position.y;
			if (!loop) 
			{
				if (transform.position.x < -xMax) 
				{
					// Past -xMax the overshoot is divided down: with xMax 8, forceLimit 20 and raw
					// x -10, the overshoot of -2 is divided by 11, giving -8.18.
					mouse.x = -xMax+(mouseNow.x - offset.x + xMax)/(1 + Mathf.Abs (mouseNow.x - offset.x) * forceLimit / 20f);
				}
				else if (transform.position.x > -xMin) 
				{
					mouse.x = -xMin+(mouseNow.x - offset.x + xMin)/(1 + Mathf.Abs (mouseNow.x - offset.x) * forceLimit / 20f);
				}
			}
			// The lerp factor uses unscaled time, so dragging still follows the pointer when
			// timeScale is 0.
			transform.position = Vector3.Lerp (transform.position,mouse,20*Time.unscaledDeltaTime);
		}
		if (Input.GetMouseButtonUp (0)&&push) 
		{
			push = false;
			// A button swipe started during this press suppresses the fling or snap so the two
			// moves don't compete.
			if (swipe)
				return;
			// The release velocity is only the last frame's pointer delta, because
			// mouseOldPosition is refreshed every frame.
			Vector3 direction = mouseNow - mouseOldPosition;
			direction.y = 0;
			direction.z = 0;
			if (typeMove == TypeMove.Free) {
				move = StartCoroutine (AddForce (direction));
			}
			else
			{
				MoveFollowTarget(direction);
			}
		}
		mouseOldPosition = mouseNow;
	}

	private void MoveFollowTarget(Vector3 direction)
	{
		// A last-frame delta of 0.8 gives 2 slots; single reduces any nonzero count to plus or
		// minus 1 from the slot saved at press, otherwise the slot is recomputed from the current
		// position.
		float value = Mathf.RoundToInt (direction.x * 2);
		if (single) { // Cho chi di chuyen 1 ptu
			if(value!=0)
				value/=Mathf.Abs(value);
		} else {
			xThis = Mathf.RoundToInt ((transform.position.x - xAwake) / distance) * distance + xAwake;
		}
		float x = value * distance + xThis;
		if (!loop) {
			x = x > -xMin ? -xMin : x;
			x = x < -xMax ? -xMax : x;
		}
		direction.x = x;
		direction.y = transform.position.y;
		moveBack = StartCoroutine (MoveTo (direction, 10 * friction));
	}

	private IEnumerator AddForce(Vector3 direction)
	{
		// Each frame moves by direction times speed, then divides speed by 1+friction; friction
		// 0.1 gives 1, 0.909, 0.826 and so on. Past a bound, speed also drops by overshoot times
		// friction, ending the glide sooner.
		speed = 1f;
		while(speed>Mathf.Epsilon)
		{
			transform.Translate (direction*speed);
			speed/=(1+friction);
			if (!loop) {
				if (transform.position.x < left || transform.position.x > right) {
					if (transform.position.x < left) {
						Vector3 end = transform.position;
						end.x = left;
						speed-= Vector3.Distance (transform.position, end)*friction;
					} else if (transform.position.x > right) {
						Vector3 end = transform.position;
						end.x = right;
						speed-= Vector3.Distance (transform.position, end)*friction;
					}
					if (Vector3.SqrMagnitude (direction) < Mathf.Epsilon) {
						speed = 0;
					}
				}
			}
			scrollViewPosition = transform.position;
			yield return null;
		}
		if (!loop) {
			if (transform.position.x < left) {
				MoveToLeft ();
			} else if (transform.position.x > right) {
				MoveToRight ();
			}
		}
	}

	public void MoveToLeft()
	{
		if (!loop) {
			Vector3 end = transform.position;
			end.x = left;
			// Nothing starts while moveBack still holds a coroutine reference.
			if (moveBack == null) {
				moveBack = StartCoroutine (MoveTo (end, 2));
			}
		}
	}

	public void MoveToRight()
	{
		if (!loop) {
			Vector3 end = transform.position;
			end.x = right;
			if (moveBack == null) {
				moveBack = StartCoroutine (MoveTo (end, 2));
			}
		}
	}

	private IEnumerator MoveTo(Vector3 end, float speed)
	{
		scrollViewPosition = end;
		// The loop ends only on exact equality, and scrollViewPosition already reports the target
		// while moving.
		while (transform.position!=end) {
			transform.position = Vector3.Lerp (transform.position, end,speed*Time.smoothDeltaTime);
			yield return null;
		}
	}

	private void OnClick(GameObject button)
	{
		if (button.GetComponent<ItemScrollView> () != null && button!=main && touchBeside) {
			Vector3 pos = cameraControl.ScreenToWorldPoint (Input.mousePosition);
			if (CheckOnBound(pos)) {
				SwipeByButton (button.transform.position);
			}
		}
	}
		
	void StopMove(Coroutine coroutine)
	{
		if (coroutine != null) {
			StopCoroutine (coroutine);
		}
	}

	private void MoveToTarget(Vector3 end)
	{
		if (gameObject.activeSelf) {
			StopMove (moveBeside);
			moveBeside = StartCoroutine (MoveTo (end, 10 * friction));
		}
	}

	public void SwipeByButton(Vector3 position)
	{
		swipe = true;
		Vector3 direction = transform.position;
		// The target is the current slot minus the item's slot offset: with xAwake 0, distance 2,
		// view at 4.1 and item at 6.3, the target is 4 - 6 = -2.
		direction.x = Mathf.RoundToInt ((transform.position.x - xAwake) / distance) * distance + xAwake - Mathf.RoundToInt ((position.x - xAwake) / distance) * distance;
		StopMove (move);
		StopMove (moveBack);
		MoveToTarget (direction);
	}

	private void SetStartPosition(Vector3 position)
	{
		Vector3 direction = transform.position;
		// Called with xAwake on disable, the item offset is 0, so the view just snaps to its
		// nearest slot.
		direction.x = Mathf.RoundToInt ((transform.position.x - xAwake) / distance) * distance + xAwake - Mathf.RoundToInt ((position.x - xAwake) / distance) * distance;
		transform.position = direction;
	}
}
