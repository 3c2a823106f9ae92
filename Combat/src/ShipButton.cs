/*
 * A button for one ship. The Create overloads load the ShipButton prefab and call Prepare with a
 * ship row, an optional owned ship and an optional ShipsArea. Prepare sets the name, image and
 * colours, and chooses an upgrade, locked or no state icon. The button re-prepares on inventory
 * updates for its item and on captain level changes. A click selects an owned ship or opens the
 * buy dialog; with no area, a click sends a debug cheat request instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipButton : BaseItemIcon
{
	public ShipRow ShipData
	{
		get;
		protected set;
	}

	public Image m_background;

	public GameObject m_selected;

	public TextLocalizer m_name;

	public Image m_stateIcon;

	public Image m_image;

	public Sprite m_spriteLocked;

	public Sprite m_spriteUpgrade;

	private ShipsArea m_area;

	public static ShipButton Create(InventoryShip ship, ShipsArea area = null)
	{
		return Create(ship.ShipData, ship, area);
	}

	public static ShipButton Create(uint id)
	{
		return Create(BaseItemRow.GetRow<ShipRow>(id));
	}

	public static ShipButton Create(ShipRow data, InventoryShip item = null, ShipsArea area = null)
	{
		GameObject original = Resources.Load<GameObject>("prefabs/ShipButton");
		GameObject buttonObject = Object.Instantiate(original);
		ShipButton shipButton = buttonObject.GetComponent<ShipButton>();
		shipButton.Prepare(data, item, area);
		return shipButton;
	}

	private void Awake()
	{
		// Subscribing in Awake and unsubscribing in OnDestroy means updates reach the button even
		// while it is inactive.
		SingletonBehaviour<InventoryController>.Instance.OnItemUpdate += OnItemUpdate;
		CrewController.OnCaptainLevelChanged += OnCaptainLevelChanged;
	}

	private void OnDestroy()
	{
		if (SingletonBehaviour<InventoryController>.Instance != null)
		{
			SingletonBehaviour<InventoryController>.Instance.OnItemUpdate -= OnItemUpdate;
		}
		CrewController.OnCaptainLevelChanged -= OnCaptainLevelChanged;
	}

	private void OnItemUpdate(InventoryItemBase item)
	{
		// Updates are matched by Index and Context, not by object reference.
		if (Item != null && Item.Index == item.Index && Item.Context == item.Context)
		{
			Prepare(item.BaseData as ShipRow, item as InventoryShip, m_area);
			// If the updated ship is the active one, it is selected again with force so the area
			// shows the new data.
			if (SingletonBehaviour<InventoryController>.Instance.ActiveShip == item.Context)
			{
				m_area.SelectShip(item.Context, force: true);
			}
		}
	}

	private void OnCaptainLevelChanged()
	{
		Prepare(ShipData, Item as InventoryShip, m_area);
	}

	private void Prepare(ShipRow data, InventoryShip item, ShipsArea area)
	{
		ShipData = data;
		Item = item;
		m_area = area;
		m_name.TextID = data.Name;
		m_image.sprite = SceneAssets.Get<Sprite>("ship-icons-large/" + data.IDText);
		TypeID = data.ID;
		m_background.color = data.Color;
		// An owned ship is checked against its upgrade target, and an unowned ship against itself.
		// An owned ship with no upgrade gives null here, so it gets no state icon.
		ShipRow shipRow = ((Item != null) ? data.UpgradeToResolved : data);
		// Unowned ships are drawn as black silhouettes.
		m_image.color = ((Item != null) ? Color.white : Color.black);
		if (shipRow != null && Captain.Level >= shipRow.CaptainRequirement)
		{
			m_stateIcon.gameObject.SetActive(value: true);
			m_stateIcon.sprite = m_spriteUpgrade;
			// The upgrade icon is tinted red when the player holds less of the buy currency than
			// the price.
			if (OceanResources.Get(shipRow.BuyCurrency) < shipRow.BuyPrice)
			{
				m_stateIcon.color = Color.red;
			}
		}
		else if (Item == null)
		{
			m_stateIcon.gameObject.SetActive(value: true);
			m_stateIcon.sprite = m_spriteLocked;
		}
		else
		{
			m_stateIcon.gameObject.SetActive(value: false);
		}
	}

	public void OnClicked()
	{
		// During the shipyard tutorial states, clicks on unowned ships are ignored.
		if ((HubTutorialFlow.CurrentState == HubTutorialFlow.State.Shipyard || HubTutorialFlow.CurrentState == HubTutorialFlow.State.ShipyardDone) && Item == null)
		{
			return;
		}
		if (m_area != null)
		{
			if (Item != null)
			{
				m_area.SelectShip(Item.Context);
			}
			else
			{
				BuyShipDialog.Create(ShipData).Show();
			}
		}
		else
		{
			// With no area, a cheat grant for this ship type is sent and the button is then made
			// non-interactable.
			RealtimeConnection.Send(new Ocean.Proto.DebugCheatShip
			{
				item_id = TypeID
			});
			GetComponent<Button>().interactable = false;
		}
	}

	public void SetSelected(bool selected)
	{
		m_selected.SetActive(selected);
	}
}
