/*
 * Registers the game's debug menu entries and toggles the debug console. Each time the component
 * is enabled, it rebuilds the shared DebugMenu list with toggles and actions. These reach the
 * network connection, audio events, the crew controller and an alert box that is instantiated
 * once. Disabling the component destroys that alert and removes the entries registered under this
 * component. Every frame, a five-finger touch, or backslash on non-mobile platforms, flips the
 * console's active state once per press.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugFeatures : SingletonPersistentBehaviour<DebugFeatures>
{
    public static bool UploadGameTrace { get; set; }
    public GameObject m_debugConsole;
    public GameObject m_debugStats;
    public GameObject m_debugAlert;

    private bool m_debugConsolePressed;
    private AlertBox m_debugAlertInstance;

    public static void Initialize()
    {
    }

    private void OnEnable()
    {
        // The alert prefab is instantiated only when no instance is held yet. It is kept across
        // scene loads so the Test alert action can still show it.
        m_debugAlertInstance = m_debugAlertInstance ?? Instantiate(m_debugAlert).GetComponent<AlertBox>();
        DontDestroyOnLoad(m_debugAlertInstance);

        // Clears every entry in the shared menu list, including entries other objects registered
        // earlier. Without this, repeated enables would stack duplicate entries from this
        // component.
        DebugMenu.RemoveAll();
        // The toggle's default comes from the stats object's current hierarchy state, so the
        // button starts in step with what is on screen.
        DebugMenu.AddToggle(this, "Connection stats", m_debugStats.activeInHierarchy, (e => m_debugStats.SetActive(e)));
        DebugMenu.AddAction(this, "Soft crash", () => StartCoroutine(DebugCrash.SoftCrash()));
        DebugMenu.AddAction(this, "Hard crash", () =>
        {
            DebugCrash.Crash();
            StartCoroutine(DebugCrash.SoftCrash());
        });
        DebugMenu.AddAction(this, "Max level crew", () => MaxLevelCrew());
        DebugMenu.AddAction(this, "Reset account", () =>
        {
            PlayerPrefs.DeleteKey("HasBattles");
            PlayerPrefs.Save();

            // The listener is added before the wipe request goes out, so the DebugWipeAccount
            // message reboots the app when it arrives.
            RealtimeConnection.AddListener((Ocean.Proto.DebugWipeAccount arg) =>
            {
                AppController.Instance.Reboot();
            });
            // Sends the wipe request and then Quit, both with a null payload on the reliable
            // channel.
            RealtimeConnection.Send<Ocean.Proto.DebugWipeAccount>(null, Ocean.Proto.Channel.Semantic.RELIABLE);
            RealtimeConnection.Send<Ocean.Proto.Quit>(null, Ocean.Proto.Channel.Semantic.RELIABLE);
        });

        DebugMenu.AddAction(this, "music/battle", () => Fabric.EventManager.Instance.PostEvent("music/battle"));
        DebugMenu.AddAction(this, "music/idle", () => Fabric.EventManager.Instance.PostEvent("music/idle"));
        DebugMenu.AddAction(this, "music/menu", () => Fabric.EventManager.Instance.PostEvent("music/menu"));

        DebugMenu.AddAction(this, "Reconnect", () =>
        {
            AppController.Instance.Reboot();
        });

        DebugMenu.AddToggle(this, "Upload trace", UploadGameTrace, (v => UploadGameTrace = v));
        DebugMenu.AddAction(this, "Test alert", () =>
        {
            m_debugAlertInstance.AlertConfig = AlertBox.AlertType.POSITIVE_NEGATIVE_NEUTRAL;
            m_debugAlertInstance.ShowAlert(() => Debug.Log("Debug test alert: positive"), () => Debug.Log("Debug test alert: negative"), () => Debug.Log("Debug test alert: neutral"));
        });
        DebugMenu.AddToggle(this, "BG networking", RealtimeConnection.IsMultiThreaded, (v => RealtimeConnection.IsMultiThreaded = v));

        DebugMenu.AddAction(this, "Clear talents", () => CrewController.DebugClearTalents());
        DebugMenu.AddAction(this, "Pick first talents", () => CrewController.DebugPickFirstTalents());
        DebugMenu.AddAction(this, "Pick unlock talents", () => CrewController.DebugPickUnlockTalents());
    }

    private void OnDisable()
    {
        if (m_debugAlertInstance != null)
        {
            Destroy(m_debugAlertInstance.gameObject);
        }

        DebugMenu.Remove(this);
    }

    private void Update()
    {
        if (Input.touchCount == 0)
        {
            // The press latch clears only once every finger is lifted, so holding five fingers
            // toggles the console once rather than every frame.
            m_debugConsolePressed = false;
        }

        if (!m_debugConsolePressed)
        {
            // With no touches the latch clears each frame, so for the key it is GetKeyDown that
            // limits toggling to one per press.
            if (Input.touchCount == 5 || (Input.GetKeyDown(KeyCode.Backslash) && !Application.isMobilePlatform))
            {
                m_debugConsolePressed = true;
                m_debugConsole.SetActive(!m_debugConsole.activeSelf);
            }
        }
    }

    public static void ShowDebugConsole(bool show)
    {
        // Does nothing when no DebugFeatures instance exists.
        if (SingletonPersistentBehaviour<DebugFeatures>.Instance != null)
        {
            SingletonPersistentBehaviour<DebugFeatures>.Instance.m_debugConsole.SetActive(show);
        }
    }

    public void MaxLevelCrew()
    {
        // The CrewController flag is set before the max-crew request is sent.
        CrewController.DebugDisableCaptainLevelPopUp = true;
        RealtimeConnection.Send<Ocean.Proto.DebugMaxCrew>(null, Ocean.Proto.Channel.Semantic.RELIABLE);
    }
}
