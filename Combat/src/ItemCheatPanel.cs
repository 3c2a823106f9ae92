/*
 * Builds a debug request from the panel's toggles and sends it over the realtime connection to
 * grant items, perks or boxes, or sends a request to clear the inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Ocean;
using Ocean.Data;
using Ocean.Proto;

public class ItemCheatPanel : MonoBehaviour {

	public Toggle items;
	public Toggle perks;
	public Toggle boxes;
	public List<Toggle> rarities;
	public List<Toggle> evos;

	public void OnGiveClicked() {
		var msg = new DebugCheatItems();
		msg.items = items.isOn;
		msg.perks = perks.isOn;
		msg.boxes = boxes.isOn;
		// Rarity toggles map by position to the values 1 to 5, so the list needs at least five
		// entries; for example, only the third toggle on sends rarity 3.
		for (uint i = 0; i < 5; i++) {
			if (rarities[(int)i].isOn) {
				msg.rarity.Add(i + 1);
			}
		}
		// Evolution toggles map the same way to 1 to 3 and need at least three entries.
		for (uint i = 0; i < 3; i++) {
			if (evos[(int)i].isOn) {
				msg.evo.Add(i + 1);
			}
		}
		RealtimeConnection.Send(msg);
	}

	public void OnClearClicked() {
		RealtimeConnection.Send<DebugClearInventory>(null);
	}
	
}
