/// <summary>
/// On the startup event, requests the server time and passes it to TimeHelper.SetTime.
/// </summary>
public class StartupCommand : Command
{
    
    public StartupCommand()
    {

    }

    public override void Execute(XEvent e)
    {
        HttpManager.GetInstance().GetServerTime(TimeHelper.SetTime);
    }
}
