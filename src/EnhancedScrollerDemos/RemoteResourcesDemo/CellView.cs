/*
 * Downloads an image from a Data entry's URL and shows it as the cell's sprite, with a default
 * sprite available for the gap while loading. SetData starts a LoadRemoteImage coroutine, which
 * waits for the WWW request and then builds a sprite from the returned texture. ClearImage is not
 * called here, so the caller must reset the sprite when a cell is reused.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.RemoteResourcesDemo
{
    /// <summary>
    /// This cell view is used in the remote resources demo.
    /// </summary>
    public class CellView : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        /// <summary>
        /// The image for this cell. This image changes with the data.
        /// </summary>
        public Image cellImage;

        /// <summary>
        /// This image shows while the cell image is loading and in between
        /// images so the previous loaded image doesn't show for a split second.
        /// </summary>
        public Sprite defaultSprite;

        /// <summary>
        /// Call this function with the cell data so the cell can
        /// display the appropriate information.
        /// </summary>
        /// <param name="data"></param>
        public void SetData(Data data)
        {
            // A new call stops the earlier request, so only the latest data sets the sprite. The
            // coroutine stops if the GameObject is deactivated.
            StopAllCoroutines();
            StartCoroutine(LoadRemoteImage(data)); //發送請求
        }

        /// <summary>
        /// This function makes a call to the image url. Once it
        /// receives the image it creates a sprite and assigns the
        /// sprite to the image.
        /// 
        /// Note: WWW lowercases the url.
        /// http://answers.unity3d.com/questions/54215/wwwloadurl-is-lowercase-only.html
        /// </summary>
        public IEnumerator LoadRemoteImage(Data data)
        {
            string path = data.imageUrl;

            WWW www = new WWW(path);//發送請求

            // The sprite uses imageDimensions both as the rectangle taken from the texture,
            // anchored at the bottom-left corner, and as pixels per unit through the x value. The
            // dimensions must therefore fit inside the downloaded texture. A failed request leaves
            // the sprite as it is.
            yield return www;//傳輸數據
            if (!string.IsNullOrEmpty(www.error)) yield break;
            //生成圖片
            cellImage.sprite = Sprite.Create(www.texture, new Rect(0, 0, data.imageDimensions.x, data.imageDimensions.y), new Vector2(0, 0), data.imageDimensions.x);
        }

        /// <summary>
        /// This function turns the sprite back to the default sprite.
        /// </summary>
        public void ClearImage()
        {
            // Call this when a cell is recycled, so the old image does not flash before the new
            // one loads.
            cellImage.sprite = defaultSprite;
        }
    }
}
