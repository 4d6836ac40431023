using UnityEngine;

public class XEvent
{
    /// <summary>
    /// 事件名
    /// </summary>
    public string name;

    /// <summary>
    /// 参数
    /// </summary>
    public object data;

    /// <summary>
    /// The name is the lookup key for commands and listeners, and data may be null.
    /// </summary>
    public XEvent(string name, object data=null)
    {
        this.name = name;
        this.data = data;
    }
}
