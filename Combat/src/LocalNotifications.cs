/*
 * Both static methods have empty bodies, so calling either has no effect.
 */
using UnityEngine;

public class LocalNotifications
{
    public static void CancelAll()
    {
    }

    public static void ScheduleAll()
    {
    }
}
