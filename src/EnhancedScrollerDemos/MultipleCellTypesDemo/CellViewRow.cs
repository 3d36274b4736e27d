/*
 * Shows one player's name, avatar and high score in a row cell.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This is a visual representation of the RowData. It displays 
    /// a user with a small image and their high score.
    /// </summary>
    public class CellViewRow : CellView
    {

        private RowData _rowData;

        public Text userNameText;

        public Image userAvatarImage;

        public Text userHighScoreText;

        /// <summary>
        /// This setter is used by the _scroller to set the data in
        /// this cell view.
        /// </summary>
        /// <param name="data"></param>
        public override void SetData(Data data)
        {
            // call the base class SetData so the _data field gets set
            base.SetData(data);

            // Only RowData works here. Any other Data becomes null through the as cast, and the
            // next line throws.
            _rowData = data as RowData;

            userNameText.text = _rowData.userName;
            // Resources.Load searches the Resources folders by path. A missing path gives null,
            // which leaves the image with no sprite.
            userAvatarImage.sprite = Resources.Load<Sprite>(_rowData.userAvatarSpritePath);
            // The n0 format adds group separators and no decimals. Under a comma-grouping culture,
            // 1234567 shows as 1,234,567.
            userHighScoreText.text = string.Format("{0:n0}", _rowData.userHighScore);
        }

    }
}
