/*
 * Fills a grid with a button for every shipyard ship while enabled, and makes the buttons of ships
 * already in the inventory non-interactable. ShiptreeUIOpen is a static flag that is true between
 * OnEnable and OnDisable. Only additions are listened to: adding a ship rebuilds the whole grid,
 * while a removal leaves it unchanged until the next enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShiptreeUI : MonoBehaviour {
	public GridLayoutGroup m_root;

	static public bool ShiptreeUIOpen {
		get;
		private set;
	}
    
	void OnEnable() {
		ShiptreeUIOpen = true;

		SingletonBehaviour<InventoryController>.Instance.OnAdd.AddListener(OnAdd);

		Prepare();
	}

	void OnDisable() {
		ShiptreeUIOpen = false;

		if (SingletonBehaviour<InventoryController>.Instance != null) {
			SingletonBehaviour<InventoryController>.Instance.OnAdd.RemoveListener(OnAdd);
		}
	}

	void OnAdd(InventoryItemBase item) {
		if (BaseItemRow.GetType(item.TypeID) == BaseItemRow.ItemCategory.Ship) {
			Prepare();
		}
	}

	void Prepare() {
		m_root.transform.DestroyChildren();

		for (int i = 0; i < StaticData.Ships.Data.Count; i++) {
			if (StaticData.Ships.Data[i].InShipyard) {
				ShipButton shipBtn = ShipButton.Create(StaticData.Ships.Data[i].ID);
				shipBtn.transform.SetParent(m_root.transform, false);
				
				UIUtils.SetInteractable(shipBtn.gameObject.GetOrAddComponent<CanvasGroup>(), !SingletonBehaviour<InventoryController>.Instance.ContainsItem(StaticData.Ships.Data[i].ID));
			}
		}
	}
}
