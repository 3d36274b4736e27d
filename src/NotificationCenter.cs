/*
 * Name-keyed observer registry with a singleton that is created on first use and survives scene
 * loads. AddObserver registers a component at most once per name. PostNotification drops destroyed
 * observers, wraps the sender and name in a Notification and sends it to each remaining one with
 * SendMessage, which skips objects that lack a matching method.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 消息中心：观察者按消息名注册，发送消息时对每个仍存在的观察者调用与消息同名的方法
/// （像 SendMessage 一样，方法带一个参数时传入 Notification，不带参数时直接调用）。
/// </summary>
public class NotificationCenter : MonoBehaviour
{
    private static NotificationCenter defaultCenter;

    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            // Unity's null check is also true for a destroyed center, so a new one is created in
            // that case as well.
            if (defaultCenter == null)
            {
                GameObject center = new GameObject("Default Notification Center");
                DontDestroyOnLoad(center);
                defaultCenter = center.AddComponent<NotificationCenter>();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component aSender, string aName)
    {
        List<Component> list;
        if (!observers.TryGetValue(aName, out list))
        {
            return;
        }
        // 已销毁的观察者不再接收
        list.RemoveAll(o => o == null);
        Notification note = new Notification(aSender, aName);
        // The loop runs over a copy, so observers that register during a callback do not break the
        // enumeration.
        foreach (Component observer in list.ToArray())
        {
            // Checked again because an earlier receiver may destroy a later one during the loop.
            if (observer != null)
            {
                observer.SendMessage(aName, note, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;

        public Notification(Component aSender, string aName)
        {
            sender = aSender;
            name = aName;
        }
    }
}
