/*
 * Fits an object to screens whose aspect differs from 16:9, treating the transform and camera
 * values captured in Awake as the 16:9 baseline. AnchorUI either stretches a background vertically
 * or moves a UI element by an amount based on cameraLookAt's orthographic size, and ResizeCamera
 * scales an attached orthographic camera. Both run at startup and again on MenuManager's resize
 * event.
 */
using UnityEngine;

public class MultiScreen : MonoBehaviour
{
    public bool log;
    float ratioDefault;

    public bool UI;
    public bool isBG;
    public Camera cameraLookAt;
    public Anchor anchor;
    float sizeCamreraLookAt;

    Vector3 rootPostion;
    Vector3 rootLocalScale;
    float rootSizeCamera;
    void Awake()
    {
        rootLocalScale = transform.localScale;
        rootPostion = transform.position;
        if (GetComponent<Camera>() != null)
        {
            rootSizeCamera = GetComponent<Camera>().orthographicSize;
        }
        if (cameraLookAt != null)
        {
            sizeCamreraLookAt = cameraLookAt.orthographicSize;
        }
        AnchorUI();
    }
    // Use this for initialization
    void Start()
    {
        // Without a MenuManager the layout is computed only once.
        if (MenuManager.instance != null)
        {
            MenuManager.instance.onResizeResolution += OnResize;
        }
        ResizeCamera();
    }

    void AnchorUI()
    {
        ratioDefault = 16 / 9f;
        // A 1920x1080 screen gives 16/9 × 1080/1920 = 1, so nothing changes; 2400x1080 gives 0.8
        // and 1024x768 gives about 1.33.
        float ratio = ratioDefault * Screen.height / Screen.width;
        if (isBG && !UI)
        {
            Vector3 scale = transform.localScale;
            scale.y = ratio * rootLocalScale.y;
            transform.localScale = scale;
        }
        if (UI)
        {
            if (log)
                print(rootPostion);
            if (anchor == Anchor.Top)
            {
                // Moves up by the half-height the camera gains: with size 5 and ratio 1.2 the
                // element rises by 1.
                transform.position = rootPostion + new Vector3(0, sizeCamreraLookAt * (ratio - 1), 0);
            }
            else if (anchor == Anchor.Bottom)
            {
                transform.position = rootPostion - new Vector3(0, sizeCamreraLookAt * (ratio - 1), 0);
            }
            else
            if (anchor == Anchor.Middle)
            {
                Vector3 pos = rootPostion;
                // Scales the element's vertical distance from the camera centre by ratio; this
                // branch needs cameraLookAt assigned.
                pos.y = cameraLookAt.transform.position.y + (pos.y - cameraLookAt.transform.position.y) * ratio;
                transform.position = pos;
            }
        }
    }
    void ResizeCamera()
    {
        ratioDefault = 16 / 9f;
        float ratio = ratioDefault * Screen.height / Screen.width;
        if (GetComponent<Camera>() != null)
        {
            GetComponent<Camera>().orthographicSize = rootSizeCamera * ratio;
        }
    }

    void OnResize()
    {
        AnchorUI();
        ResizeCamera();
    }
}
