/*
 * Announces the captain's new level and lists the reward bundle tied to it. Create fetches the
 * dialog and calls Prepare. Prepare looks up the captain row for the current level and finds its
 * bundle. It adds a price label for each currency amount present and an icon for each bundled
 * item. While the dialog is enabled, the top bar is hidden, and its earlier state is restored on
 * disable.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CaptainLevelUpDialog : Dialog
{
    public GameObject m_topbar;
    public Text m_level;
    public Transform m_resources;
    public Transform m_items;
    public GameObject m_priceLabelPrefab;

    /// <summary>
    /// Active state of the top bar before this dialog hid it.
    /// </summary>
    private bool m_oldTopbarStatus;

    public static CaptainLevelUpDialog Create()
    {
        CaptainLevelUpDialog result = GetInstance<CaptainLevelUpDialog>(SingletonBehaviour<DialogAssets>.Instance.CaptainLevelUpDialog);
        result.Prepare();

        return result;
    }

    void OnEnable()
    {
        m_oldTopbarStatus = m_topbar.activeSelf;
        m_topbar.SetActive(false);
    }

    void OnDisable()
    {
        m_topbar.SetActive(m_oldTopbarStatus);
    }

    void Prepare()
    {
        m_level.text = Captain.Level.ToString();
        m_resources.DestroyChildren();
        m_items.DestroyChildren();

        // Single throws unless exactly one captain row matches the level; a missing bundle only
        // leaves the reward lists empty.
        CaptainRow row = StaticData.Captain.Data.Single(r => r.LevelID == Captain.Level);
        BundleRow bundle = StaticData.Bundles.Data.Where(r => r.BundleID == row.RewardBundleID).FirstOrDefault();

        if (bundle != null)
        {
            // Each currency field is optional, and only amounts that are set get a label.
            if (bundle.SC_ITEM != null)
            {
                InstantiatePriceLabel(bundle.SC_ITEM.Value, Ocean.Data.ResourceType.Type.SILVER_COINS);
            }
            if (bundle.SC_CREW != null)
            {
                InstantiatePriceLabel(bundle.SC_CREW.Value, Ocean.Data.ResourceType.Type.CREW_TOKENS);
            }
            if (bundle.HC != null)
            {
                InstantiatePriceLabel(bundle.HC.Value, Ocean.Data.ResourceType.Type.HARD_CURRENCY);
            }
            if (bundle.VICTORY_TOKEN != null)
            {
                InstantiatePriceLabel(bundle.VICTORY_TOKEN.Value, Ocean.Data.ResourceType.Type.VICTORY_TOKENS);
            }

            for (int i = 0; i < bundle.Items.Length; i++)
            {
                BaseItemIcon icon = BaseItemIcon.Create(bundle.Items[i]);
                icon.transform.SetParent(m_items, false);
                // Rewards are only shown here, so dragging is turned off.
                icon.DisableDragging();
            }
        }
    }

    void InstantiatePriceLabel(int price, Ocean.Data.ResourceType.Type type)
    {
        GameObject go = Instantiate<GameObject>(m_priceLabelPrefab);
        PriceLabel label = go.GetComponent<PriceLabel>();
        label.Prepare(price, type, true);
        label.FontSize = 77;
        go.transform.SetParent(m_resources, false);
    }
}
