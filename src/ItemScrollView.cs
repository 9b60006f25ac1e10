/*
 * Scales and fades one child of a ScrollView by its horizontal distance from the first child's x,
 * and tracks which item sits at the center. An item within accuracy × distance becomes
 * scrollView.main, takes the center from the previous main and fires OnCenter. Moving away fires
 * OnOutCenter.
 */
using UnityEngine;

public class ItemScrollView : MonoBehaviour
{
    private ScrollView scrollView;
    private SpriteRenderer spriteRenderer;
    private Vector3 rootScale;
    private float xCenter;
    private bool isCenter = false;

    void Start()
    {
        scrollView = transform.parent.GetComponent<ScrollView>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        rootScale = transform.localScale;
        // The center x is read once, at Start, from the world position of the parent's first
        // child.
        xCenter = transform.parent.GetChild(0).position.x;
    }

    void Update()
    {
        float offset = Mathf.Abs(transform.position.x - xCenter);
        // The ratio is clamped to 0–1. With distance 2 and offset 1 the ratio is 0.5, so the scale
        // lies halfway between full and scaleMin and alpha lies halfway between 1 and alphaFade.
        // Any offset past distance gives the minimum.
        float ratio = Mathf.Clamp01(offset / scrollView.distance);
        transform.localScale = rootScale * Mathf.Lerp(1f, scrollView.scaleMin, ratio);
        if (spriteRenderer != null)
        {
            Color color = spriteRenderer.color;
            color.a = Mathf.Lerp(1f, scrollView.alphaFade, ratio);
            spriteRenderer.color = color;
        }

        bool onCenter = offset <= scrollView.accuracy * scrollView.distance;
        if (onCenter && !isCenter)
        {
            // The previous main gives up the center first, so only one item keeps isCenter set.
            if (scrollView.main != null && scrollView.main != gameObject)
            {
                scrollView.main.GetComponent<ItemScrollView>().OutCenter();
            }
            isCenter = true;
            scrollView.main = gameObject;
            if (scrollView.OnCenter != null)
            {
                scrollView.OnCenter();
            }
        }
        else if (!onCenter && isCenter)
        {
            OutCenter();
        }
    }

    private void OutCenter()
    {
        // The guard makes OnOutCenter fire only once each time an item leaves the center.
        if (isCenter)
        {
            isCenter = false;
            if (scrollView.OnOutCenter != null)
            {
                scrollView.OnOutCenter();
            }
        }
    }
}
