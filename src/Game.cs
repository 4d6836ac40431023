/*
 * When the scene starts, maps the startup event to StartupCommand and fires it.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    // Use this for initialization
    private int frame = 0;
    void Start ()
    {
        // Registration must come first, because Notify ignores names that have no command.
        Facade.GetInstance().RegisterCommand(EventDef.SYS_START_UP, typeof(StartupCommand));
        Facade.GetInstance().Notify(new XEvent(EventDef.SYS_START_UP, new Object()));
        
    }


}
