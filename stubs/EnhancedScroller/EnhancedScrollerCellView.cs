// The EnhancedScroller plugin's cell view, kept as the game shipped it; it sits with the plugin's
// stand-in (not that library), which it is built with.
using UnityEngine;
using System;

namespace EnhancedUI.EnhancedScroller
{
	public class EnhancedScrollerCellView : MonoBehaviour
	{
		public string cellIdentifier;

		public int cellIndex;

		[NonSerialized]
		public int dataIndex;

		[NonSerialized]
		public bool active;

		[NonSerialized]
		public EnhancedScroller parentEnhancedScroller;

		public virtual void RefreshCellView() { }
	}
}
