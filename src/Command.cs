/// <summary>
/// Base for commands that Controller creates by type and runs once for each matching event.
/// </summary>
public abstract class Command : Notifier
{
    public abstract void Execute(XEvent e);
}
