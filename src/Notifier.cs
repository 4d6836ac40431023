using UnityEngine;

public class Notifier
{

    public Notifier()
    {

    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="e">消息实例</param>
    public void Notify(XEvent e)
    {
        // Commands are reached only through the shared Facade and its registrations.
        Facade.GetInstance().Notify(e);
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="name">消息名</param>
    /// <param name="data">消息参数</param>
    public void Notify(string name, Object data = null)
    {
        // Object here is UnityEngine.Object, because this file imports UnityEngine.
        this.Notify(new XEvent(name, data));
    }
}
