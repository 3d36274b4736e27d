// Stand-in for UnityEngine.EventSystems.UIBehaviour and EventSystem (Unity's UI package); not that
// library. UIBehaviour is the MonoBehaviour base of the UI components. The stand-in sends no input:
// a test calls the handler that the EventSystem would call.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    // Only the type that event data is made with; it dispatches nothing.
    public class EventSystem : UIBehaviour { }
}
