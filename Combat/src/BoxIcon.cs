/*
 * Item icon for boxes, spawned from a Resources prefab and filled from an ItemBoxRow. All three
 * Create overloads end in the row overload, and the InventoryBox one also records the owned item.
 * A click either asks for inventory room and then opens the box (Sell mode) or shows a
 * BoxInfoDialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxIcon : BaseItemIcon
{
    public Image m_icon;

    public ItemBoxRow BoxData { get; protected set; }

    #region Spawn

    public static BoxIcon Create(InventoryBox item)
    {
        BoxIcon icon = Create(item.BoxData);
        // Set after Prepare so the icon is tied to the owned box, which Sell-mode clicks need.
        icon.Item = item;
        return icon;
    }

    public static BoxIcon Create(uint id)
    {
        return Create(BaseItemRow.GetRow<ItemBoxRow>(id));
    }

    public static BoxIcon Create(ItemBoxRow data)
    {
        // The prefab is loaded from Resources on every call.
        GameObject prefab = Resources.Load<GameObject>("prefabs/BoxIcon");
        GameObject instance = Instantiate<GameObject>(prefab);

        BoxIcon icon = instance.GetComponent<BoxIcon>();
        icon.Prepare(data);

        return icon;
    }

    #endregion

    public void Prepare(InventoryBox item)
    {
        Item = item;
        Prepare(item.BoxData);
    }

    public void Prepare(ItemBoxRow data)
    {
        BoxData        = data;
        m_icon.sprite  = SceneAssets.GetOrDefault<Sprite>(data.Icon);
        TypeID         = data.ID;
    }

    public override void OpenInfoFromClick(ItemInfoDialog.Mode mode, ShopItemIcon shopicon)
    {
        // The action captures mode and shopicon and runs later, on click.
        SetClickAction(()=> {
            if (mode == ItemInfoDialog.Mode.Sell)
            {
                // Item must hold an InventoryBox here; the box's InventoryNeed is the room
                // requested before the opening dialog is shown.
                SingletonBehaviour<InventoryController>.Instance.OutOfInventoryCheck((Item as InventoryBox).BoxData.InventoryNeed, () => {
                    BoxOpeningDialog.Create(Item as InventoryBox).Show();
                }, null);
            } else {
                BoxInfoDialog.Create(this, mode, shopicon).Show();
            }
        });
    }    
}
