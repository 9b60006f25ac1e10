/*
 * Scrolls the map board along a diagonal by drag and fling. Every move keeps the x and y offsets
 * from startPosition equal. Dragging uses the larger of the two offsets, and a release starts
 * AddForce with the last frame's pointer movement, which slows down step by step. If the fling
 * ends beyond yMax or yMin, MoveTo eases the board back to that bound. MenuManager turns
 * enableScroll off while boards are open, and new presses stop any running fling or easing through
 * the stored coroutine handles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollMap : MonoBehaviour
{
    public static GameObject center = null;

    [SerializeField] private Camera cameraControl;
    /// <summary>
    /// World y limits checked only by AddForce; a drag can still go past them.
    /// </summary>
    [SerializeField] private float yMax;
    [SerializeField] private float yMin;

    Coroutine addForce;
    Coroutine moveTo;
    private Vector3 offsetPosition;
    private bool push;
    private Vector3 mouseOldPosition;    
    private Vector3 startPosition;   
    /// <summary>
    /// Filled once in Awake from the children that exist at that time.
    /// </summary>
    private List<GameObject> listChild = new List<GameObject>();
    public bool enableScroll = true;

    private void Awake()
    {
        startPosition = transform.position;

        GetChild();
    }

    private void OnEnable()
    {
        // Each enable starts the board 5 units up and right, and ScrollDown slides it back to
        // startPosition.
        transform.position = startPosition + new Vector3(5f, 5f, 0f);
        ScrollDown();
    }

    private void OnDisable()
    {
        StopCoroutine(moveTo);
    }

    public void ScrollDown()
    {
        moveTo = StartCoroutine(MoveTo(startPosition, 2f));
    }

    private void GetChild()
    {        
        for (int i = 0; i < transform.childCount; i++)
        {
            listChild.Add(transform.GetChild(i).gameObject);
        }
    }

    // <-1
    private GameObject GetChildCenter()
    {
        GameObject child = listChild[0];

        foreach (GameObject m in listChild)
        {
            if (child.transform.position.y < -1 || m.transform.position.y < child.transform.position.y)
            {
                child = m;
            }
        }

        if (child.transform.position.y < -1)
        {
            child = null;
        }
        return child;
    }

    void Update()
    {
        Vector3 mousePosition = cameraControl.ScreenToWorldPoint(Input.mousePosition);

        if (!enableScroll)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (addForce != null)
            {
                StopCoroutine(addForce);
            }
            if (moveTo != null)
            {
                StopCoroutine(moveTo);
            }
            push = true;
            // The offset keeps the grabbed point of the board under the pointer while dragging.
            offsetPosition = mousePosition - transform.position;
        }     

        if(Input.GetMouseButton(0) && push)
        {
            Vector3 a = mousePosition - offsetPosition;
            Vector3 vector = a - startPosition;
            // The larger signed component wins, not the larger magnitude: an offset of (0.3, -0.2)
            // becomes (0.3, 0.3), and (-0.5, -0.1) becomes (-0.1, -0.1).
            float max = vector.x > vector.y ? vector.x : vector.y;
            vector = new Vector3(max, max, vector.z);
            a = vector + startPosition;
            transform.position = a;
        }
        
        if (Input.GetMouseButtonUp(0) && push)
        {
            push = false;
            // The fling direction is the pointer's movement over the last frame, made diagonal the
            // same way as the drag.
            Vector3 direction = mousePosition - mouseOldPosition;
            float max = direction.x > direction.y ? direction.x : direction.y;
            direction = new Vector3(max, max, direction.z);
            addForce = StartCoroutine(AddForce(direction, 0.1f));
        }
        // Not updated while scrolling is disabled, because of the early return above.
        mouseOldPosition = mousePosition;
    }

    IEnumerator MoveTo(Vector3 end, float speed)
    {       
        end.z = transform.position.z;
        // Unity's Vector3 inequality is approximate, so the loop ends once the board is within a
        // tiny distance of end.
        while (transform.position != end)
        {
            transform.position = Vector3.Lerp(transform.position, end, Time.deltaTime * speed);
            yield return null;
        }
    }

    IEnumerator AddForce(Vector3 direction, float friction)
    {
        // Each step divides speed by 1.1 (1, 0.909, 0.826 and so on); outside the limits, 0.1 is
        // also subtracted, so the motion stops within a few steps.
        float speed = 1;
        while (speed > 0)
        {
            transform.Translate(direction * speed);
            speed /= (1f + friction);
            if (transform.position.y > yMax || transform.position.y < yMin)
            {
                speed -= friction;               
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }

        // After an overshoot, the board eases back along its diagonal to the crossed bound.
        if (transform.position.y > yMax)
        {
            // The target is the point on the diagonal whose y equals yMax, e.g. a start of (0, 0)
            // and a yMax of 4 give (4, 4).
            Vector3 end = new Vector3(yMax - startPosition.y, yMax - startPosition.y, 0f) + startPosition;
            end.z = transform.position.z;
            moveTo = StartCoroutine(MoveTo(end, 3f));
        }
        else if (transform.position.y < yMin)
        {
            Vector3 end = new Vector3(yMin - startPosition.y, yMin - startPosition.y, 0f) + startPosition;
            end.z = transform.position.z;
            moveTo = StartCoroutine(MoveTo(end, 3f));
        }
    }
}
