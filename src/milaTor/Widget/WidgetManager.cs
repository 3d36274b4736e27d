/*
 * The panel stack. Push shows a panel (loaded from Resources "Widget/<name>" the first time,
 * under this object) on top; Pop hides the top one, playing its UITween first when asked, and
 * SetPopOver takes a panel off the stack once it is hidden. A panel hidden by the one pushed over
 * it comes back when that one is popped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
    public class WidgetManager : wSingleton<WidgetManager>
    {
        private Dictionary<WidgetName, Widget> widgets = new Dictionary<WidgetName, Widget>();
        private List<Widget> stack = new List<Widget>();

        public int nowStackSize
        {
            get { return stack.Count; }
        }

        /// <param name="anim">play the panel's UITween</param>
        /// <param name="hideLast">hide the panel below until this one is popped</param>
        /// <param name="clearStack">pop every panel first</param>
        /// <param name="reload">load the panel anew from Resources</param>
        public void Push(WidgetName name, bool anim, bool hideLast = true, bool clearStack = false, bool reload = false)
        {
            while (clearStack && stack.Count > 0)
            {
                SetPopOver(GetTopWidget().Id);
            }
            Widget widget = GetWidget(name);
            if (reload && widget != null)
            {
                SetPopOver(name);
                Forget(widget);
                Destroy(widget.gameObject);
                widget = null;
            }
            if (widget == null)
            {
                widget = Instantiate(Resources.Load<Widget>("Widget/" + name), transform);
                widget.Id = name;
                widgets[name] = widget;
            }
            stack.Remove(widget);
            if (hideLast && stack.Count > 0)
            {
                Hide(GetTopWidget());
            }
            stack.Add(widget);
            Show(widget, anim);
        }

        public void Pop(bool anim)
        {
            Widget top = GetTopWidget();
            if (top == null)
            {
                return;
            }
            UITween tween = top.GetComponent<UITween>();
            if (anim && tween != null)
            {
                tween.OnOver.RemoveAllListeners();
                tween.OnOver.AddListener(() => SetPopOver(top.Id));
                tween.Hide();
            }
            else
            {
                SetPopOver(top.Id);
            }
        }

        public void SetPopOver(WidgetName id)
        {
            Widget widget = GetWidget(id);
            if (widget == null || !stack.Contains(widget))
            {
                return;
            }
            bool wasTop = widget == GetTopWidget();
            stack.Remove(widget);
            Hide(widget);
            if (wasTop && stack.Count > 0 && !GetTopWidget().gameObject.activeSelf)
            {
                Show(GetTopWidget(), false);
            }
        }

        public Widget GetTopWidget()
        {
            return stack.Count > 0 ? stack[stack.Count - 1] : null;
        }

        public Widget GetWidget(WidgetName name)
        {
            Widget widget;
            widgets.TryGetValue(name, out widget);
            return widget;
        }

        internal void Forget(Widget widget)
        {
            stack.Remove(widget);
            if (GetWidget(widget.Id) == widget)
            {
                widgets.Remove(widget.Id);
            }
        }

        void Show(Widget widget, bool anim)
        {
            widget.gameObject.SetActive(true);
            UITween tween = widget.GetComponent<UITween>();
            if (anim && tween != null)
            {
                tween.OnOver.RemoveAllListeners();
                tween.Show();
            }
            widget.OnShow.Invoke();
        }

        void Hide(Widget widget)
        {
            if (widget.gameObject.activeSelf)
            {
                widget.gameObject.SetActive(false);
            }
            widget.OnHide.Invoke();
        }
    }
}
