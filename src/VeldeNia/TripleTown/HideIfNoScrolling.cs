/*
 * Each frame, shows or hides this object's Renderer to match whether the referenced ScrollArea has
 * scrolling enabled.
 */
using UnityEngine;

namespace VeldeNia.TripleTown
{
    class HideIfNoScrolling : MonoBehaviour
    {
        [SerializeField] private ScrollArea m_scrollArea;

        private void Update()
        {
            var shouldRender = m_scrollArea.scrollEnabled;

            GetComponent<Renderer>().enabled = shouldRender;
        }
    }
}
