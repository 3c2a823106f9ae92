/*
 * Crash does nothing; SoftCrash, run as a coroutine, waits one frame and then throws
 * DebugCrashException.
 */
using UnityEngine;
using System.Collections;

public static class DebugCrash {
    public static void Crash()
    {
    }

    public static IEnumerator SoftCrash()
    {
        yield return null;
        throw new DebugCrashException();
    }
}
