/*
 * Previews a ship for purchase and sends the buy request. Prepare clears the four slot containers
 * and adds one ItemSlot per slot of the ship under the container for its category. It fills four
 * stat bars, the price and the captain-level gate. Buy either spends the price and sends BuyShip,
 * or, while the ship tree UI is open, sends a debug cheat message without spending.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean;
using Ocean.Data;
using System.Linq;

public class BuyShipDialog : Dialog
{
	public CanvasGroup m_buyGroup;
	public PriceLabel m_buyPriceLabel;

	public TextLocalizer	m_nameNew;
	public Transform		m_attackNew;
	public Transform		m_controlNew;
	public Transform		m_passiveNew;
	public Transform		m_defenseNew;
	
	public Stat m_healthNew;
	public Stat m_speedNew;
	public Stat m_agilityNew;
	public Stat m_agilityTurretNew;
	
	public TextLocalizer m_captainReq;

	ShipRow m_ship;

	public static BuyShipDialog Create(ShipRow ship, FittingShip fitting = null)
	{
		BuyShipDialog instance = Dialog.GetInstance<BuyShipDialog>(SingletonBehaviour<DialogAssets>.Instance.BuyShipDialog);
		instance.Prepare(ship, fitting);
		
		return instance;
	}
	
	void Prepare(ShipRow ship, FittingShip fitting)
	{
		// new ship
		ShipRow dataNew = ship;
		m_nameNew.TextID = dataNew.Name;

		m_attackNew.DestroyChildren();
		m_controlNew.DestroyChildren();
		m_passiveNew.DestroyChildren();
		m_defenseNew.DestroyChildren();
		
		for (int i = 0; i < dataNew.Slots.Length; i++)
		{
			// Each slot ID in the ship row is expected to match exactly one slot row by IDText.
			SlotRow slot = StaticData.Slots.Data.Single(r => r.IDText == dataNew.Slots[i]);
			// Categories outside the four handled cases give null, and SetParent(null) below
			// leaves the slot at the scene root.
			Transform parent = ParentFromCategory(slot.SlotCategory, true);
			ItemSlot comp = ItemSlot.Create(slot.SlotCategory);
			comp.transform.SetParent(parent, false);
		}

		m_healthNew.Prepare(dataNew.ID, PerksAttribute.Attribute.HEALTH);
		m_speedNew.Prepare(dataNew.ID, PerksAttribute.Attribute.SPEED);
		m_agilityNew.Prepare(dataNew.ID, PerksAttribute.Attribute.RUDDER);
		m_agilityTurretNew.Prepare(dataNew.ID, PerksAttribute.Attribute.TURRET_FIRING_ARC);
		
		m_buyPriceLabel.Prepare((int)dataNew.BuyPrice, dataNew.BuyCurrency);
		
		// The ship tree UI bypasses the captain level requirement, matching the cheat path in Buy.
		bool meetsCaptainRequirement = Captain.Level >= dataNew.CaptainRequirement || ShiptreeUI.ShiptreeUIOpen;
		
		m_buyGroup.SetInteractable(meetsCaptainRequirement);
		m_captainReq.gameObject.SetActive(!meetsCaptainRequirement);
		// The requirement text is filled even when hidden, so it is ready whenever the gate
		// applies.
		m_captainReq.SetArguments(dataNew.CaptainRequirement);

		m_ship = ship;
	}
	
	public void Buy()
	{
		if(ShiptreeUI.ShiptreeUIOpen)
		{
			Pop();
			RealtimeConnection.Send(new Ocean.Proto.DebugCheatShip()
			{
				item_id = m_ship.ID
			});			
		}
		else
		{
			// Spend runs the callback only on success, so the dialog pops and BuyShip is sent only
			// after the price in m_buyPriceLabel.Cost has been paid.
			OceanResources.Spend(() => 
			{
				Pop();
				RealtimeConnection.Send(new Ocean.Proto.BuyShip()
			    {
				    item_id = m_ship.ID
			    });
			}, null, m_buyPriceLabel.Cost);
		}
	}

	Transform ParentFromCategory(ItemSlotCategory.Ctg category, bool newShip)
	{
		switch(category)
		{
		case ItemSlotCategory.Ctg.ATTACK:
			return m_attackNew;
			
		case ItemSlotCategory.Ctg.CONTROL:
			return m_controlNew;
			
		case ItemSlotCategory.Ctg.PASSIVE:
			return m_passiveNew;
			
		case ItemSlotCategory.Ctg.DEFENSE:
			return m_defenseNew;
			
		default:
			return null;
			
		}
	}
}
