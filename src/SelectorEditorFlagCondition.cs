/*
 * Adds nothing to SelectorCondition, so its culling leaves results untouched.
 */
using UnityEngine;

public class SelectorEditorFlagCondition : SelectorCondition {

    public SelectorEditorFlagCondition() {
    }
}
