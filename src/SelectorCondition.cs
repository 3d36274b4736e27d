/*
 * Base for result filters: it finds the GameObjectSelector on the same GameObject, and
 * CullResultWithResearch reruns that selector's search before calling the subclass's CullResult,
 * which does nothing here.
 */
using UnityEngine;

[RequireComponent( typeof(GameObjectSelector))]
public class SelectorCondition : MonoBehaviour {
    public GameObjectSelector targetSelector;

    public SelectorCondition() {
    }

    public virtual void Reset() {
        targetSelector = gameObject.GetComponent<GameObjectSelector>();
    }

    [ContextMenu("Cull Result With Research")]
    public virtual void CullResultWithResearch() {
        targetSelector.SearchType();
        CullResult();
    }

    public virtual void CullResult() {
    }
}
