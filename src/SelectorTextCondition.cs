/*
 * Culls UI Text results by font: every font in exceptFonts removes the Text components using it,
 * then, if expectFonts has entries, only Text components using one of those fonts stay. The except
 * pass runs first, so a font in both lists is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExtensityMethodLibrary;

public class SelectorTextCondition : SelectorCondition {
    public List<Font> exceptFonts = new List<Font>();
    public List<Font> expectFonts = new List<Font>();

    public SelectorTextCondition() {
    }

    public override void Reset() {
        base.Reset();
        // Both cull passes cast results to Text, so the selector searches for Text.
        targetSelector.targetTypeName = "Text";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult() {
        if(targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);

        for(int i = 0; i < exceptFonts.Count; i++) {
            CullObjectByExceptFont(exceptFonts[i]);
        }

        if(expectFonts.Count > 0) {
            CullObjectByExpectFont(expectFonts);
        }

    }

    private void CullObjectByExceptFont(Font exceptFont) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Text targetText = targetSelector.results[i] as Text;
            if(targetText.font == exceptFont) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExpectFont(List<Font> expectFontList) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Text targetText = targetSelector.results[i] as Text;
            bool cullFlag = true;

            for(int j = 0; j < expectFontList.Count; j++) {
                // With expectFonts [F, G], a Text using G stays and one using H is removed.
                if(targetText.font == expectFontList[j]) {
                    cullFlag = false;
                    break;
                }
            }

            if(cullFlag == true) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

}
