using UnityEngine;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This class extends the base Data class and marks the footer row.
    /// It holds no data of its own.
    /// </summary>
    public class FooterData : Data
    {

    }
}
