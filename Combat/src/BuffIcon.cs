/*
 * HUD icon for one buff. Create instantiates the prefab and colours it from the perk row. Buff
 * sets the start and end frames, and each Update derives the fill and the seconds left from the
 * realtime connection's current frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffIcon : MonoBehaviour {
    public Image m_icon;
    public Image m_bg;
    public Image m_ring;
    public Image m_cooldown;
    public Text m_timer;

    public uint StartFrame { get; set; }
    public uint EndFrame { get; set; }

    public static BuffIcon Create(EffectPerksRow buff) {
        var prefab = Resources.Load<GameObject>("prefabs/BuffIcon");
        var go = Object.Instantiate(prefab);
        var icon = go.GetComponent<BuffIcon>();

        icon.m_icon.sprite = SceneAssets.Get<Sprite>(buff.BuffIcon);
        icon.m_bg.color = buff.BuffColor.Value;
        icon.m_ring.color = buff.BuffRingColor.Value;

        return icon;
    }

    void Update() {
        m_cooldown.fillAmount = Cooldown();
        m_timer.text = TimeRemaining().ToString("0.#");
    }

    private float TimeRemaining() {
        // Seconds between the end frame and the current frame, floored at zero so the text reads 0
        // after expiry.
        var t = RealtimeConnection.Instance.MakeFrame(EndFrame).Time - RealtimeConnection.Instance.Frame.Time;
        return Mathf.Max(0, t);
    }

    private float Cooldown() {
        // Reversed bounds give 1 at StartFrame and 0 at EndFrame, clamped; e.g. start 100, end
        // 200, now 150 gives 0.5.
        return Mathf.InverseLerp(EndFrame, StartFrame, RealtimeConnection.Instance.Frame.Id);
    }
}
