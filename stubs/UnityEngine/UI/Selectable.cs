// Stand-in for UnityEngine.UI.Selectable (Unity's UI package); not that library. The base of the
// controls: whether they answer the player, and the graphic that shows their state.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }

        // A control answers while it is active, enabled and interactable.
        protected bool Answers() { return isActiveAndEnabled && m_Interactable; }
    }
}
