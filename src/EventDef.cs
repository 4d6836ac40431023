/*
 * Holds the event name constants that startup registration and notification share.
 */
using UnityEngine;

public class EventDef
{
    public static string SYS_START_UP = "sys_start_up";
}
