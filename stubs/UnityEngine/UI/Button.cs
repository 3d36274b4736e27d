// Stand-in for UnityEngine.UI.Button (Unity's UI package); not that library. A click (the
// EventSystem's OnPointerClick, or a test calling it) invokes onClick while the button answers.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Answers()) m_OnClick.Invoke();
        }
    }
}
