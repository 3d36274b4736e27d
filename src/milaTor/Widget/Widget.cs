/*
 * Base of the UI panels. WidgetManager fires OnShow when it shows the panel and OnHide when it
 * hides it; subclasses call DestroyWidget from their OnDestroy so the manager forgets the panel.
 */
using UnityEngine;

namespace milaTor.Widget
{
    public class Widget : MonoBehaviour
    {
        public WidgetName Id;
        public WidgetEvent OnShow = new WidgetEvent();
        public WidgetEvent OnHide = new WidgetEvent();

        protected virtual void Awake()
        {
        }

        public void DestroyWidget()
        {
            // Not through Instance: while a scene unloads the manager may already be gone.
            WidgetManager manager = FindObjectOfType<WidgetManager>();
            if (manager != null)
            {
                manager.Forget(this);
            }
        }
    }
}
