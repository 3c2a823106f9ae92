/*
 * Abstract base for inventory entries, holding the identity and placement fields all kinds share.
 * Refresh applies only the fields a server message marks as specified, so one method serves both
 * full items and partial updates. Both constructors call Refresh, so subclass overrides run before
 * the subclass constructor body. Create picks the subclass from the type's category.
 * StatByAttribute reads a raw stat from whichever subclass holds it.
 */
using Ocean.Data;

public abstract class InventoryItemBase
{
    // A transient id assigned by the server
    public uint TemporaryID { get; private set; }
    // The item type
    public uint TypeID { get; private set; }
    // The context of the item
    public int Context { get; set; }
    // Number of the bag or fitted slot
    public int Index { get; set; }

    public BaseItemRow BaseData { get; protected set; }

    public abstract BaseItemIcon CreateIcon();

    protected InventoryItemBase(Ocean.Proto.Item item)
    {
        Refresh(item);
    }

    protected InventoryItemBase(uint id)
    {
        // Only the type is set, so TemporaryID, Context and Index keep their defaults.
        Refresh(new Ocean.Proto.Item {
            typeSpecified = true,
            type = id
        });
    }

    public virtual void Refresh(Ocean.Proto.Item item)
    {
        if (item.transient_idSpecified)
        {
            TemporaryID = item.transient_id;
        }

        if (item.typeSpecified)
        {
            TypeID = item.type;
        }

        if (item.contextSpecified)
        {
            Context = item.context;
        }

        if (item.indexSpecified)
        {
            Index = item.index;
        }
    }

    public void ClearTemporaryId()
    {
        TemporaryID = 0;
    }

    /// <summary>
    /// By default nothing fits; subclasses override this.
    /// </summary>
    public virtual bool CanBeFittedTo(ItemSlotCategory.Ctg slot)
    {
        return false;
    }

    /// <summary>
    /// Usable as a List.Sort comparison; equal indices have no defined order because List.Sort is
    /// unstable.
    /// </summary>
    public static int CompareByIndex(InventoryItemBase lhs, InventoryItemBase rhs)
    {
        return lhs.Index.CompareTo(rhs.Index);
    }

    public static int CompareByContext(InventoryItemBase lhs, InventoryItemBase rhs)
    {
        return lhs.Context.CompareTo(rhs.Context);
    }

    public static InventoryItemBase Create(Ocean.Proto.Item item)
    {
        // Returns null when the type's category is none of the four handled, so callers need to
        // check the result.
        switch (BaseItemRow.GetType(item.type))
        {
            case BaseItemRow.ItemCategory.Item:
                return new InventoryItem(item);

            case BaseItemRow.ItemCategory.Ship:
                return new InventoryShip(item);

            case BaseItemRow.ItemCategory.Perk:
                return new InventoryPerk(item);

            case BaseItemRow.ItemCategory.Box:
                return new InventoryBox(item);

            default:
                return null;
        }
    }

	public float StatByAttribute( PerksAttribute.Attribute stat )
	{
		// Skill and Stat attributes assume this is an InventoryItem, and Ship attributes an
		// InventoryShip. On another subclass, the as-cast yields null and the member access
		// throws. Several attributes always give 0, and unlisted ones throw ArgumentException.
		switch (stat)
		{
			case PerksAttribute.Attribute.SkillCooldown:
				return (this as InventoryItem).Skill.Cooldown;

			case PerksAttribute.Attribute.SkillMaxRange:
				return (this as InventoryItem).Skill.MaxRange.Value;

			case PerksAttribute.Attribute.SkillProjectileSpeed:
				return (this as InventoryItem).Skill.ProjectileSpeed.Value;

			case PerksAttribute.Attribute.SkillProjectileCount:
				return (this as InventoryItem).Skill.ProjectileCount.Value;

			case PerksAttribute.Attribute.StatValue:
				// StatValue reads ValueBase, not the level-scaled Value.
				return (this as InventoryItem).ItemData.ValueBase;

			case PerksAttribute.Attribute.StatShieldTargets:
				return 0f;

			case PerksAttribute.Attribute.StatShieldDuration:
				return 0f;

			case PerksAttribute.Attribute.SkillPower:
				return 0f;

			case PerksAttribute.Attribute.ShipSpeed:
				return (this as InventoryShip).ShipData.Speed;

			case PerksAttribute.Attribute.ShipHP:
				return (this as InventoryShip).ShipData.HP;

			case PerksAttribute.Attribute.ShipAgility:
				return (this as InventoryShip).ShipData.Agility;

			case PerksAttribute.Attribute.ShipRotationSpeed:
				return (this as InventoryShip).ShipData.TurretAngularVelocity;

            case PerksAttribute.Attribute.EnergyMax:
                return 0f;

            case PerksAttribute.Attribute.EnergyCharge:
                return 0f;

            default:
				throw new System.ArgumentException();
		}
	}
}
