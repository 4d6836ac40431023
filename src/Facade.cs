/*
 * Shared front for the Controller singleton that forwards command registration and notification to
 * it.
 */
using System;

public class Facade
{
    private static Facade _facade;
    private Controller _controller;

    private Facade()
    {
        // Because this is the shared Controller, commands registered here or on Controller
        // directly land in one table.
        _controller = Controller.GetInstance();
    }

    public static Facade GetInstance()
    {
        if (_facade == null)
        {
            _facade = new Facade();
        }

        return _facade;
    }

    /// <summary>
    /// 注册命令
    /// </summary>
    /// <param name="name">事件名</param>
    /// <param name="clz">命令类型</param>
    public void RegisterCommand(string name, Type clz)
    {
        _controller.RegisterCommand(name, clz);
    }

    /// <summary>
    /// 分发事件
    /// </summary>
    public void Notify(XEvent e)
    {
        _controller.Notify(e);
    }
}
