// Stand-in for UnityEngine.UI.Text (Unity's UI package); not that library. It keeps the string,
// font and alignment; nothing is laid out or drawn.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Font m_Font;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;

        // null is kept as "".
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        public Font font { get { return m_Font; } set { m_Font = value; } }

        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
    }
}
