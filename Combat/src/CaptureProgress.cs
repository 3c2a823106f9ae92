/*
 * Shows capture-point progress. On any map other than CapturePoints the object destroys itself
 * when enabled; otherwise it listens for CaptureState and ArenaState messages while enabled. Each
 * CaptureState shows the bar when scores exist. It sets the fill and percentage from score against
 * the configured requirement, green for the player's team and red otherwise. Round results hide
 * the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaptureProgress : MonoBehaviour {
    public Image m_background;
    public Text m_text;

    void OnEnable() {
        if (InstanceController.MapData.Type != Ocean.Data.MapType.Type.CapturePoints) {
            Destroy(gameObject);
            return;
        }

        RealtimeConnection.AddListener<Ocean.Proto.CaptureState>(OnCaptureState);
        RealtimeConnection.AddListener<Ocean.Proto.ArenaState>(OnArenaState);
        m_background.gameObject.SetActive(false);
    }

    void OnDisable() {
        // Drops every listener this component registered, covering both message types.
        RealtimeConnection.RemoveListenersForTarget(this);
    }

    void OnCaptureState(Ocean.Proto.CaptureState state) {
        m_background.gameObject.SetActive(state.scores != null && state.scores.Count > 0);
        uint target = StaticData.GetConfigUInt("CAPTURE_POINT_REQUIREMENT");
        // With several scores each one overwrites the fill and colour, so the last entry is what
        // shows.
        for (int i = 0; i < state.scores.Count; ++i) {
            // E.g. a score of 30 against a requirement of 120 gives 0.25; scores past the
            // requirement stay at 1.
            SetProgress(Mathf.Clamp01((float)state.scores[i].score / (float)target));
            m_background.color = state.scores[i].team_index == SingletonBehaviour<InstanceController>.Instance.PlayerTeam ? Color.green : Color.red;
        }
    }

    void OnArenaState(Ocean.Proto.ArenaState msg) {
        switch (msg.state) {
            case Ocean.Proto.ArenaState.State.ROUND_RESULTS:
                m_background.gameObject.SetActive(false);
                break;
        }
    }

    void SetProgress(float progress) {
        m_background.fillAmount = progress;
        // E.g. 0.25 with font size 40 gives "25<size=20>%</size>"; the cast truncates, so 0.999
        // shows 99.
        m_text.text = string.Format("{0}<size={1}>%</size>", (int)(progress * 100), m_text.fontSize / 2);
    }
}
