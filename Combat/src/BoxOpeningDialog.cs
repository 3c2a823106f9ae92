/*
 * Shows a box and opens it when the player clicks, then lays out what it contained. Create fetches
 * the dialog from its prefab and calls Prepare. Prepare resets the previous contents, shows the
 * box icon with a delayed glow and starts listening for OpenResult. OpenClicked plays the open
 * effect and sends OpenItem for the box, and the server's OpenResult then places resources and
 * items on a circle. The m_open flag links these steps: it blocks a second send, keeps the idle
 * tip away and drives the animator's "Open" bool.
 */
using System.Collections;
using UnityEngine;

public class BoxOpeningDialog : Dialog
{
    public BoxIcon m_boxIcon;
    public Transform m_boxRoot;
    public Transform m_items;
    public GameObject m_priceLabelPrefab;
    public GameObject m_tip;
    public Animator m_openAnimation;

    private GameObject m_glow;
    private GameObject m_openEffect;
    /// <summary>
    /// Set by the first click on the box and reset by Prepare.
    /// </summary>
    private bool m_open;

    public static BoxOpeningDialog Create(InventoryBox item)
    {
        BoxOpeningDialog result = GetInstance<BoxOpeningDialog>(SingletonBehaviour<DialogAssets>.Instance.BoxOpeningDialog);
        result.Prepare(item);
        return result;
    }

    void Prepare(InventoryBox item)
    {
        // Clears what a previous Prepare or open left behind, so the dialog starts again with a
        // closed box and no tip.
        m_tip.SetActive(false);
        m_items.DestroyChildren();

        if(m_glow != null)
        {
            Destroy(m_glow);
        }

        if (m_openEffect != null)
        {
            Destroy(m_openEffect);
        }

        m_open = false;

        m_boxIcon.Prepare(item.BoxData);
        m_boxIcon.Prepare(item);
        // The idle animation runs until OpenClicked disables this Animator.
        m_boxIcon.GetComponent<Animator>().enabled = true;

        // The glow coroutine runs on InstanceController rather than on this dialog, so its
        // lifetime is tied to that object and not to this dialog's active state.
        SingletonBehaviour<InstanceController>.Instance.StartCoroutine(CreateEffect(m_boxIcon));
        // Removed again in Popped through RemoveListenersForTarget.
        RealtimeConnection.AddListener<Ocean.Proto.OpenResult>(OnOpenResult);
    }

    IEnumerator CreateEffect(BoxIcon icon)
    {
        // Waiting for the end of the frame delays creating the glow until after the icon has been
        // prepared in this frame.
        yield return new WaitForEndOfFrame();
        m_glow = icon.LoadGlowEffect(512);
        m_glow.transform.SetParent(icon.transform, false);        
    }

    public override void Popped()
    {
        RealtimeConnection.RemoveListenersForTarget(this);
    }

    void OnEnable()
    {
        m_openAnimation.SetBool("Open", m_open);
        StartCoroutine(CoShopTip());
    }

    void OnDisable()
    {
        if (m_glow != null)
        {
            Destroy(m_glow);
        }

        if (m_openEffect != null)
        {
            Destroy(m_openEffect);
        }
    }

    public void OpenClicked()
    {
        // Because of the flag, only the first click sends OpenItem and starts the effect; later
        // clicks do nothing.
        if (!m_open)
        {
            m_open = true;
            m_boxIcon.GetComponent<Animator>().enabled = false;
            Destroy(m_glow);
            m_tip.SetActive(false);

            m_openEffect = m_boxIcon.LoadOpenEffect();
            m_openEffect.AddComponent<EffectBehaviour>();
            m_openEffect.transform.SetParent(m_boxRoot.transform, false);

            // The reply arrives as OpenResult and is handled by OnOpenResult.
            RealtimeConnection.Send(new Ocean.Proto.OpenItem() { transient_id = m_boxIcon.Item.TemporaryID });

            // The sound plays only when the Fabric event manager exists and an event name is
            // configured.
            if (Fabric.EventManager.Instance != null && !string.IsNullOrEmpty(SingletonPersistentBehaviour<AudioSettings>.Instance.BoxOpenEvent))
            {
                Fabric.EventManager.Instance.PostEvent(SingletonPersistentBehaviour<AudioSettings>.Instance.BoxOpenEvent);
            }
        }
    }

    void OnOpenResult(Ocean.Proto.OpenResult msg)
    {
        m_openAnimation.SetBool("Open", m_open);

        // Items are shuffled in place, so their slot order around the circle changes between
        // openings; resources always take the first slots.
        msg.transient_id.Shuffle();
        for (int i = 0; i < msg.resources.Count; i++)
        {
            GameObject instance = Instantiate<GameObject>(m_priceLabelPrefab);
            instance.transform.SetParent(m_items, false);
            instance.GetComponent<PriceLabel>().Prepare(msg.resources[i], true, false, false, true);
            (instance.transform as RectTransform).anchoredPosition = GetCoordinates(i, msg.transient_id.Count + msg.resources.Count);
            instance.SetActive(true);
        }
        // Item slots continue after the resources. With 2 resources and 3 items, the items take
        // slots 2 to 4 of 5 and read transient_id[0] to [2].
        for (int i = msg.resources.Count; i < msg.resources.Count + msg.transient_id.Count; i++)
        {
            BaseItemIcon icon = SingletonBehaviour<InventoryController>.Instance.Items[msg.transient_id[i - msg.resources.Count]].CreateIcon();
            icon.DisableDragging();
            icon.OpenInfoFromClick(ItemInfoDialog.Mode.View);
            icon.transform.SetParent(m_items, false);
            (icon.transform as RectTransform).anchoredPosition = GetCoordinates(i, msg.transient_id.Count + msg.resources.Count);
            (icon.transform as RectTransform).sizeDelta = new Vector2(320, 320);
            icon.LoadGlowEffect(320).transform.SetParent(icon.transform, false);
        }
    }

    static int GetRank(Ocean.Data.ResourceType.Type type)
    {
        switch (type)
        {
            case Ocean.Data.ResourceType.Type.CREW_TOKENS:
                return 2;
            case Ocean.Data.ResourceType.Type.SILVER_COINS:
                return 1;
            case Ocean.Data.ResourceType.Type.HARD_CURRENCY:
                return 3;
            case Ocean.Data.ResourceType.Type.VICTORY_TOKENS:
                return 4;
            default:
                return 5;
        }
    }

    Vector2 GetCoordinates(int i, int count)
    {
        // A single reward sits in the centre.
        if(count == 1)
        {
            return Vector2.zero;
        }
        // Slot i sits at the middle of its equal arc on a circle of radius 400, and angle 0 points
        // straight down. With 4 slots, slot 0 is at π/4 and lands near (283, -283).
        float angle = ((i + 0.5f) / count) * 2 * Mathf.PI;
        return new Vector2(Mathf.Sin(angle), -Mathf.Cos(angle)) * 400.0f;
    }

    IEnumerator CoShopTip()
    {
        // If the box is still closed after 5 seconds, the tip fades in from transparent over half
        // a second, ignoring time scale.
        yield return new WaitForSeconds(5f);

        if (!m_open)
        {
            m_tip.SetActive(true);
            m_tip.GetComponent<UnityEngine.UI.Graphic>().canvasRenderer.SetAlpha(0);
            m_tip.GetComponent<UnityEngine.UI.Graphic>().CrossFadeAlpha(1f, 0.5f, true);
        }        
    }
}
