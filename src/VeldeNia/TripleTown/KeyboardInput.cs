/*
 * When the attached button is pressed, opens the on-screen keyboard with the current text, then
 * polls it every frame until it is done or cancelled. The TextMesh's starting text is saved at
 * Start as a placeholder: it becomes the keyboard's placeholder and counts as empty text. A
 * non-null keyboard reference is the only open state, and clearing it stops the polling and lets
 * the next press open a new keyboard.
 */
using UnityEngine;

namespace VeldeNia.TripleTown
{
    // Lets an input field display an on-screen keyboard and writes the entered text into the TextMesh.
    // Currently this will *replace* the previous text.
    [RequireComponent(typeof (TextMesh))]
    [RequireComponent(typeof (DelegateButton))]
    class KeyboardInput : MonoBehaviour
    {
        private TextMesh m_textMesh;
        private string m_placeholderText;
        private TouchScreenKeyboard m_keyboard;

        [SerializeField]
        private TouchScreenKeyboardType m_keyboardType = TouchScreenKeyboardType.Default;

        private void Start()
        {
            m_textMesh = GetComponent<TextMesh>();
            // Read before any edit, so the placeholder is whatever the TextMesh showed at startup.
            m_placeholderText = m_textMesh.text;
            var button = GetComponent<DelegateButton>();
            button.buttonPressed += OnInputStart;
        }

        private void OnInputStart(DelegateButton pushedButton)
        {
            // A press while the keyboard is open is ignored, so the open keyboard is never
            // replaced.
            if (IsShowingKeyboard)
            {
                return;
            }

            OpenKeyboard();
        }

        string CurrentText
        {
            get
            {
                // Example: if the TextMesh still shows its startup text, the keyboard opens empty
                // rather than pre-filled with that text.
                return m_textMesh.text == m_placeholderText ? string.Empty : m_textMesh.text;
            }

            set
            {
                m_textMesh.text = value;
            }
        }

        private void Update()
        {
            if (!IsShowingKeyboard)
            {
                return;
            }

            UpdateKeyboard();
        }

        bool IsShowingKeyboard
        {
            get { return m_keyboard != null; }
        }

        void OpenKeyboard()
        {
            // Keeps the text input field above the keyboard visible while it is on screen.
            TouchScreenKeyboard.hideInput = false;

            var secure = false;
            var alert = false;
            var autocorrection = false;
            var multiline = false;

            m_keyboard = TouchScreenKeyboard.Open(CurrentText, m_keyboardType, autocorrection, multiline, secure, alert, m_placeholderText);
        }

        void UpdateKeyboard()
        {
            // Cancelling drops the keyboard and leaves the TextMesh unchanged.
            if (m_keyboard.wasCanceled)
            {
                m_keyboard = null;
                return;
            }

            if (m_keyboard.done)
            {
                // Writes whatever was typed, even an empty string, replacing the placeholder.
                CurrentText = m_keyboard.text;
                m_keyboard = null;
            }
        }
    }
}
