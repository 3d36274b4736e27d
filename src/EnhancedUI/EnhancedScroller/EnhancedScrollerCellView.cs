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
