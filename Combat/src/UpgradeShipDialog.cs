/*
 * Shows a ship beside the ship it upgrades to, then sends the upgrade after payment. Create gets
 * the dialog instance and runs Prepare. Prepare rebuilds slot icons in per-category containers for
 * each ship, fills four stat widgets each, sets the price, and blocks buying when the captain
 * level is below the new ship's requirement. Prepare also stores the ship, which Upgrade needs for
 * its TemporaryID, so Prepare must run before Upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean;
using Ocean.Data;


public class UpgradeShipDialog : Dialog
{
	public CanvasGroup		m_buyGroup;
	public PriceLabel		m_buyPriceLabel;

	// Old Ship
	public TextLocalizer		m_nameOld;
	public Transform		m_attackOld;
	public Transform		m_controlOld;
	public Transform		m_passiveOld;
	public Transform		m_defenseOld;
	public Stat			m_healthOld;
	public Stat			m_speedOld;
	public Stat			m_agilityOld;
	public Stat			m_agilityTurretOld;

	// New Ship
	public TextLocalizer		m_nameNew;
	public Transform		m_attackNew;
	public Transform		m_controlNew;
	public Transform		m_passiveNew;
	public Transform		m_defenseNew;
	public Stat			m_healthNew;
	public Stat			m_speedNew;
	public Stat			m_agilityNew;
	public Stat			m_agilityTurretNew;

	public TextLocalizer		m_captainReq;

	/// <summary>
	/// Set at the end of Prepare and read by the Upgrade callback.
	/// </summary>
	InventoryShip			m_ship;


	//----------------------------------------------------------------------
	public static UpgradeShipDialog Create(InventoryShip ship, FittingShip fitting)
	{
		UpgradeShipDialog db = GetInstance<UpgradeShipDialog>(SingletonBehaviour<DialogAssets>.Instance.UpgradeShipDialog);

		db.Prepare(ship, fitting);

		return db;
	}//------------------------------------------------------------------
	void Prepare(InventoryShip ship, FittingShip fitting)
	{
		var shipOld	= ship.ShipData;
		m_nameOld.TextID = shipOld.Name;

		// Clearing first keeps repeated Prepare calls from stacking icons from an earlier ship.
		m_attackOld.DestroyChildren();
		m_controlOld.DestroyChildren();
		m_passiveOld.DestroyChildren();
		m_defenseOld.DestroyChildren();

		for (int i = 0; i < shipOld.Slots.Length; ++i)
		{
			// Picks the slot record whose IDText matches this ship's slot entry.
			var slot = StaticData.Slots.Data.Single(r => r.IDText == shipOld.Slots[i]);
			// false selects the old-ship column. A category outside the four handled ones gives a
			// null parent, so SetParent places the slot at the scene root.
			var parent = ParentFromCategory(slot.SlotCategory, false);

			var s = ItemSlot.Create(slot.SlotCategory);
			s.transform.SetParent(parent, false);
		}

		m_healthOld.Prepare(shipOld.ID, PerksAttribute.Attribute.HealthMax);
		m_speedOld.Prepare(shipOld.ID, PerksAttribute.Attribute.Speed);
		m_agilityOld.Prepare(shipOld.ID, PerksAttribute.Attribute.AgilityShip);
		m_agilityTurretOld.Prepare(shipOld.ID, PerksAttribute.Attribute.AgilityTurret);

		// The new column repeats the same steps for the upgrade target's data.
		var shipNew	= ship.ShipData.UpgradeToResolved;
		m_nameNew.TextID = shipNew.Name;

		m_attackNew.DestroyChildren();
		m_controlNew.DestroyChildren();
		m_passiveNew.DestroyChildren();
		m_defenseNew.DestroyChildren();

		for (int i = 0; i < shipNew.Slots.Length; ++i)
		{
			var slot = StaticData.Slots.Data.Single(r => r.IDText == shipNew.Slots[i]);
			var parent = ParentFromCategory(slot.SlotCategory, true);

			var s = ItemSlot.Create(slot.SlotCategory);
			s.transform.SetParent(parent, false);
		}


		m_healthNew.Prepare(shipNew.ID, PerksAttribute.Attribute.HealthMax);
		m_speedNew.Prepare(shipNew.ID, PerksAttribute.Attribute.Speed);
		m_agilityNew.Prepare(shipNew.ID, PerksAttribute.Attribute.AgilityShip);
		m_agilityTurretNew.Prepare(shipNew.ID, PerksAttribute.Attribute.AgilityTurret);

		m_buyPriceLabel.Prepare((int)shipNew.BuyPrice, shipNew.BuyCurrency);

		// Example: with captain level 5 and requirement 6, enough is false. The buy group becomes
		// non-interactable and the requirement text is shown with 6 as its argument.
		bool enough = Captain.Level >= shipNew.CaptainRequirement;
		UIUtils.SetInteractable(m_buyGroup, enough);
		m_captainReq.gameObject.SetActive(!enough);
		m_captainReq.SetArguments(shipNew.CaptainRequirement);

		m_ship		= ship;
	}


	//----------------------------------------------------------------------
	public void Upgrade()
	{
		// The callback goes to OceanResources.Spend with the label's cost. It closes this dialog
		// and then sends the upgrade message for the ship stored by Prepare.
		OceanResources.Spend(() =>
			{
				Pop();
				RealtimeConnection.Send(new Ocean.Proto.UpgradeShip { transient_id = m_ship.TemporaryID });	
			}, null, m_buyPriceLabel.Cost);
	}

	//------------------------------------------------------------------
	Transform ParentFromCategory(ItemSlotCategory.Ctg category, bool newShip)
	{
		// Maps a slot category to the matching container in the old or new column, with null for
		// any other category.
		switch (category)
		{
		case ItemSlotCategory.Ctg.Attack:
			return newShip ? m_attackNew : m_attackOld;
		case ItemSlotCategory.Ctg.ControlSystem:
			return newShip ? m_controlNew : m_controlOld;
		case ItemSlotCategory.Ctg.PassiveModules:
			return newShip ? m_passiveNew : m_passiveOld;
		case ItemSlotCategory.Ctg.DefenceSystem:
			return newShip ? m_defenseNew : m_defenseOld;
		}

		return null;
	}
}
