/*
 * Application-wide controller that survives scene changes and reacts to realtime server messages.
 * It loads maps, moves to another server, stores resources and infamy, and handles session ends
 * and connection timeouts. A LoadMap message first raises OnLoadMapReceived. The coroutine then
 * waits until AllowLoading is true, fills InstanceController's static map and wave settings, and
 * loads the map's scene asynchronously. AllowActivation can hold that load before the scene is
 * switched in. A timeout reboots the app if focus was regained this frame; otherwise it opens the
 * Disconnected scene.
 */
using Ocean.Data;
using Ocean.Proto;
using System.Collections;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rcs;

public class AppController : SingletonPersistentBehaviour<AppController>
{
  AsyncOperation m_sceneLoadOperation;
  /// <summary>
  /// True only from a focus gain until the next Update clears it, so a timeout caught in that
  /// window is handled as a resume.
  /// </summary>
  bool m_justGainedFocus;

  public OceanEvent<Ocean.Proto.LoadMap> OnLoadMapReceived = new OceanEvent<Ocean.Proto.LoadMap>();

  public bool AllowBootstrapComplete { get; private set; }

  bool m_allowActivation = true;
  public bool AllowActivation
  {
    get { return m_allowActivation; }
    // Also applied to a load already running, so activation can be released or held mid-load.
    set
    {
      m_allowActivation = value;
      if (m_sceneLoadOperation != null)
        m_sceneLoadOperation.allowSceneActivation = value;
    }
  }

  bool m_allowLoading = true;
  public bool AllowLoading
  {
    get { return m_allowLoading; }
    set { m_allowLoading = value; }
  }

  public SessionEnded SessionEnded { get; private set; }
  public static int UdpFailure { get; private set; }

  void Start()
  {
    LocalNotifications.CancelAll();

    RealtimeConnection.AddListener<LoadMap>(OnLoadMap);
    RealtimeConnection.AddListener<ChangeServer>(OnChangeServer);
    RealtimeConnection.AddListener<Ocean.Proto.Resources>(OnResources);
    RealtimeConnection.AddListener<Infamy>(OnInfamy);
    RealtimeConnection.AddListener<SessionEnded>(OnSessionEnded);
    SingletonPersistentBehaviour<RealtimeConnection>.Instance.ConnectionTimeout += Timeout;
  }

  void Update()
  {
    m_justGainedFocus = false;
    Rcs.Application.Update();
  }

  public float SceneLoadProgress()
  {
    return m_sceneLoadOperation != null ? m_sceneLoadOperation.progress : 0f;
  }

  public void Reboot()
  {
    StartCoroutine(CoReboot());
  }

  IEnumerator CoReboot()
  {
    // Waits until the end of the frame, then destroys the persistent Bootstrap object before
    // reloading scene 0 so that the first scene starts afresh.
    yield return new WaitForEndOfFrame();
    DestroyImmediate(SingletonPersistentBehaviour<Bootstrap>.Instance.gameObject);
    SceneManager.LoadScene(0);
  }

  void OnApplicationFocus(bool focus)
  {
    if (focus)
    {
      m_justGainedFocus = true;
    }

    if (focus)
      LocalNotifications.CancelAll();
    else
      LocalNotifications.ScheduleAll();
  }

  void OnApplicationQuit()
  {
    RealtimeConnection.Send<Quit>(null);
  }

  void OnChangeServer(ChangeServer msg)
  {
    // The server address travels as a number and is passed to the long-address IPEndPoint
    // constructor.
    SingletonPersistentBehaviour<RealtimeConnection>.Instance.Connect(
      msg.session_id,
      msg.client_secret,
      msg.server_secret,
      new IPEndPoint((long)msg.server_ip, (int)msg.server_port),
      true
      );
  }

  void OnLoadMap(LoadMap msg)
  {
    StartCoroutine(CoOnLoadMap(msg));
  }

  IEnumerator CoOnLoadMap(LoadMap msg)
  {
    // Listeners hear of the map before loading starts, which lets them clear AllowLoading first.
    OnLoadMapReceived.Invoke(msg);
    while (!AllowLoading)
    {
      yield return null;
    }

    InstanceController.ArenaInfo = msg.arena_info;
    // Single requires exactly one map row with this id.
    InstanceController.MapData = StaticData.Maps.Data.Single(r => r.ID == msg.map_id);
    InstanceController.PlayerID = msg.self_client_id;
    InstanceController.WaveSpeed = msg.wave_velocity.ToUnity();
    InstanceController.WaveScale = msg.wave_scale.ToUnity();
    InstanceController.WaveAmpShift = msg.wave_amplitude_add;
    InstanceController.WaveAmpMult = msg.wave_amplitude_mul;

    // The loading screen is skipped only when a sea map is entered from the Splashes scene.
    if (SceneManager.GetActiveScene().name != "Splashes" ||
        InstanceController.MapData.Type != MapType.Type.Sea)
    {
      var loadingScreenObj = (GameObject)Instantiate(UnityEngine.Resources.Load("prefabs/LoadingScreen"));
      var loadingScreen = loadingScreenObj.GetComponent<LoadingScreen>();
      loadingScreen.Show(msg);
    }

    string sceneToLoad = InstanceController.MapData.FileName;
    if (sceneToLoad != null)
    {
      // A scene load starts when a load is already running or the target scene is not the current
      // one, so re-entering the current map's scene reuses it.
      if (m_sceneLoadOperation != null ||
        sceneToLoad != SceneManager.GetActiveScene().name)
      {
        SingletonPersistentBehaviour<Bootstrap>.Instance.ClearDisabledObjects();
        m_sceneLoadOperation = SceneManager.LoadSceneAsync(sceneToLoad);
        m_sceneLoadOperation.allowSceneActivation = AllowActivation;
      }
    }
    
    // Set even when the map has no scene file.
    AllowBootstrapComplete = true;
  }

  void OnResources(Ocean.Proto.Resources msg)
  {
    // The types and values lists are paired by index.
    for (int i = 0; i < msg.types.Count; ++i)
    {
      OceanResources.Set(msg.types[i], msg.values[i]);
    }
  }

  void OnInfamy(Infamy msg)
  {
    Captain.Infamy = msg.value;
  }

  void OnSessionEnded(SessionEnded msg)
  {
    // A KICKED end leaves the current scene in place and is not stored.
    if (msg.reason == SessionEnded.Reason.KICKED)
    {
      return;
    }

    SessionEnded = msg;
    SceneManager.LoadScene("Disconnected");
  }

  void Timeout(bool hasReceivedUdpPackets)
  {
    // Does nothing while a DisconnectedDialog is already showing.
    if (SingletonBehaviour<DisconnectedDialog>.Instance != null)
    {
      return;
    }

    if (m_justGainedFocus)
    {
      Reboot();
    }
    else
    {
      // A null SessionEnded marks a timeout rather than a server-ended session. UdpFailure counts
      // timeouts in a row in which no UDP packets arrived.
      SessionEnded = null;
      if (hasReceivedUdpPackets)
        UdpFailure = 0;
      else
        UdpFailure++;
      SceneManager.LoadScene("Disconnected");
    }
  }
}
