/*
 * Places prefab instances into the ScrollArea's virtual window as a vertical list and can remove
 * them again. m_heightOffset is the running y for the next item: Start sets it half an item gap
 * below the top of the scissor bounds, each InstancePrefabIntoScrollArea places one item there and
 * then moves the offset down by m_itemVerticalSeperation, and ClearScrollArea destroys every
 * tracked item and resets the offset. Awake must run before Start and before any insert, because
 * both read the ScrollArea reference it fetches.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(ScrollArea))]
[AddComponentMenu("User Interfaces/Scroll Area Constructor")]
public class ScrollAreaConstructor : MonoBehaviour
{
    [SerializeField]
    private float m_itemVerticalSeperation;
    private ScrollArea m_scrollArea;
    private float m_heightOffset;

    [SerializeField]
    private HorizontalAlign m_horizontalAlign = HorizontalAlign.Left;
    /// <summary>
    /// X position for new items: Left and Right give minus or plus half the scissor width, so a
    /// width of 4 gives -2 or 2, and any other value falls through to Center's 0.
    /// </summary>
    private float ItemXPos
    {
        get
        {
            switch (m_horizontalAlign)
            {
                case HorizontalAlign.Left: {return -m_scrollArea.scissorBounds.extents.x;}
                default:
                case HorizontalAlign.Center: {return 0f;}
                case HorizontalAlign.Right: {return m_scrollArea.scissorBounds.extents.x;}
            }
        }
    }

    enum HorizontalAlign
    {
        Left,
        Center,
        Right,
    }

    List<GameObject> m_instancedItems = new List<GameObject>();

    // Call this to remove the instanced items from the scroll area
    public void ClearScrollArea()
    {
        foreach (var instancedItem in m_instancedItems)
        {
            GameObject.Destroy(instancedItem);
        }
        m_instancedItems.Clear();
        // Same starting point as Start: with extents.y of 1.5 and a gap of 0.4, the next item
        // lands at 1.3.
        m_heightOffset = m_scrollArea.scissorBounds.extents.y - (m_itemVerticalSeperation * 0.5f);
    }

    public T InstancePrefabIntoScrollArea<T>(T prefabComponent) where T : UnityEngine.Component
    {
        var instance = GameObject.Instantiate(prefabComponent.gameObject);
        T component = instance.GetComponent<T>();
        m_instancedItems.Add(instance);

        instance.transform.parent = m_scrollArea.VirtualWindowItemHolder.transform;
        instance.transform.localPosition = new Vector3(ItemXPos, m_heightOffset, 0f);
        // Only the root's layer is set here, to ScrollLayer, the layer the virtual window camera
        // renders.
        instance.layer = m_scrollArea.ScrollLayer;

        // ClearScrollArea resets this offset, so items added after a clear start again at the top.
        m_heightOffset -= m_itemVerticalSeperation;

        return component;
    }

    void Awake()
    {
        m_scrollArea = GetComponent<ScrollArea>();
    }

    void Start()
    {
        m_heightOffset = m_scrollArea.scissorBounds.extents.y - (m_itemVerticalSeperation * 0.5f);
    }
}
