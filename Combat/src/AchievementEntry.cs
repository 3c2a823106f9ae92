/*
 * Fills one achievement row of a list with its name, tier, progress, claim state and reward
 * preview, and fills it again each time AchievementsController raises OnChanged while the entry is
 * enabled. The owner binds an achievement id and list position with Prepare(id, index). The
 * parameterless Prepare reads the player's status and picks the data row for the next tier to
 * claim, or the last claimed tier when none is left. It then sets the reward widgets from the
 * bundle's first non-null reward kind. ClaimReward asks the inventory for room and claims from the
 * callback it passes.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean.Data;

using ResourceType = Ocean.Data.ResourceType.Type;

// This is put on an achievement list object in the list prefab and is used
// to change the appearance and behavior of the UI elements therein.
[ExecuteInEditMode]
public class AchievementEntry : MonoBehaviour
{
	public TextLocalizer m_name;
	public TextLocalizer m_description;
	public Image m_icon;
    public MultiImage[] m_images = new MultiImage[0];
    public Text m_rewardText;
    public Text m_rewardCount;
    public Image m_rewardIcon;
    public GameObject m_rewardItems;
    public GameObject m_claimButton;
	public GameObject m_completed;
    public Attributebar m_progress;

    private uint m_id;
    private int m_index;
    private AchievementRow m_row;

    private void OnEnable()
    {
        // Subscribing only while enabled means hidden entries are not refreshed, and the matching
        // removal in OnDisable stops the static event from keeping references to disabled entries.
        AchievementsController.OnChanged += Prepare;
    }

    private void OnDisable()
    {
        AchievementsController.OnChanged -= Prepare;
    }

    public void Prepare(uint id, int index)
    {
        m_id = id;
        m_index = index;
        // The stored id and index are what every later OnChanged refresh reuses.
        Prepare();
    }

    public void Prepare()
    {
        // prepare the achievement data
        AchievementStatus status = AchievementsController.GetAchievementStatus(m_id);
        // Looks for the tier after the last claimed one, e.g. Claimed = 2 selects the row with
        // Tier 3; null when the data has no such tier.
        m_row = StaticData.Achievements.Data.SingleOrDefault(r => r.ID == m_id && r.Tier == status.Claimed + 1);

		bool isCompleted = false; // Seems we need a specific case for this...
		// No next tier means the last tier has been claimed, so the entry falls back to that
		// claimed tier (Claimed = 3 gives Tier 3) and is shown as completed.
		if (m_row == null)
		{
			isCompleted = true;
			m_row = StaticData.Achievements.Data.SingleOrDefault(r => r.ID == m_id && r.Tier == status.Claimed);
		}

        // Still null when the id has no row at either tier; the entry is left showing whatever it
        // showed before.
        if (m_row == null)
        {
            Debug.LogError("Player has achievement which is not in data: " + m_id);
            return;
        }

        // set name, icon, description
        m_name.SetTextAndArguments(m_row.Name, m_row.Tier);
		m_description.SetTextAndArguments(m_row.Description, m_row.Requirement);
        m_icon.sprite = SceneAssets.Get<Sprite>(m_row.Icon);

        for (int i = 0; i < m_images.Length; i++)
        {
            // m_index % 2 alternates sprite 0 and 1 down the list, e.g. index 4 gives 0 and index
            // 5 gives 1.
            m_images[i].SetSprite(m_index % 2);
        }

        // set (progress) bar
		m_claimButton.SetActive(status.Claimed < status.Tier);
		// Potential is 0 so only the current bar moves; progress 1500 and requirement 2000 fill
		// three quarters of the bar, and the built text becomes the label's format string.
		m_progress.SetValues(status.Progress, 0, m_row.Requirement,
			StringUtils.ToStringWithThousandSeparators(status.Progress) + "/" + 
			StringUtils.ToStringWithThousandSeparators(m_row.Requirement));
		m_completed.SetActive(isCompleted);

        // Tier equals Claimed only in the completed fallback above, so a reward preview shows just
        // for a tier not yet claimed.
        if (m_row.Tier != status.Claimed)
        {
            // set reward icon(s)
            BundleRow bundle = StaticData.Bundles.Data.Single(r => r.BundleID == m_row.Reward);

            // The first non-null kind wins in this order: hard currency, SC_ITEM, SC_CREW, victory
            // tokens, items, inventory slots; a bundle matching none of these leaves the reward
            // widgets as they were.
            if (bundle.HC != null)
            {
                m_rewardText.gameObject.SetActive(true);
                m_rewardCount.text = bundle.HC.ToString();
                m_rewardCount.gameObject.SetActive(true);
                m_rewardIcon.sprite = OceanResources.GetIcon(ResourceType.HardCurrency);
                m_rewardIcon.color = Color.white;
                m_rewardIcon.gameObject.SetActive(true);
                m_rewardItems.SetActive(false);
            }
            else if (bundle.SC_ITEM != null)
            {
                m_rewardText.gameObject.SetActive(true);
                m_rewardCount.text = bundle.SC_ITEM.ToString();
                m_rewardCount.gameObject.SetActive(true);
                m_rewardIcon.sprite = OceanResources.GetIcon(ResourceType.SoftCurrency);
                m_rewardIcon.color = Color.white;
                m_rewardIcon.gameObject.SetActive(true);
                m_rewardItems.SetActive(false);
            }
            else if (bundle.SC_CREW != null)
            {
                m_rewardText.gameObject.SetActive(true);
                m_rewardCount.text = bundle.SC_CREW.ToString();
                m_rewardCount.gameObject.SetActive(true);
                m_rewardIcon.sprite = OceanResources.GetIcon(ResourceType.CrewPoints);
                m_rewardIcon.color = Color.white;
                m_rewardIcon.gameObject.SetActive(true);
                m_rewardItems.SetActive(false);
            }
            else if (bundle.VICTORY_TOKEN != null)
            {
                m_rewardText.gameObject.SetActive(true);
                m_rewardCount.text = bundle.VICTORY_TOKEN.ToString();
                m_rewardCount.gameObject.SetActive(true);
                m_rewardIcon.sprite = OceanResources.GetIcon(ResourceType.VictoryPoints);
                m_rewardIcon.color = Color.white;
                m_rewardIcon.gameObject.SetActive(true);
                m_rewardItems.SetActive(false);
            }
            else if (bundle.Items.Length > 0)
            {
                m_rewardText.gameObject.SetActive(true);
                // Items get their own icons, so the single count and icon are hidden.
                m_rewardCount.gameObject.SetActive(false);
                m_rewardIcon.gameObject.SetActive(false);

                // destroy any existing icons (probably not needed)
                Extensions.DestroyChildren(m_rewardItems.transform);

                // create new ones to represent the contents
                for (int i = 0; i < bundle.Items.Length; i++)
                {
                    // Each icon opens its info dialog in View mode when clicked and cannot be
                    // dragged out of the list.
                    BaseItemIcon icon = BaseItemIcon.Create(bundle.Items[i]);
                    icon.OpenInfoFromClick(ItemInfoDialog.Mode.View, null);
                    // Passing false keeps the icon's local layout instead of its world position,
                    // so the layout of m_rewardItems places it.
                    icon.transform.SetParent(m_rewardItems.transform, false);
					icon.DisableDragging();
                }

                m_rewardItems.SetActive(true);
            }
            else if (bundle.InventorySlots != null)
            {
                m_rewardText.gameObject.SetActive(true);
                m_rewardCount.text = bundle.InventorySlots.ToString();
                m_rewardCount.gameObject.SetActive(true);
                m_rewardIcon.sprite = SceneAssets.Get<Sprite>("items/item_slot");
                // The slot icon is tinted black at alpha 128 of 255 instead of the white used by
                // the currency rewards.
                m_rewardIcon.color = new Color32(0, 0, 0, 128);
                m_rewardIcon.gameObject.SetActive(true);
                m_rewardItems.SetActive(false);
            }
        }
        else
        {
            // there is no reward unlocked
            m_rewardText.gameObject.SetActive(false);
            m_rewardCount.gameObject.SetActive(false);
            m_rewardIcon.gameObject.SetActive(false);
            m_rewardItems.SetActive(false);
        }
    }

    public void ClaimReward()
    {
        // Uses m_row, so Prepare must have found a row before the claim button is pressed.
        BundleRow bundle = StaticData.Bundles.Data.Single(r => r.BundleID == m_row.Reward);

        // The bundle's item count (0 when Items is null) is the inventory space asked for; the
        // claim is sent from the callback handed to the check, not directly.
        SingletonBehaviour<InventoryController>.Instance.OutOfInventoryCheck(bundle.Items != null ? bundle.Items.Length : 0,
            delegate 
            {
                AchievementsController.ClaimAchievement(m_id); 
            }, null);
    }

    public bool IsUnclaimed()
    {
        // Reflects the state set by the last Prepare.
        return m_claimButton.activeSelf;
    }
}
