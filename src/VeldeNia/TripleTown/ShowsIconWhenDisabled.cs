using UnityEngine;

namespace VeldeNia.TripleTown
{
    public class ShowsIconWhenDisabled : MonoBehaviour
    {
        [SerializeField]
        private Texture m_disabledIcon;

        private Texture m_enabledIcon;

        // On disable, the texture will not be enabled until a stage later than OnDisable
        // Thus, for things like a pop-in highlight which dis/enables itself each cycle, we need
        // to track this disabled state during OnDisable
        private bool m_isTextureSwapRequiredOnEnable;

        void Awake()
        {
            // This reads .material, which gives this renderer its own material instance, so the
            // swaps do not touch other objects.
            m_enabledIcon = GetComponent<Renderer>().material.mainTexture;
        }
        
        void OnDisable()
        {
            GetComponent<Renderer>().material.mainTexture = m_disabledIcon;
            // The flag makes sure the enabled texture is restored only after an actual disable.
            m_isTextureSwapRequiredOnEnable = true;
        }

        void OnEnable()
        {
            if (m_isTextureSwapRequiredOnEnable)
            {
                GetComponent<Renderer>().material.mainTexture = m_enabledIcon;
                m_isTextureSwapRequiredOnEnable = false;
            }
        }
    }
}
