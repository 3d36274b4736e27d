// Stand-in for the EnhancedScroller plugin's scroller (EnhancedUI.EnhancedScroller); not that
// library. It asks its delegate for the cells and their views and keeps them all active under its
// transform (no viewport culling, no scroll position); a jump completes at once or after its tween
// time in the host's frames. dataNumberMuti and centerNumber are the game's own additions to the
// plugin.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, linear }

        // how many times the data repeats, so the carousel runs on endlessly
        public int dataNumberMuti = 3;
        // how many cells come before the one in the middle
        public int centerNumber = 2;

        IEnhancedScrollerDelegate _delegate;
        bool _reloadData;
        readonly List<EnhancedScrollerCellView> _activeCellViews = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> _recycledCellViews = new List<EnhancedScrollerCellView>();

        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set { _delegate = value; _reloadData = true; }
        }

        public int NumberOfCells
        {
            get { return _delegate != null ? _delegate.GetNumberOfCells(this) : 0; }
        }

        void Update()
        {
            if (_reloadData) ReloadData();
        }

        public void ReloadData()
        {
            _reloadData = false;
            foreach (EnhancedScrollerCellView cellView in _activeCellViews)
            {
                cellView.active = false;
                cellView.gameObject.SetActive(false);
                _recycledCellViews.Add(cellView);
            }
            _activeCellViews.Clear();
            for (int i = 0; i < NumberOfCells; i++)
            {
                EnhancedScrollerCellView cellView = _delegate.GetCellView(this, i, i);
                cellView.dataIndex = i;
                cellView.cellIndex = i;
                cellView.active = true;
                cellView.transform.SetParent(transform);
                cellView.transform.SetSiblingIndex(i);
                cellView.gameObject.SetActive(true);
                _activeCellViews.Add(cellView);
            }
        }

        public void RefreshActiveCellViews()
        {
            foreach (EnhancedScrollerCellView cellView in _activeCellViews) cellView.RefreshCellView();
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cellView = _recycledCellViews.Find(c => c.cellIdentifier == cellPrefab.cellIdentifier);
            if (cellView != null)
            {
                _recycledCellViews.Remove(cellView);
                return cellView;
            }
            return Instantiate(cellPrefab.gameObject, transform).GetComponent<EnhancedScrollerCellView>();
        }

        // There is no viewport here: only the jump's completion is kept.
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            StopAllCoroutines();
            if (tweenType == TweenType.immediate || tweenTime <= 0)
            {
                if (jumpComplete != null) jumpComplete();
                return;
            }
            StartCoroutine(CompleteAfter(tweenTime, jumpComplete));
        }

        IEnumerator CompleteAfter(float time, Action jumpComplete)
        {
            for (float t = 0; t < time; t += Time.unscaledDeltaTime) yield return null;
            if (jumpComplete != null) jumpComplete();
        }
    }
}
