/*
 * Handles a drop on the shop background: if the dragged icon is one in the shopping cart, it is
 * sent back to its ancestor and removed from the cart. A removal sound plays only when the audio
 * event manager, the audio settings and a non-empty event name all exist.
 */
using Fabric;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopBackgroundArea : MonoBehaviour, IDropHandler {
	public ShoppingCartArea m_shoppingCartArea;

	public void OnDrop(PointerEventData data) {
		ShopItemIcon icon = Draggable.GetDragged<ShopItemIcon>(data);
		if (icon != null && m_shoppingCartArea.IsInShoppingCart(icon.gameObject)) {
			icon.GetComponent<Draggable>().ResumeAncestor();
			m_shoppingCartArea.RemoveItem(icon);

			if (EventManager.Instance != null && SingletonPersistentBehaviour<AudioSettings>.Instance != null && !string.IsNullOrEmpty(SingletonPersistentBehaviour<AudioSettings>.Instance.RemoveItemFromCartEvent)) {
				EventManager.Instance.PostEvent(SingletonPersistentBehaviour<AudioSettings>.Instance.RemoveItemFromCartEvent);
			}
		}
	}
}
