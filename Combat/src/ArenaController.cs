/*
 * Tracks arena match state and results from realtime messages, and only on arena maps. On any
 * other map it removes itself during Awake, before base.Awake and the listener setup run.
 */
using System;
using Ocean.Proto;

public class ArenaController : SingletonBehaviour<ArenaController>
{
  uint m_endFrameId;
  
  public float TimeRemaining
  {
    get
    {
      ulong end = m_endFrameId;
      var frame = SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame;
      // Assumes 30 frames per second. With end frame 900 and current frame 600, it gives 10
      // seconds, and it turns negative after the end.
      return ((long)end - (int)frame.Id) / 30f;
    }
  }
  
  public ArenaState.State ArenaState
  {
    get;
    private set;
  }
  
  public ArenaResult ArenaResult
  {
    get;
    private set;
  }
  
  public override void Awake()
  {
    if (InstanceController.MapData.Type != Ocean.Data.MapType.Type.Arena)
    {
      UnityEngine.Object.Destroy(this);
      return;
    }
    
    base.Awake();
    RealtimeConnection.AddListener<ArenaState>(OnArenaState);
    RealtimeConnection.AddListener<ArenaResult>(OnArenaResult);
  }
  
  public override void OnDestroy()
  {
    base.OnDestroy();
    RealtimeConnection.RemoveListenersForTarget(this);
  }

  void OnArenaState(ArenaState msg)
  {
    m_endFrameId = msg.end_frame_id;
    ArenaState = msg.state;
  }

  void OnArenaResult(ArenaResult msg)
  {
    ArenaResult = msg;
  }
}
