/*
 * Wraps a server ship item whose data row is loaded as a ShipRow. Ships never fit an item slot,
 * and their icon is a ship button created with a null second argument.
 */
using Ocean.Data;

public class InventoryShip : InventoryItemBase
{
    public ShipRow ShipData
    {
        get { return (ShipRow)BaseData; }
    }

    public InventoryShip(Ocean.Proto.Item item) : base(item) {}

    public override void Refresh(Ocean.Proto.Item item)
    {
        base.Refresh(item);

        if (item.typeSpecified)
        {
            BaseData = BaseItemRow.GetRow<ShipRow>(item.type);
        }
    }

    public override bool CanBeFittedTo(ItemSlotCategory.Ctg slot)
    {
        return false;
    }

    public override BaseItemIcon CreateIcon()
    {
        return ShipButton.Create(this, null);
    }
}
