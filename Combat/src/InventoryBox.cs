/*
 * Wraps a server item whose data row is read as a box. It fits only slots whose flags include bit
 * value 32 and is drawn with a box icon.
 */
using Ocean.Data;

public class InventoryBox : InventoryItemBase
{
    public ItemBoxRow BoxData
    {
        get { return (ItemBoxRow)BaseData; }
    }

    public InventoryBox(Ocean.Proto.Item item) : base(item) { }

    public override void Refresh(Ocean.Proto.Item item)
    {
        base.Refresh(item);

        if (item.typeSpecified)
        {
            BaseData = BaseItemRow.GetRow<BaseItemRow>(item.type);
        }
    }

    public override bool CanBeFittedTo(ItemSlotCategory.Ctg slot)
    {
        return ((32 & (int)slot) != 0);
    }

    public override BaseItemIcon CreateIcon()
    {
        return BoxIcon.Create(this);
    }

}
