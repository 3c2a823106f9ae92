/*
 * Builds one button per shipyard upgrade line under m_root and keeps the highlighted button in
 * step with the inventory's active ship. A line shows the owned lobby ship on it if there is one,
 * otherwise the line's base ship. Start subscribes to inventory additions and removals and builds
 * the list, and any ship added or removed rebuilds it from scratch. SelectShip moves the
 * highlight, loads the chosen ship into m_currentShip and reports a changed active ship to the
 * server.
 */
using Ocean.Proto;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShipsArea : MonoBehaviour {
	public Transform m_root;
	public FittingShip m_currentShip;
	public GameObject m_shipSelector;
	/// <summary>
	/// Keyed by the owned item's Context; unowned base ships get buttons but no entry, so
	/// SelectShip must only be given a context that has one, or the indexer throws.
	/// </summary>
	Dictionary<int, ShipButton> m_icons;

	void Start() {
		SingletonBehaviour<InventoryController>.Instance.OnAdd.AddListener(OnAdd);
		SingletonBehaviour<InventoryController>.Instance.OnRemove.AddListener(OnRemove);

		Prepare();
	}

	void OnDestroy() {
		if (SingletonBehaviour<InventoryController>.Instance != null) {
			SingletonBehaviour<InventoryController>.Instance.OnAdd.RemoveListener(OnAdd);
			SingletonBehaviour<InventoryController>.Instance.OnRemove.RemoveListener(OnRemove);
		}
	}

	void OnEnable() {
		DebugMenu.AddAction(this, "Ship selector", () => {
			m_shipSelector.SetActive(true);
		});
	}

	void OnDisable() {
		DebugMenu.Remove(this);
	}

	void OnAdd(InventoryItemBase item) {
		if (BaseItemRow.GetType(item.TypeID) == BaseItemRow.ItemCategory.Ship) {
			Prepare();
		}
	}

	void OnRemove(InventoryItemBase item) {
		if (BaseItemRow.GetType(item.TypeID) == BaseItemRow.ItemCategory.Ship) {
			Prepare();
		}
	}

	/// <summary>
	/// Walks the chain from root through UpgradeToResolved and returns the owned ship matching the
	/// earliest tier on it, or null; with chain A→B→C and B and C owned, B is returned.
	/// </summary>
	static public InventoryItemBase GetOwnedOnThisPath(ShipRow root, IEnumerable<InventoryItemBase> ownedShips) {
		for (ShipRow row = root; row != null; row = row.UpgradeToResolved) {
			foreach (InventoryItemBase owned in ownedShips) {
				if (owned.TypeID == row.ID) {
					return owned;
				}
			}
		}
		return null;
	}

	void Prepare() {
		// A new dictionary drops the entries for buttons that are destroyed on the next line.
		m_icons = new Dictionary<int, ShipButton>();

		m_root.DestroyChildren();
		// Only lobby items count, ordered by Context, so when two owned ships match one row the
		// lower context wins; the query is lazy and is re-run on every enumeration.
		IEnumerable<InventoryItemBase> ownedShips =
		    from i in SingletonBehaviour<InventoryController>.Instance.Items
		    where i.Value.Index == (int)InventoryController.Index.LOBBY
		    orderby i.Value.Context
		    select i.Value;
		
		// Only chain roots that are in the shipyard start a line, and lines are ordered by captain
		// requirement.
		foreach (ShipRow ship in from s in StaticData.Ships.Data where s.UpgradeFromResolved == null && s.InShipyard orderby s.CaptainRequirement select s) {
			InventoryItemBase owned = GetOwnedOnThisPath(ship, ownedShips);
			if (owned != null) {
				ShipButton shipBtn = ShipButton.Create((owned as InventoryShip), this);
				m_icons[owned.Context] = shipBtn;
				shipBtn.transform.SetParent(m_root.transform, false);
			} else {
				ShipButton shipBtn = ShipButton.Create(ship, null, this);
				shipBtn.transform.SetParent(m_root.transform, false);
			}
		}

		// Selection is skipped when nothing is owned; force makes the new buttons highlight even
		// though ActiveShip already holds the index.
		if (m_icons.Count != 0) {
			SelectShip(SingletonBehaviour<InventoryController>.Instance.ActiveShip, true);
		}
	}

	/// <summary>
	/// A negative ActiveShip means no previous highlight to clear; Single throws unless exactly one
	/// lobby item has this context.
	/// </summary>
	public void SelectShip(int index, bool force = false) {
		if (SingletonBehaviour<InventoryController>.Instance.ActiveShip == index && !force) {
			return;
		}
		
		if (SingletonBehaviour<InventoryController>.Instance.ActiveShip >= 0) {
			m_icons[SingletonBehaviour<InventoryController>.Instance.ActiveShip].SetSelected(false);
		}
		m_icons[index].SetSelected(true);

		InventoryShip ship = SingletonBehaviour<InventoryController>.Instance.Items.Single(r => r.Value.Context == index && r.Value.Index == (int) InventoryController.Index.LOBBY).Value as InventoryShip;
		m_currentShip.Prepare(ship);

		// This guard keeps a forced reselect of the current ship from sending another ActiveShip
		// message.
		if (SingletonBehaviour<InventoryController>.Instance.ActiveShip != index) {
			SingletonBehaviour<InventoryController>.Instance.ActiveShip = index;
			RealtimeConnection.Send(new ActiveShip { index = index });
		}
	}
}
