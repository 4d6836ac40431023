/*
 * Maps event names to command types and runs a fresh instance of the mapped command for each
 * notified event, using one shared instance reached through GetInstance.
 */
using System;
using System.Collections.Generic;
using UnityEngine.WSA;

public class Controller
{
    private static Controller _instance;
    /// <summary>
    /// 命令集
    /// </summary>
    private Dictionary<string, Type> _map = new Dictionary<string, Type>();

    public Controller()
    {

    }

    public static Controller GetInstance()
    {
        if (_instance == null)
        {
            _instance = new Controller();
        }

        return _instance;
    }

    /// <summary>
    /// 注册命令
    /// </summary>
    /// <param name="name">事件名</param>
    /// <param name="clz">命令类型</param>
    public void RegisterCommand(string name, Type clz)
    {
        // A later registration under the same name replaces the earlier type.
        _map[name] = clz;
    }

    /// <summary>
    /// 分发事件
    /// </summary>
    /// <param name="e">事件实例</param>
    public void Notify(XEvent e)
    {
        if (_map.ContainsKey(e.name))
        {
            var type = _map[e.name];
            // The type must derive from Command and have a parameterless constructor, or the
            // creation or the cast throws; names with no entry are ignored.
            var instance = (Command) Activator.CreateInstance(type);
            instance.Execute(e);
        }
    }
}
