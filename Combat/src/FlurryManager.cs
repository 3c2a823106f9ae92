/*
 * Starts and ends analytics sessions through the Android FlurryAgent Java class. Awake starts a
 * session when AwakeBase returns true. StartSession and EndSession do nothing in the editor or
 * when m_enabled is cleared in the inspector. The static helpers call the Java class directly with
 * the current activity as context, and ConvertToHashMap copies a string dictionary into a Java
 * HashMap.
 */
using UnityEngine;
using System.Collections.Generic;


public class FlurryManager : SingletonPersistentBehaviour<FlurryManager>
{
    private string m_flurryKey = "YOUR_FLURRY_API_KEY";
    [SerializeField]
    private bool m_enabled = true;

    protected void Awake()
    {
      if( this.AwakeBase() )
      {
        this.StartSession();
      }
    }
    public void StartSession()
    {
        if (Application.isEditor || !m_enabled)
            return;

        FlurryStartSession(m_flurryKey);
    }

    public void EndSession()
    {
        if (Application.isEditor || !m_enabled)
            return;

        FlurryEndSession();
    }

    public static void FlurryStartSession(string apiKey)
    {
        using (AndroidJavaClass fc = new AndroidJavaClass("com.flurry.android.FlurryAgent"))
        {
            Debug.Log("Flurry onStartSession");
            using (AndroidJavaObject context = GetContext())
            {
                // Logging is switched on, and init is called before onStartSession; both take the
                // activity as context.
                fc.CallStatic("setLogEnabled", new object[1] { true });
                fc.CallStatic("init", new object[2] { context, apiKey });
                fc.CallStatic("onStartSession", new object[1] { context });
            }
        }
    }

    public static void FlurryEndSession()
    {
        using (AndroidJavaClass fc = new AndroidJavaClass("com.flurry.android.FlurryAgent"))
        {
            Debug.Log("Flurry onEndSession");
            using (AndroidJavaObject context = GetContext())
            {
                fc.CallStatic("onEndSession", new object[1] { context });
            }
        }
    }

    static AndroidJavaObject GetContext()
    {
        // Disposing the UnityPlayer class wrapper leaves the returned activity usable; callers
        // dispose that object in their own using blocks.
        using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            return up.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    static AndroidJavaObject ConvertToHashMap(Dictionary<string, string> parameters)
    {
        AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
        object[] args = new object[2];
        args[0] = string.Empty;
        args[1] = string.Empty;
        // The put method ID is looked up once and reused for every pair, as is the args array.
        System.IntPtr methodID = AndroidJNIHelper.GetMethodID(
            map.GetRawClass(), "put",
            "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;"
            );

        foreach (KeyValuePair<string, string> pair in parameters)
        {
            // Each Java string wrapper is disposed right after put, once the map holds the string.
            using (AndroidJavaObject param1 = new AndroidJavaObject("java.lang.String", pair.Key))
            using (AndroidJavaObject param2 = new AndroidJavaObject("java.lang.String", pair.Value))
            {
                args[0] = param1;
                args[1] = param2;
                AndroidJNI.CallObjectMethod(map.GetRawObject(),
                    methodID, AndroidJNIHelper.CreateJNIArgArray(args));
            }
        }
        // The caller owns the returned map; an empty dictionary gives an empty map.
        return map;
    }

}
