/*
 * Declares WidgetEvent, a parameterless UnityEvent marked Serializable so Unity can save its
 * listeners.
 */
using System;
using milaTor.Widget;
using UnityEngine.Events;

namespace milaTor.Widget
{
    [Serializable]
    public class WidgetEvent : UnityEvent { }
	
}
