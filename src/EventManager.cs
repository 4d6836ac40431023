/*
 * Lets any number of callbacks subscribe to a named event and calls them with a new XEvent built
 * from the dispatch arguments, through one shared instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine.WSA;

/// <summary>
/// 事件中心管理类
/// </summary>
public class EventManager
{
    private static EventManager _instance;
    IDictionary<string, Action<XEvent>> _eventMap = new Dictionary<string, Action<XEvent>>();

    public EventManager()
    {

    }

    public static EventManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new EventManager();
        }

        return _instance;
    }

    /// <summary>
    /// 注册新事件
    /// </summary>
    /// <param name="name">事件名</param>
    /// <param name="callback">响应方法</param>
    public void RegisterEvent(string name, Action<XEvent> callback)
    {
        // 避免重复注册报错
        if (_eventMap.ContainsKey(name))
        {
            // The combined delegate calls every callback in registration order, so registering one
            // method twice calls it twice.
            _eventMap[name] += callback;
            return;
        }
        _eventMap[name] = callback;
    }

    /// <summary>
    /// 注销指定事件
    /// </summary>
    public void UnregisterEvent(string name)
    {
        // The key stays with a null value, which DispatchEvent skips and a later RegisterEvent
        // combines with, since null plus a callback is that callback.
        _eventMap[name] = null;
    }

    /// <summary>
    /// 分发事件
    /// </summary>
    public void DispatchEvent(string name, object param = null)
    {
        // Unknown or cleared names are ignored without error.
        if (_eventMap.ContainsKey(name) && _eventMap[name] != null)
        {
            _eventMap[name](new XEvent(name, param));
        }
    }
}
