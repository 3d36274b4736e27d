/*
 * Culls UI Image results by their sprite. Each sprite in exceptSprites removes the Images showing
 * it, and afterwards, if expectSprites has entries, only Images showing one of those sprites
 * remain; the except pass runs first, so a sprite in both lists is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExtensityMethodLibrary;

public class SelectorImageCondition : SelectorCondition {
    public List<Sprite> exceptSprites = new List<Sprite>();
    public List<Sprite> expectSprites = new List<Sprite>();

    public SelectorImageCondition() {
    }

    public override void Reset() {
        base.Reset();
        // The selector is pointed at Image because both cull passes cast every result to Image.
        targetSelector.targetTypeName = "Image";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult() {
        if(targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);

        for(int i = 0; i < exceptSprites.Count; i++) {
            CullObjectByExceptSprite(exceptSprites[i]);
        }

        // An empty expect list means no whitelist rather than keeping nothing.
        if(expectSprites.Count > 0) {
            CullObjectByExpectSprite(expectSprites);
        }
    }

    private void CullObjectByExceptSprite(Sprite exceptSprite) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Image targetImage = targetSelector.results[i] as Image;
            if(targetImage.sprite == exceptSprite) {
                targetSelector.results.RemoveAt(i);
                // Stepping back keeps the entry that shifted into slot i from being skipped.
                i--;
            }
        }
    }

    /// <summary>
    /// For expectSprites [A, B], an Image showing B stays and one showing C is removed.
    /// </summary>
    private void CullObjectByExpectSprite(List<Sprite> expectSpriteList) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Image targetImage = targetSelector.results[i] as Image;
            bool cullFlag = true;

            for(int j = 0; j < expectSpriteList.Count; j++) {
                if(targetImage.sprite == expectSpriteList[j]) {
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
