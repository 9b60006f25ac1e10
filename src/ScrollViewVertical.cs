/*
 * Implements mouse-drag vertical scrolling of whichever object is assigned to scrollView, within
 * local y from yMin to yMax. Update starts a drag only when the press lands inside boxColider's
 * bounds, follows the mouse with resistance past a limit, and on release hands the last frame's
 * mouse delta to MoveAdd for momentum. When motion ends out of range, MoveToLimitFlag starts
 * MoveTo to ease back to the crossed limit. Assigning scrollView stops both coroutines and resets
 * the position through SetStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollViewVertical : MonoBehaviour
{
    [SerializeField] BoxCollider2D boxColider;
    [SerializeField] Camera cameraControl;
    [SerializeField] GameObject view;
    [SerializeField] float friction;

    [SerializeField] float forceLimit;

    public float yMax;
    public float yMin;

    Coroutine moveAdd, moveTo;
    GameObject SCROLLVIEW;
    float yOffset;
    float yOld;
    bool push = false;

    public GameObject scrollView
    {
        get { return SCROLLVIEW; }
        set
        {
            if (moveAdd != null) StopCoroutine(moveAdd);
            if (moveTo != null) StopCoroutine(moveTo);
            SCROLLVIEW = value;
            SetStart();
        }

    }
    void OnEnable()
    {
        scrollView = view;
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 mousePosition = cameraControl.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (CheckInBound(mousePosition))
            {
                if (moveAdd != null) StopCoroutine(moveAdd);
                if (moveTo != null) StopCoroutine(moveTo);
                push = true;
                // Stores the grab point so the content keeps its offset from the cursor instead of
                // jumping to it.
                yOffset = mousePosition.y - scrollView.transform.localPosition.y;

            }
        }
        if (Input.GetMouseButton(0) && push)
        {
            Vector3 pos = scrollView.transform.localPosition;
            float yLimit = CheckOut();
            if (!float.IsNaN(yLimit))
            {
                // Rubber-band drag: with yMax 0, forceLimit 10 and a wanted y of 2, the content
                // sits at 0 + 2 / (1 + 2 × 10 / 20) = 1.
                pos.y = yLimit + (mousePosition.y - yOffset - yLimit) / (1 + Mathf.Abs(mousePosition.y - yOffset) * forceLimit / 20);
            }
            else
            {
                pos.y = mousePosition.y - yOffset;
            }
            scrollView.transform.localPosition = pos;
        }
        if (Input.GetMouseButtonUp(0) && push)
        {
            push = false;
            // yOld is the previous frame's mouse y, so momentum is just the last frame's movement.
            moveAdd = StartCoroutine(MoveAdd(new Vector3(0, mousePosition.y - yOld, 0)));
        }
        yOld = mousePosition.y;
    }
    /// <summary>
    /// Returns the crossed limit, or NaN while in bounds.
    /// </summary>
    float CheckOut()
    {
        float yLimit = float.NaN;
        if (scrollView.transform.localPosition.y > yMax)
        {
            yLimit = yMax;
        }
        else if (scrollView.transform.localPosition.y < yMin)
        {
            yLimit = yMin;
        }
        return yLimit;
    }
    bool CheckInBound(Vector3 mousePosition)
    {
        Bounds bound = boxColider.bounds;
        return mousePosition.y < bound.max.y && mousePosition.y > bound.min.y && mousePosition.x > bound.min.x && mousePosition.x < bound.max.x;
    }

    IEnumerator MoveAdd(Vector3 direction)
    {
        float speed = 1;
        float limit = Mathf.Epsilon;
        // Speed shrinks by 1 + friction each frame; once out of range the limit becomes 1, which
        // speed no longer exceeds when friction is non-negative, so the glide ends.
        while (speed > limit)
        {
            scrollView.transform.Translate(direction * speed);
            speed /= (1 + friction);
            if (!float.IsNaN(CheckOut()))
            {
                limit = 1;
                speed /= (1 + friction);
            }
            yield return null;
        }
        MoveToLimitFlag();
    }
    public void SetStart()
    {
        Vector3 pos = scrollView.transform.localPosition;
        // Each newly assigned content starts at local y -5, then eases back if that lies outside
        // the range.
        pos.y = -5;
        scrollView.transform.localPosition = pos;
        MoveToLimitFlag();
    }
    public void MoveToLimitFlag()
    {
        float yLimit = CheckOut();
        if (!float.IsNaN(yLimit))
        {
            moveTo = StartCoroutine(MoveTo(yLimit));
        }
    }
    IEnumerator MoveTo(float yLimit)
    {
        Vector3 end = scrollView.transform.localPosition;
        end.y = yLimit;
        // Lerp closes a fraction of the gap each frame, so the loop ends through Unity's
        // approximate Vector3 equality.
        while (scrollView.transform.localPosition != end)
        {
            scrollView.transform.localPosition = Vector3.Lerp(scrollView.transform.localPosition, end, Time.unscaledDeltaTime * forceLimit);
            yield return null;
        }
    }
}
