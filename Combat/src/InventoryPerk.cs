/*
 * Wraps a server perk item. Each refresh with a type loads both its base data row and its
 * ItemPerksRow, and the perk is drawn with a perk icon.
 */
using Ocean.Data;

public class InventoryPerk : InventoryItemBase
{
    public PerkItemRow PerkData
    {
        get { return (PerkItemRow)BaseData; }
    }

    public ItemPerksRow ItemPerkData
    {
        get;
        set;
    }

    public InventoryPerk(Ocean.Proto.Item item) : base(item) {}

    public override void Refresh(Ocean.Proto.Item item)
    {
        base.Refresh(item);

        if (item.typeSpecified)
        {
            BaseData = BaseItemRow.GetRow<BaseItemRow>(item.type);
            ItemPerkData = ItemPerksRow.Get(item.type);
        }
    }

    public override bool CanBeFittedTo(ItemSlotCategory.Ctg slot)
    {
        // Perks fit only slots with the Perk flag set.
        return ((slot & ItemSlotCategory.Ctg.Perk) != 0);
    }

    public override BaseItemIcon CreateIcon()
    {
        return PerkIcon.Create(this);
    }
}
