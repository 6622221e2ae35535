// Stand-in for TextMesh Pro's input field: keeps its text; setting it raises onValueChanged. Reads no keyboard.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public OnChangeEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public string text
        {
            get => m_Text;
            set
            {
                // Unlike TMP, no character limit or content validation trims the new text.
                string next = value ?? string.Empty;
                if (m_Text == next)
                    return;
                m_Text = next;
                m_OnValueChanged.Invoke(next);
            }
        }
    }
}
