/*
 * Dialog showing a box's name, rarity, category, icon and description, with a buy section in Buy
 * mode. Create fetches the instance and stores the source icon, mode and shop icon. OnEnable
 * listens for inventory item updates and fills the view, refilling it when the updated item is the
 * source icon's item. OnDisable stops listening.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxInfoDialog : Dialog
{
    public TextLocalizer m_name;
    public TextLocalizer m_rarity;
    public TextLocalizer m_type;

    public BoxIcon m_icon;

    public TextLocalizer m_description;

    public GameObject m_sellGroup;
    public GameObject m_buyGroup;

    //buy promp
    public TextLocalizer m_buyText;
    public PriceLabel m_buyPriceLabel;
    public PriceLabel m_sellPriceLabel;
    private ItemInfoDialog.Mode m_mode;
    private ShopItemIcon m_shopIcon;


    private BoxIcon SourceItem { get; set; }

    public static BoxInfoDialog Create(BoxIcon icon, ItemInfoDialog.Mode mode, ShopItemIcon shopicon = null)
    {
        BoxInfoDialog dialog = GetInstance<BoxInfoDialog>(SingletonBehaviour<DialogAssets>.Instance.BoxInfoDialog);
        dialog.SourceItem = icon;
        // Prepare reads these fields, so they must be set before the dialog is enabled.
        dialog.m_mode = mode;
        dialog.m_shopIcon = shopicon;
        return dialog;
    }

    private void OnEnable()
    {
        SingletonBehaviour<InventoryController>.Instance.OnItemUpdate.AddListener(OnItemUpdate);
        Prepare();
    }

    private void OnDisable()
    {
        if (SingletonBehaviour<InventoryController>.Instance != null)
        {
            SingletonBehaviour<InventoryController>.Instance.OnItemUpdate.RemoveListener(OnItemUpdate);
        }
        RealtimeConnection.RemoveListenersForTarget(this);
    }

    private void OnItemUpdate(InventoryItemBase item)
    {
        if (SourceItem != null && item == SourceItem.Item)
        {
            Prepare();
        }
    }

    private void Prepare()
    {
        //set the boxes properties from soureitem
        var box = SourceItem.BoxData;
        m_name.TextID = box.Name;
        m_rarity.TextID = ItemInfoDialog.GetRarityName(box.Rarity);
        m_rarity.Text.color = ItemInfoDialog.GetRarityColor(box.Rarity);
        m_type.TextID = box.Category;

        Vector3 pos = m_icon.transform.position;
        // The old icon is replaced by a new one built from the same row at the same world
        // position, but parented to the dialog itself rather than the old icon's parent.
        Destroy(m_icon.gameObject);
        m_icon = BoxIcon.Create(SourceItem.BoxData);
        m_icon.transform.SetParent(this.transform, false);
        m_icon.transform.position = pos;
        m_icon.DisableDragging();
        m_description.TextID = box.Description;
        // Both groups start hidden; only Buy mode reopens one, so the sell group stays hidden in
        // every mode.
        m_buyGroup.SetActive(false);
        m_sellGroup.SetActive(false);
        switch (m_mode)
        {
            case ItemInfoDialog.Mode.Buy:
            {
                m_buyGroup.SetActive(true);
                // Buy mode needs a non-null m_shopIcon, though Create defaults it to null.
                m_buyPriceLabel.Prepare(m_shopIcon.Price, false, false, true);
                break;
            }
            default: break;
        }
    }

    public void BuyClicked() {
        // Uses the shop icon given to Create.
        ShopController.BuyItem(m_shopIcon);
    }

    public void SellClicked()
    {
        // Sells the inventory item behind the source icon.
        ShopController.SellItem(SourceItem.Item);
    }
}
