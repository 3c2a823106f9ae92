//
// Bootstrapping.
//

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

using Hatch;
using Pathfinding.Serialization.JsonFx;
using Ocean.Proto;
using Ocean.Proto.Serialize;

/// <summary>
/// Runs the app's start-up as a state machine. Boot switches off the scene's root objects, loads
/// localization and opens a Hatch session by restoring or registering one, unless SkipSkynestLogin
/// is set. Every success path starts the LateBoot coroutine. LateBoot repeats the game-server login
/// until it succeeds, downloading assets, following redirects or backing off as the server answers.
/// It then loads static data on a worker thread, opens the realtime connection, waits for
/// AppController to allow completion and re-enables the disabled objects. Status and Progress
/// expose the current State, and error states make the next focus gain reboot the app.
/// </summary>
public class Bootstrap : SingletonPersistentBehaviour<Bootstrap> {
  /// <summary>
  /// Order matters. SetStatus divides a state's index by DONE's to get Progress, and
  /// OnApplicationFocus treats every value from ERROR onward as an error. New steps therefore
  /// belong before DONE and new errors after ERROR.
  /// </summary>
  public enum State {
    INITIAL,
    // wait for littleloc events
    LOADING_DATA,
    // init hatch rcs sdk
    INIT_HATCH,               
    // log in as hatch user (reads any previous saved)
    LOGGING_HATCH,
    // hatch login successful 
    LOGGED_HATCH,
    // log in to game server, negotiate version etc
    LOGGING_GAME, 
    // stuff out of date; download new assets
    DOWNLOADING_ASSETS,
    // load assets from disk (and data)
    LOADING_ASSETS,       
    // actually connect to game server (tcp/udp, etc)
    CONNECTING_REALTIME,      
    // all done!
    DONE,            
    // generic error
    ERROR,
    // app version
    ERROR_TOO_OLD,
    ERROR_MAINTENANCE,
  }
  
  /// <summary>
  /// Both constants are also read by RcsExt.GetHatchData: the secret is the HMAC key for
  /// ClientSignature and the id is the app id.
  /// </summary>
  public const string HatchClientId = "YOUR_HATCH_CLIENT_ID";
  public const string HatchClientSecret = "YOUR_HATCH_CLIENT_SECRET";
  /// <summary>
  /// Root objects that DisableObjects switched off, kept so EnableObjects can switch them back on;
  /// null once cleared.
  /// </summary>
  private List<GameObject> m_objects;
  private float m_progress;
  private State m_status;
  /// <summary>
  /// Set from the session after restore or registration. It stays null when SkipSkynestLogin
  /// bypasses the Hatch login, which makes OpenForumLink return early.
  /// </summary>
  private HatchData m_hatchData;
  private Assets m_assets;
  private Rcs.ServiceManager m_rcsManager;
  private Ads m_ads;
  private AppTrack m_appTrack;
  private GCIdentityParams m_gcIdentityParams;
  /// <summary>
  /// These two flags let the GC network be added whichever comes first: the identity from
  /// SetGCIdentity, or the RCS login reaching LateBoot.
  /// </summary>
  private bool m_gcIdentityReceived = false;
  private bool m_rcsAuthenticated = false;
  private Rcs.ServiceAnalytics m_analytics;
  
  public GameObject HockeyAppIOSPrefab;
  public GameObject HockeyAppAndroidPrefab;
  public GameObject FlurryManagerPrefab;
  public GameObject SocialControllerPrefab;
  public GameObject m_accountSyncPopupPrefab;
  /// <summary>
  /// Static so the instances outlive this component; Awake reuses any that are already set instead
  /// of instantiating again.
  /// </summary>
  private static GameObject m_HockeyAppInstance;
  private static GameObject m_FlurryManagerInstance;
  private static GameObject m_socialControllerInstance;
  
  public float Progress {
    get { return m_progress; }
  }
  
  public Bootstrap.State Status {
    get { return m_status; }
  }
  
  static public string RequestedScene { get; set; }
  
  public Rcs.ServiceManager SkynestServiceManager {
    get { return m_rcsManager; }
  }
  
  static public string ServerVersion { get; private set; }
  static public string AccountGUID { get; private set; }
  
  
  void Awake () {
    Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.Low;
    Application.targetFrameRate = -1;
    Input.simulateMouseWithTouches = false;
    Profiler.maxNumberOfSamplesPerFrame = 8000000;
    
    // Keeps a URL that is already set, such as one a Redirect login response stored, and falls
    // back to the default only when it is empty.
    if (string.IsNullOrEmpty(ServerEnvironment.ServerURL))
      ServerEnvironment.ServerURL = "https://gameserver.example/ocean";
    
    // Only when AwakeBase returns true does this instance create its helpers and start Boot.
    if (AwakeBase()) {
      m_socialControllerInstance = m_socialControllerInstance ?? Instantiate(SocialControllerPrefab);
      
      m_HockeyAppInstance = m_HockeyAppInstance ?? GameObject.Instantiate (HockeyAppAndroidPrefab);
      m_HockeyAppInstance.name = HockeyAppAndroidPrefab.name;
    
      m_FlurryManagerInstance = m_FlurryManagerInstance ?? Instantiate(FlurryManagerPrefab);
      
      Boot();
    }
  }
  
  /// <summary>
  /// Steps run in sequence on the main thread. The Hatch login callbacks either start LateBoot or
  /// leave the state at ERROR, and then nothing further runs until a focus gain reboots.
  /// </summary>
  private void Boot () {
    DisableObjects();
    
    InitializeDebugFeatures();
    
    SetStatus(State.INITIAL, "Enviroment: " + ServerEnvironment.Name);
    
    // Create assets manager
    m_assets = new Assets();
    
    SetStatus(State.LOADING_DATA, "Loading localization...");
    
    Localization.Instance.Reset();
    Localization.Instance.Load(m_assets.GetData("localization", true));
    
    SetStatus(State.INIT_HATCH, "Initializing Skynest...");
    
    // init rcs for machine authentication, no login yet
    Rcs.RCSSDK.Initialize("Cytavik", "Ocean");
    Rcs.Application.EnableInternalLogger();
    m_rcsManager = GetRcsServiceManager();
    SetStatus(State.LOGGING_HATCH, "Logging into Hatch...");
    
    if (!ServerEnvironment.SkipSkynestLogin) {
      
      Rcs.ServiceSession session = m_rcsManager.GetServiceSession();
      
      // A saved session is restored; otherwise a new player is registered. Either success reads
      // the hatch data before LateBoot, which sends it in the login request.
      if (Rcs.Session.HasRestorableSession()) {
        
        session.Restore(
          delegate () {
            SetStatus(State.LOGGED_HATCH, "Hatch session restored...");
            m_hatchData = session.GetHatchData();
            StartCoroutine(LateBoot());
          },
          delegate (Rcs.Session.ErrorCode err) {
            SetStatus(State.ERROR, "Hatch session restore failed: " + err.ToString());
          }
        );
        
      } else {
        
        session.RegisterPlayer(
          delegate () {
            SetStatus(State.LOGGED_HATCH, "Hatch session registered...");
            m_hatchData = session.GetHatchData();
            StartCoroutine(LateBoot());
          },
          delegate (Rcs.Session.ErrorCode err) {
            SetStatus(State.ERROR, "Hatch player registeration failed: " + err.ToString());
          }
        );
        
      }
      
    } else {
      // With the Hatch login skipped, LateBoot runs with m_hatchData still null.
      StartCoroutine(LateBoot());
    }
  }

  /// <summary>
  /// Builds a new manager on each call. AddGCNetwork calls it again to start a fresh login after a
  /// conflict.
  /// </summary>
  private Rcs.ServiceManager GetRcsServiceManager () {
    return new Rcs.ServiceManager
    (
      new Rcs.IdentitySessionParameters () {
        ClientId = HatchClientId,
        ClientSecret = HatchClientSecret,
        ClientVersion = "1.0.7610",
        ServerUrl = Rcs.Application.ServerProduction,
        DistributionChannel = "googleplay"
      },
      Rcs.ServiceManager.ServiceAuthenticationMode.ModeSessionBased
    );
  }
  
  /// <summary>
  /// Adds the identity as a network right away only if the RCS login has already finished and the
  /// player ID differs from the one saved in PlayerPrefs. Otherwise LateBoot performs the add.
  /// </summary>
  public void SetGCIdentity (string gameCenterPlayerID, string bundleID, string salt, string publicKeyURL, string signature, ulong timestamp) {
    m_gcIdentityParams = new GCIdentityParams(){ playerID = gameCenterPlayerID, appBundleID = bundleID, salt = salt, publicKeyURL = publicKeyURL, signature = signature, timestamp = timestamp };
    m_gcIdentityReceived = true;
    
    if(m_rcsAuthenticated && PlayerPrefs.GetString("GamecenterID", string.Empty) != m_gcIdentityParams.playerID)
      AddGCNetwork();
  }
  
  /// <summary>
  /// On success the player ID is saved, so the same ID is not added again. Only ErrorConflict
  /// offers the sync popup. Any other error is just logged and the ID stays unsaved, so the add is
  /// attempted again on the next boot.
  /// </summary>
  private void AddGCNetwork () {
    Rcs.ServiceSession session = m_rcsManager.GetServiceSession();
    Rcs.Player currentPlayer = session.GetCurrentPlayer();
    
    Rcs.NetworkCredentials gcCredentials = Rcs.GameCenterNetworkCredentialsBuilder.Create(m_gcIdentityParams.playerID, m_gcIdentityParams.appBundleID, m_gcIdentityParams.salt, 
                                                                                          m_gcIdentityParams.publicKeyURL, m_gcIdentityParams.signature, m_gcIdentityParams.timestamp);
    
    currentPlayer.AddNetwork(gcCredentials, () => {
      Debug.Log("Bootstrap: Gamecenter network added");
      PlayerPrefs.SetString("GamecenterID", m_gcIdentityParams.playerID);
      PlayerPrefs.Save();
    }, 
    err => { 
      Debug.Log(("BootStrap: Gamecenter network adding failed: " + err.ToString()));
      
      if(err == Rcs.Player.ErrorCode.ErrorConflict) {
        AlertBox popup = GameObject.Instantiate(m_accountSyncPopupPrefab).GetComponent<AlertBox>();
        
        // Accepting replaces the service manager and session, logs in with the GC credentials and
        // reboots. The old hatch data is handed to SocialController so the next LateBoot sends it
        // as ReplacedHatchData.
        popup.ShowAlert(() => {
          Debug.Log("Bootstrap: user wants to sync GC account");
          
          // start new login
          m_rcsManager = GetRcsServiceManager();
          
          // The captured session variable is reassigned here, so the login below runs on the new
          // session.
          session.Dispose();
          session = m_rcsManager.GetServiceSession();
          
          session.Login(gcCredentials, delegate() {
            Debug.Log("Bootstrap: session.Login succesful, rebooting");
            
            PlayerPrefs.SetString("GamecenterID", m_gcIdentityParams.playerID);
            PlayerPrefs.Save();
            
            // make sure that authentication goes through confirmation path
            SocialController.Instance.m_replacedHatchData = m_hatchData;
            AppController.Instance.Reboot();
          },
          delegate(Rcs.Session.ErrorCode loginError) {
            Debug.Log(("Bootstrap: session.Login failed: " + loginError.ToString()));
          });
        },
        () => {
          // Declining still saves the ID, so the conflict popup is not shown again for the same
          // player.
          Debug.Log("Bootstrap: user does NOT want to sync GC account");
          // ignore
          
          PlayerPrefs.SetString("GamecenterID", m_gcIdentityParams.playerID);
          PlayerPrefs.Save();
        });
      }
    });
  }

  private void InitializeDebugFeatures () {
    // always make sure the instance is alive, to initialize input mapping
    DebugFeatures.Initialize();
    // The debug console is shown only when the scene has no object tagged Splash.
    DebugFeatures.ShowDebugConsole(GameObject.FindGameObjectWithTag("Splash") == null);
  }
  
  private static string GetDebugAccountId () {
    // http://docs.unity3d.com/ScriptReference/SystemInfo-deviceUniqueIdentifier.html
    // https://developer.apple.com/library/ios/documentation/UIKit/Reference/UIDevice_Class/UIDevice/UIDevice.html#//apple_ref/doc/c_ref/UIDevice_class-Protocol-UIDevice-identifierForVendor
    return "DEBUG_" + SystemInfo.deviceUniqueIdentifier;
  }

  /// <summary>
  /// Runs only after the Hatch step. It marks RCS as authenticated, then loops over login attempts
  /// until the server answers with a status that neither retries nor ends the coroutine.
  /// </summary>
  private IEnumerator LateBoot () {
    m_analytics = SkynestServiceManager.GetServiceAnalytics();

    SetStatus(State.LOGGING_GAME, "Logging into game server at " + ServerEnvironment.LoginServerURL + "...");
    
    // Checked before m_rcsAuthenticated is set. An identity received earlier is added here, and a
    // later one is added by SetGCIdentity itself.
    if(m_gcIdentityReceived && PlayerPrefs.GetString("GamecenterID", string.Empty) != m_gcIdentityParams.playerID)
      AddGCNetwork();
    
    m_rcsAuthenticated = true;
    
    LoginResponse login = null;
    // Backoff delay: it starts between 1 and 2 seconds and each wait adds another 1 to 2, capped
    // at 30. For example, 1.5 becomes 1.5+1.2=2.7 for the next wait.
    float retryTimer = UnityEngine.Random.Range (1f, 2f);

    do {
      // The index is rebuilt on every attempt because an AssetsMissing round updates the local
      // assets.
      var assetsIndex = new AssetEntry[m_assets.GetIndex().Count];
      int ix = 0;
      foreach (var pair in m_assets.GetIndex()) {
        assetsIndex[ix++] = new AssetEntry() { Name = pair.Key, Hash = pair.Value };
      }

      HatchData replacedHatchData = null;

      // Read and cleared before sending, so only the first request after a conflict reboot carries
      // the replaced data.
      if (SocialController.Instance != null) {
        replacedHatchData = SocialController.Instance.m_replacedHatchData;
        SocialController.Instance.m_replacedHatchData = null;
      }
    
      // Read on each attempt, so a Redirect that changed ServerURL takes effect on the next
      // request.
      string uri = ServerEnvironment.LoginServerURL;
      byte[] postdata = System.Text.Encoding.UTF8.GetBytes(JsonWriter.Serialize(new LoginRequest {
        HatchData = m_hatchData,
        ReplacedHatchData = replacedHatchData,
        Version = "1.0.0-$Id: 85b86787a38c92e3b24bbf41c89130f4ad901705 $",
        AssetsIndex = assetsIndex
      }));
      var headers = new Dictionary<string, string>();
      headers.Add("Content-Type", "application/json");

      using (var loginrequest = new UnityEngine.WWW(uri, postdata, headers)) {
        yield return loginrequest;
        // An empty body sets ERROR_MAINTENANCE, and the attempt is retried after the backoff.
        if (string.IsNullOrEmpty(loginrequest.text)) {
          SetStatus(State.ERROR_MAINTENANCE, "Login failed: " + (loginrequest.error ?? "(unknown error)"));
          yield return new WaitForSeconds(retryTimer);
          retryTimer = Mathf.Min(retryTimer + UnityEngine.Random.Range(1f, 2f), 30f);
          continue;
        }
        
        try {
          login = new Pathfinding.Serialization.JsonFx.JsonReader(loginrequest.text).Deserialize(typeof(LoginResponse)) as LoginResponse;
        } catch (Pathfinding.Serialization.JsonFx.JsonDeserializationException e) {
          // json error
          login = null;
          Debug.LogWarningFormat("Error '{0}' while parsing login response with error '{1}'", e.Message, loginrequest.error);
          SetStatus(State.ERROR_MAINTENANCE, "Login failed");
          // With login null the loop condition holds, so another attempt starts.
          continue;
        }
      }
     
      // Handle response based on status code
      switch ((LoginStatus)login.Status) {
        // Success is outside the loop's retry set, so the loop ends; a version mismatch is only
        // logged.
        case LoginStatus.Success:
        case LoginStatus.SuccessVersionMismatch:
          if (login.Status == (int)LoginStatus.SuccessVersionMismatch) {
            Debug.LogWarning("Server/client version mismatch");
          }
          break;

        // ClientTooOld, NoH4xPlz and unlisted statuses end the coroutine, leaving boot stopped at
        // the state last set.
        case LoginStatus.ClientTooOld:
          SetStatus(State.ERROR_TOO_OLD, "Wrong client version (too old)");
          yield break;

        case LoginStatus.NoH4xPlz:
          Debug.LogError("You are a hacker");
          yield break;
          
        case LoginStatus.RequestOngoing:
          yield return new WaitForSeconds(retryTimer);
          retryTimer = Mathf.Min(retryTimer + UnityEngine.Random.Range(1f, 2f), 30f);
          break;
          
        case LoginStatus.TryAgainLater:
          // server's paused; wait a bit
          SetStatus(State.ERROR_MAINTENANCE, "Try again later ("+login.Error+")");
          yield return new WaitForSeconds(retryTimer);
          retryTimer = Mathf.Min(retryTimer + UnityEngine.Random.Range(1f, 2f), 30f);
          break;

        case LoginStatus.AssetsMissing:
          SetStatus(State.DOWNLOADING_ASSETS, "Downloading mismatched/missing assets");
          // The download enumerator is advanced one step per frame here rather than started as its
          // own coroutine; OnAssetDownloaded reports each file.
          var download = m_assets.UpdateAndDownloadAll(
                login.AssetsInfo.AssetsIndex, OnAssetDownloaded);
          while (download.MoveNext()) {
            yield return null;
          }
          break;

        // Changing ServerURL also changes LoginServerURL, so the loop retries against the new
        // server.
        case LoginStatus.Redirect:
          Debug.Log("Redirected to " + login.RedirectedURI);
          ServerEnvironment.ServerURL = login.RedirectedURI;
          break;

        default:
          SetStatus(State.ERROR, "Login failed");
          yield break;
      }
    } while (login == null || login.Status == (int)LoginStatus.AssetsMissing 
                           || login.Status == (int)LoginStatus.Redirect 
                           || login.Status == (int)LoginStatus.TryAgainLater
                           || login.Status == (int)LoginStatus.RequestOngoing);
    
    // Past the loop, login is non-null and holds a success status.
    ServerVersion = login.ServerVersion ?? "";
    AccountGUID = login.LoginInfo.AccountID ?? "<unknown>";

    SetStatus(State.LOADING_ASSETS, "Loading assets...");
    

    bool done = false;
    // StaticData.Load runs off the main thread, and the coroutine polls the captured done flag
    // each frame until the load finishes.
    var thread = new Thread(() => {
      Thread.CurrentThread.Priority = System.Threading.ThreadPriority.BelowNormal;
      StaticData.Load(m_assets);
      done = true;
    });
    thread.Start();
    while (!done) {
      yield return null;
    }
    
    // ==================== CONNECT TO IP ====================

    var loginInfo = login.LoginInfo;
    SetStatus(State.CONNECTING_REALTIME, "Connecting to " + loginInfo.Host + ":" + loginInfo.Port);

    // The secrets arrive base64-encoded. Host must be a literal IP address, since IPAddress.Parse
    // does not resolve names.
    var clientSecret = Convert.FromBase64String(loginInfo.ClientSecret);
    var serverSecret = Convert.FromBase64String(loginInfo.ServerSecret);
    var ep = new IPEndPoint(IPAddress.Parse(loginInfo.Host), loginInfo.Port);
    // Requires a RealtimeConnection component on this same GameObject.
    var rtConn = gameObject.GetComponent<RealtimeConnection>();
    rtConn.Connect(loginInfo.SessionID, clientSecret, serverSecret, ep, false);
    
    while (!rtConn.IsConnected) {
      yield return null;
    }
    
    // Get the ball rolling with hello
    RealtimeConnection.Send<Hello>(null, Channel.Semantic.Default);

    // AppController decides when bootstrap may finish; the disabled objects stay off until then.
    while (!AppController.Instance.AllowBootstrapComplete) {
      yield return null;
    }
    
    EnableObjects();
    SetStatus(State.DONE, "Bootstrapping complete!");

    // initialize ads
    m_ads = gameObject.AddComponent<Ads>();
    
    // NOTE: If you're considering moving the Appier part to AppController,
    // please check that the request headers it sends are set up properly.
    // At the time of writing, they didn't have hatch data etc set.
    // Also, if moving to AppController, please make sure that's only
    // called after succesful login, not per scene change.
    m_appTrack = gameObject.AddComponent<AppTrack>();
  }
  
  /// <summary>
  /// A newly downloaded localization file replaces the strings loaded in Boot, so later text uses
  /// the update.
  /// </summary>
  private void OnAssetDownloaded (string name, string data) {
    SetStatus(State.DOWNLOADING_ASSETS, string.Format("Downloaded \"{0}\"", name));
    if (name == "localization") {
      Localization.Instance.Reset();
      Localization.Instance.Load(data);        
    }
  }

  // Forum link relevant functions
  public static bool IsForumLinkEnabled { 
    get { 
      // Depends on StaticData, which LateBoot loads; the link counts as enabled when the config
      // value is non-empty.
      string cfg = StaticData.GetConfigStringOrDefault("FORUM_REGISTRATION_URI", null);
      return !string.IsNullOrEmpty(cfg);
    } 
  }
  
  /// <summary>
  /// Needs a non-empty absolute URI in config and hatch data from a Hatch login; otherwise it logs
  /// a warning and does nothing.
  /// </summary>
  public void OpenForumLink() {
    Debug.Log("Bootstrap.OpenForumLink");
    
    string link = StaticData.GetConfigStringOrDefault("FORUM_REGISTRATION_URI", null);
    if (string.IsNullOrEmpty(link)) {
      Debug.LogWarning("Bootstrap.OpenForumLink: empty/null forum uri in config");
      return;
    }
    
    Uri registration;
    if (!Uri.TryCreate(link, UriKind.Absolute, out registration)) {
      Debug.LogWarningFormat("uri parse failed for '{0}'", link);
      return;
    }
    
    if (m_hatchData == null) {
      Debug.LogWarning("Bootstrap.OpenForumLink: null hatchdata");
      return;
    }
    
    StartCoroutine(OpenForumLinkImpl(registration));
  }
  
  /// <summary>
  /// Posts the hatch data as JSON and treats the response body as the URL to open.
  /// </summary>
  private IEnumerator OpenForumLinkImpl(Uri registration) {
    string postdata = JsonWriter.Serialize(m_hatchData);
    var headers = new Dictionary<string, string>();
    headers.Add("Content-Type", "application/json");
      
    using (var request = new UnityEngine.WWW(registration.ToString(), Encoding.UTF8.GetBytes(postdata), headers)) {
      yield return request;
      if (!string.IsNullOrEmpty(request.text)) {
        Application.OpenURL(request.text);
      } else {
        Debug.LogWarningFormat("Empty response to forum registration (uri {0})", registration.ToString());
      }
    }
  }
  
  private void OnApplicationFocus(bool focus) {
    if (focus) {
      // Covers ERROR, ERROR_TOO_OLD and ERROR_MAINTENANCE. The last is also set during login
      // retries, so refocusing while waiting reboots too.
      if (m_status >= State.ERROR) {
        AppController.Instance.Reboot();
      }
    }
  }

  /// <summary>
  /// Progress is the state's index over DONE's. For example, LOGGING_GAME gives 5/9 ≈ 0.56. ERROR
  /// keeps the previous progress.
  /// </summary>
  private void SetStatus(State state, string debugStatus) {
    if (state != Bootstrap.State.ERROR) {
      m_progress = (int)state / (float)(int)State.DONE;
    }
    m_status = state;
  }

  private void DisableObjects() {
    
    var timer = new System.Diagnostics.Stopwatch();
    timer.Start();
    
    GameObject[] gameObjects = FindObjectsOfType<GameObject>();
    m_objects = new List<GameObject>();
    for (int i = 0; i < gameObjects.Length; ++i) {
      // Only active root objects are switched off, and their children follow them. Splash, the
      // tagged helpers, Audio, this object and the debug object stay active through boot.
      if (gameObjects[i].transform.parent == null
       && gameObjects[i].activeSelf == true 
       && !gameObjects[i].CompareTag("Splash")
       && !gameObjects[i].CompareTag("HockeyApp") 
       && !gameObjects[i].CompareTag("SocialController")
       && gameObjects[i].name != "Audio"
       && gameObjects[i] != this.gameObject) {
        if (DebugFeatures.Instance == null || gameObjects[i] != DebugFeatures.Instance.gameObject) {
          gameObjects[i].SetActive(false);
          m_objects.Add(gameObjects[i]);
        }
      }
    }
  }

  private void EnableObjects() {
    var timer = new System.Diagnostics.Stopwatch();
    timer.Start();

    if (m_objects != null) {
      for (int i = 0; i < m_objects.Count; ++i) {
        // Skips entries destroyed since they were disabled.
        if (m_objects[i] != null) {
          m_objects[i].SetActive(true);
        }
      }
    }
    ClearDisabledObjects();
    
    DebugFeatures.ShowDebugConsole(false);
  }
  
  /// <summary>
  /// After this call, EnableObjects has nothing to re-activate.
  /// </summary>
  public void ClearDisabledObjects() {
    m_objects = null;
  }
}
