/*
 * Drives the ship-fitting screen for one InventoryShip. Prepare clears the old slots and 3D model,
 * resets the per-category slot counters and free fitting points from the ship data, and builds one
 * ItemSlot per slot row in category order. Each slot's OnChanged event recomputes the stat panels
 * and refreshes every slot's point display. For non-passive slots it also swaps the turret model,
 * and only one model is kept in m_weapon at a time. Slots spend or return points through
 * ChangePoints and GetFreePoints, and a drop on the ship itself is routed to a matching empty slot
 * or to the inventory area.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using System.Linq;

public class FittingShip : MonoBehaviour, IDropHandler
{
    public InventoryArea m_inventoryArea;
    public TextLocalizer m_name;
    public Transform m_slots;
    public GameObject m_shipyard3D;
    public Transform m_ship;
    public Stat m_health;
    public Stat m_defence;
    public Stat m_speed;
    public Stat m_agility;
    public Stat m_agilityTurret;
    public GameObject m_upgradeButton;
    public List<GameObject> m_viewMode;

    private InventoryShip m_currentShip;
    /// <summary>
    /// How many slots of each category the current Prepare has created so far; it supplies each
    /// slot's index within its category.
    /// </summary>
    private Dictionary<Ocean.Data.ItemSlotCategory.Ctg, int> m_slotCounts = new Dictionary<Ocean.Data.ItemSlotCategory.Ctg, int>();
    /// <summary>
    /// The one weapon model attached to m_ship; it is destroyed before a replacement is loaded.
    /// </summary>
    private GameObject m_weapon;
    /// <summary>
    /// Fitting points left per category. They start at the ship's budget and change through
    /// ChangePoints; only the four categories set in Prepare exist as keys, so reading any other
    /// throws KeyNotFoundException.
    /// </summary>
    private Dictionary<Ocean.Data.ItemSlotCategory.Ctg, int> m_freePoints = new Dictionary<Ocean.Data.ItemSlotCategory.Ctg, int>();

    public void OnEnable()
    {
        m_shipyard3D.gameObject.SetActive( true );
    }

    public void OnDisable()
    {
        // The null check lets OnDisable run after the shipyard object is already destroyed, for
        // example during scene teardown, where Unity's == reports it as null.
        if ( m_shipyard3D != null )
        {
            m_shipyard3D.gameObject.SetActive( false );
        }
    }

    public void Prepare( InventoryShip ship )
    {
        var data = ship.ShipData;
        m_currentShip = ship;

        // The old ship's slot widgets go first, so the child-index loops elsewhere work only on
        // this ship's slots.
        m_slots.DestroyImmediateChildren();

        m_name.TextID = data.Name;
        // Counters restart at zero for every ship so slot ids begin at index 0 in each category.
        m_slotCounts[Ocean.Data.ItemSlotCategory.Ctg.SLOT_ACTIVE] = 0;
        m_slotCounts[Ocean.Data.ItemSlotCategory.Ctg.SLOT_CONTROL] = 0;
        m_slotCounts[Ocean.Data.ItemSlotCategory.Ctg.SLOT_PASSIVE] = 0;
        m_slotCounts[Ocean.Data.ItemSlotCategory.Ctg.SLOT_DEFENCE] = 0;
        m_freePoints[Ocean.Data.ItemSlotCategory.Ctg.SLOT_ACTIVE] = ship.ShipData.AttackPoints;
        m_freePoints[Ocean.Data.ItemSlotCategory.Ctg.SLOT_CONTROL] = ship.ShipData.ControlPoints;
        m_freePoints[Ocean.Data.ItemSlotCategory.Ctg.SLOT_DEFENCE] = ship.ShipData.DefencePoints;
        m_freePoints[Ocean.Data.ItemSlotCategory.Ctg.SLOT_PASSIVE] = ship.ShipData.PassivePoints;

        // This runs before the new slots exist, so the weapon scan inside it cannot pick a weapon
        // from this ship's slots yet.
        Prepare3DShip( data );

        foreach ( var slot in GetSortedSlots( data ) )
        {
            var item = ItemSlot.Create( slot.SlotCategory );
            item.OnChanged += ComputeStats;
            item.OnChanged += UpdateSlotPoints;
            // Passive slots never drive the weapon model, so they skip the LoadWeapon
            // subscription.
            if ( slot.SlotCategory != Ocean.Data.ItemSlotCategory.Ctg.SLOT_PASSIVE )
            {
                item.OnChanged += LoadWeapon;
            }
            // The slot id packs the index within the category into the low three bits and Log2i of
            // the category value above them. For example, the third slot of a category whose value
            // is 4 gets 2 | (2 << 3) = 18. The index must stay below 8 to keep the two fields
            // apart.
            item.Prepare( ship.Context,
                m_slotCounts[slot.SlotCategory] | ( Maths.Log2i( ( int )slot.SlotCategory ) << 3 ), slot.SlotCategory, this);
            // The increment comes after the id is built, so the first slot of each category gets
            // index 0.
            ++m_slotCounts[slot.SlotCategory];
            item.transform.SetParent( m_slots, false );
        }
        // Null is passed because these handlers ignore their argument; it fills the stats and
        // point displays once for the freshly built slots.
        ComputeStats( null );
        UpdateSlotPoints( null );
        // The upgrade button is shown only when the ship data resolves to an upgrade target.
        m_upgradeButton.SetActive( ship.ShipData.UpgradeToResolved != null );
    }

    public void ChangePoints( Ocean.Data.ItemSlotCategory.Ctg category, int delta )
    {
        // Slots call this with a negative delta to spend points and a positive one to give them
        // back.
        m_freePoints[category] += delta;
    }

    public int GetFreePoints( Ocean.Data.ItemSlotCategory.Ctg category )
    {
        return m_freePoints[category];
    }

    /// <summary>
    /// The parameter only matches the OnChanged signature. Every slot refreshes, because a change
    /// in one slot alters the free points the others show.
    /// </summary>
    void UpdateSlotPoints( ItemSlot dummy )
    {
        for ( int i = 0; i < m_slots.childCount; ++i )
        {
            var slot = m_slots.GetChild( i ).GetComponent<ItemSlot>();
            // Children without an ItemSlot are skipped.
            if ( slot )
                slot.UpdateSlotPoints();
        }
    }

    /// <summary>
    /// Orders slot rows by ascending category enum value.
    /// </summary>
    static int CompareSlots( SlotRow a, SlotRow b )
    {
        return a.SlotCategory.CompareTo( b.SlotCategory );
    }

    SlotRow[] GetSortedSlots( ShipRow data )
    {
        SlotRow[] slots = new SlotRow[data.Slots.Length];
        for ( int i = 0; i < data.Slots.Length; ++i )
        {
            // Single throws if no static slot row, or more than one, has this IDText, so each id
            // listed by the ship must match exactly one row.
            slots[i] = ( from r in StaticData.Slots.Data where r.IDText == data.Slots[i] select r ).Single();
        }
        // Array.Sort is not stable, so slots of the same category may lose their data order.
        // Per-category indices are handed out after sorting, so they still come out as 0, 1, 2 and
        // so on.
        Array.Sort( slots, CompareSlots );
        return slots;
    }

    void Prepare3DShip( ShipRow ship )
    {
        m_ship.DestroyImmediateChildren();
        // Resources.Load returns null for a missing prefab path, and the fixed ship prefab is
        // loaded instead.
        var spawn = Instantiate( Resources.Load<GameObject>( ship.Prefab ) ??
                Resources.Load<GameObject>( "ships/Stinky_1" ) );
        spawn.transform.SetParent( m_ship, false );
        LoadFirstWeapon();
    }

    void ComputeStats( ItemSlot dummy )
    {
        m_health.Prepare( m_currentShip, Ocean.Data.PerksAttribute.Attribute.ATTR_SHIP_HEALTH );
        m_defence.Prepare( m_currentShip, Ocean.Data.PerksAttribute.Attribute.ATTR_SHIP_SHADOW_ARMOUR );
        m_speed.Prepare( m_currentShip, Ocean.Data.PerksAttribute.Attribute.ATTR_SHIP_SPEED );
        m_agility.Prepare( m_currentShip, Ocean.Data.PerksAttribute.Attribute.ATTR_SHIP_AGILITY );
        m_agilityTurret.Prepare( m_currentShip, Ocean.Data.PerksAttribute.Attribute.ATTR_SHIP_AGILITY_TURRET );
    }
    
    void LoadWeapon( ItemSlot slot )
    {
        if ( slot.Item != null && slot.m_slotCategory != Ocean.Data.ItemSlotCategory.Ctg.SLOT_PASSIVE )
        {
            // The cast throws InvalidCastException if the item's BaseData is not an ItemRow.
            var itemRow = ( ItemRow )( slot.Item.Item.BaseData );
            var skill = SkillRow.Get( itemRow.TypeID );
            // Only an item whose skill aiming is not FIXED replaces the shown weapon. Fitting a
            // FIXED one leaves the current model as it is.
            if ( skill != null && skill.Aiming != Ocean.Data.SkillAiming.Type.FIXED )
            {
                if ( m_weapon != null )
                {
                    Destroy( m_weapon );
                }
                m_weapon = Boat.LoadWeapon( ( ( ItemRow )slot.Item.Item.BaseData ).Prefab, m_ship.gameObject );
            }
        }
        else
        {
            // This is reached when the changed slot is now empty: it rescans all slots for the
            // first aiming weapon in sorted slot order.
            LoadFirstWeapon();
        }
    }

    void LoadFirstWeapon()
    {
        // The old model is destroyed up front, so no weapon is shown when no slot holds an
        // eligible item.
        if ( m_weapon != null )
        {
            Destroy( m_weapon );
        }
        for ( int i = 0; i < m_slots.childCount; ++i )
        {
            var slot = m_slots.GetChild( i ).GetComponent<ItemSlot>();
            if ( slot != null && slot.Item != null && slot.m_slotCategory != Ocean.Data.ItemSlotCategory.Ctg.SLOT_PASSIVE )
            {
                var itemRow = ( ItemRow )( slot.Item.Item.BaseData );
                var skill = SkillRow.Get( itemRow.TypeID );
                if ( skill != null && skill.Aiming != Ocean.Data.SkillAiming.Type.FIXED )
                {
                    m_weapon = Boat.LoadWeapon( ( ( ItemRow )slot.Item.Item.BaseData ).Prefab, m_ship.gameObject );
                    // Only the first eligible slot in child order is shown.
                    break;
                }
            }
        }
    }

    public void Upgrade()
    {
        UpgradeShipDialog.Create( m_currentShip, this ).Show();
    }

    /// <summary>
    /// Each object is flipped on its own, so a pair set to opposite states swaps which one is
    /// visible.
    /// </summary>
    public void ToggleViewMode()
    {
        for (int i = 0; i < m_viewMode.Count; ++i)
        {
            m_viewMode[i].SetActive( !m_viewMode[i].activeSelf );
        }
    }

    public void OnDrop( PointerEventData data )
    {
        BaseItemIcon item = Draggable.GetDragged<BaseItemIcon>( data );
        if ( item != null )
        {
            // An item whose Context is -1 is auto-placed into the first empty slot it can be
            // fitted to; any other Context hands the drop to the inventory area.
            if ( item.Item.Context == -1 )
            {
                // try to place the item to an empty slot
                for ( int i = 0; i < m_slots.childCount; ++i )
                {
                    var slot = m_slots.GetChild( i ).GetComponent<ItemSlot>();
                    if ( slot != null && slot.Item == null && item.Item.CanBeFittedTo( slot.m_slotCategory ) )
                    {
                        slot.OnDrop( data );
                        // It stops after one slot takes the item, so a single drop never fills
                        // several slots.
                        break;
                    }
                }
            }
            else
            {
                m_inventoryArea.DropToFirstEmptySlot( data );
            }
        }
    }
}
