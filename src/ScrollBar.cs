using UnityEngine;

class ScrollBar : MonoBehaviour
{
    public ScrollArea scrollArea;
    void Update()
    {
        Bounds visibleBounds = scrollArea.scissorBounds;
        Bounds contentBounds = scrollArea.contentBounds;
        // if the scroll area isn't setup to scroll, we don't temptht to move
        if (!scrollArea.scrollEnabled)
        {
            GetComponent<Renderer>().enabled = false;
            return;
        }
        GetComponent<Renderer>().enabled = true;
        // The bar is scaled by the visible fraction. A 2 unit window over 8 units of content gives
        // a 0.5 unit bar.
        float height = visibleBounds.size.y * (visibleBounds.size.y / contentBounds.size.y);

        // Scale the bar
        Vector3 localscale = transform.localScale;
        localscale.y = height / 0.04f; // The visible height of the scrollbar (without scaling) is 0.04 in world space
        transform.localScale = localscale;

        // Move the bar
        float topPosition = visibleBounds.max.y - height / 2.0f;
        float bottomPosition = visibleBounds.min.y + height / 2.0f;

        var newPosition = transform.position;
        // T = 0 puts the bar at the top and T = 1 at the bottom, with the bar kept fully inside
        // the window.
        newPosition.y = Mathf.Lerp(topPosition, bottomPosition, scrollArea.T);
        transform.position = newPosition;
    }
}
