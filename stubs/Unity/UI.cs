// Part of a plain stand-in for the Unity engine's UI classes, written for this project; it is not the engine.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour { }

    public class InputField : Selectable
    {
        public enum ContentType { Standard }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [SerializeField] string m_Text = "";
        int caret;

        [field: SerializeField] public ContentType contentType { get; set; }
        public OnValidateInput onValidateInput { get; set; }
        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();
        public bool isFocused { get; private set; }

        // Setting the text does not validate it; the caret goes to its end.
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                caret = value.Length;
                if (value == m_Text) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }

        public void MoveTextEnd(bool shift) => caret = m_Text.Length;
        public void ActivateInputField() => isFocused = true;
        public void Select() => isFocused = true;

        // Hosting: typed characters, as the keyboard gives them; '\b' deletes the one before the caret.
        public void Type(string chars)
        {
            foreach (char typed in chars)
            {
                caret = Math.Min(caret, m_Text.Length);
                if (typed == '\b')
                {
                    if (caret == 0) continue;
                    m_Text = m_Text.Remove(--caret, 1);
                }
                else
                {
                    char c = onValidateInput != null ? onValidateInput(m_Text, caret, typed) : typed;
                    if (c == '\0') continue;
                    caret = Math.Min(caret, m_Text.Length);
                    m_Text = m_Text.Insert(caret++, c.ToString());
                }
                onValueChanged.Invoke(m_Text);
            }
        }
    }
}
