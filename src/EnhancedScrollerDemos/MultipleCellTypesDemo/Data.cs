using UnityEngine;

namespace EnhancedScrollerDemos.MultipleCellTypesDemo
{
    /// <summary>
    /// This is the base class we will use for our scroll view rows. 
    /// </summary>
    public class Data
    {

    }
}
