// Stand-in for UnityEngine.UI.InputField (Unity's UI package); not that library. No keyboard
// reaches it: a test sets text as a player would type it. The text is shown in textComponent and
// the placeholder shows while the text is empty.
namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public class InputField : Selectable
    {
        [SerializeField] Text m_TextComponent;
        [SerializeField] Graphic m_Placeholder;
        [SerializeField] string m_Text = "";

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; } }

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                if (m_TextComponent != null) m_TextComponent.text = m_Text;
                if (m_Placeholder != null) m_Placeholder.enabled = m_Text.Length == 0;
            }
        }

        // Focus only matters to a keyboard, which the stand-in does not have.
        public void ActivateInputField() { }

        public void DeactivateInputField() { }

        public void Rebuild(CanvasUpdate update) { }
    }
}
