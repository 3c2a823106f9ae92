/*
 * Acts as a drop target where shop item icons are dragged into a cart under m_root. It sums their
 * prices per resource type and sends one purchase message for the whole cart. The last child of
 * m_root is a layout-only placeholder made by AddDummyItem, so Count subtracts one and new items
 * are inserted just before it. Draggable's drag events tint the dashed box while an acceptable
 * item is dragged. OnDrop clones the icon into the cart after an inventory capacity check, and
 * each change to the contents calls UpdatePrice to rebuild the labels and buy button. Buy spends
 * the totals, sends the purchase, then empties the cart and restores the placeholder.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using Ocean;
using Ocean.Data;
using Ocean.Proto;


public class ShoppingCartArea : SingletonBehaviour<ShoppingCartArea>, IDropHandler
{
    public ShopController m_shopController;
    public Transform m_root;
    public ScrollRect m_scrollRect;
    public Transform m_buyButtonPriceRoot;
    public GameObject m_priceLabelPrefab;
    public Image m_dashedBox;
    public CanvasGroup m_buyGroup;
    public GameObject m_emptyCartLabel;

    /// <summary>
    /// Running totals with one entry per resource type, rebuilt by UpdatePrice and handed to
    /// OceanResources.Spend in Buy.
    /// </summary>
    public List<Price> m_prices = new List<Price>();

    /// <summary>
    /// Drags in progress whose item could be dropped here; the dashed box stays yellow while this
    /// list is non-empty.
    /// </summary>
    List<Draggable> m_dragged = new List<Draggable>();


    static ConfirmationDialog.OkHandler ox = null;
    

    void Start()
    {
        // The placeholder must exist before Count is used; with only the placeholder, Count is 0
        // and UpdatePrice shows a single zero OREN price.
        AddDummyItem();
        UpdatePrice();
    }

    void OnEnable()
    {
        // Listeners go on in OnEnable and come off in OnDisable, so a disabled cart never reacts
        // to these static events.
        Draggable.OnDragBegin.AddListener(OnDragBegin);
        Draggable.OnDragEnd.AddListener(OnDragEnd);
    }

    void OnDisable()
    {
        Draggable.OnDragBegin.RemoveListener(OnDragBegin);
        Draggable.OnDragEnd.RemoveListener(OnDragEnd);
    }

    void OnDragBegin(Draggable draggable)
    {
        ShopItemIcon item = draggable.GetComponent<ShopItemIcon>();

        // Null icons (non-shop draggables) and items whose Msg is already in the cart are not
        // tracked, so the box does not light up for them.
        if (CanDropHere(item))
        {
            m_dragged.Add(draggable);
            // Only the first tracked drag changes the colour; later ones leave it as is.
            if (m_dragged.Count == 1)
            {
                m_dashedBox.color = Color.yellow;
            }
        }
    }

    void OnDragEnd(Draggable draggable)
    {
        // Remove returns false for drags that were never tracked, so those cannot reset the
        // colour.
        if (m_dragged.Remove(draggable))
        {
            if (m_dragged.Count == 0)
            {
                m_dashedBox.color = Color.white;
            }
        }
    }

    public void OnDrop(PointerEventData data)
    {
        ShopItemIcon item = Draggable.GetDragged<ShopItemIcon>(data);
        if (CanDropHere(item))
        {
            // Set before the capacity checks; both refusal paths below call RemoveAlpha to undo
            // it.
            item.GetComponent<Draggable>().KeepAlphaAfterDrag = true;

            // The cart holds at most 24 items, not counting the placeholder.
            if (Count() < 24)
            {
                // Asks for room for the cart contents plus the item being added.
                SingletonBehaviour<InventoryController>.Instance.OutOfInventoryCheck(Count() + 1,() =>
                {   
                    ShopItemIcon newitem = item.Clone();
                    // Links the clone back to the shop icon it was copied from.
                    newitem.GetComponent<Draggable>().Ancestor = item.gameObject;
                    Destroy(newitem.GetComponent<CanvasGroup>());
                    newitem.transform.SetParent(m_root, false);
                    // After SetParent the clone is the last child and already counted, so
                    // Count()-1 puts it just before the placeholder; with 2 items, childCount
                    // becomes 4, Count 3, and the clone moves to index 2 while the placeholder
                    // moves to 3.
                    newitem.transform.SetSiblingIndex(Count() - 1);
                    UpdatePrice();
                }, () =>
                {
                    // When any option but ok is pressed, remove the alpha.
                    item.GetComponent<Draggable>().RemoveAlpha();
                });
                          
                // Play add-to-cart sound
                if (Fabric.EventManager.Instance != null 
                    && SingletonPersistentBehaviour<AudioSettings>.Instance != null) 
                {
                    if (!string.IsNullOrEmpty(SingletonPersistentBehaviour<AudioSettings>.Instance.AddItemToCartEvent)){
                        Fabric.EventManager.Instance.PostEvent(
                                    SingletonPersistentBehaviour<AudioSettings>.Instance.AddItemToCartEvent);
                    }
                }

                
            }
            else
            {
                // Cart is full: show a message and undo the kept alpha on the source icon.
                ConfirmationDialog dialog = ConfirmationDialog.Create();
                dialog.SetText("MI_SHOPPING_CART_FULL");
                dialog.SetButtonText("MB_OK");

                dialog.SetOk(() =>
                {
                    dialog.Pop();
                });
                dialog.Show();
                item.GetComponent<Draggable>().RemoveAlpha();
            }
            
        }
    }

    public void RemoveItem(ShopItemIcon item)
    {
        // DestroyImmediate takes the child out of m_root at once, so the Count inside UpdatePrice
        // no longer includes it; a deferred Destroy would still be counted this frame.
        DestroyImmediate(item.gameObject);
        UpdatePrice();
    }

    public bool CanDropHere(ShopItemIcon item)
    {
        if (item == null)
        {
            return false;
        }

        // Looping to Count skips the last child, the placeholder, which has no ShopItemIcon.
        for (int i = 0; i < Count(); ++i)
        {
            if (m_root.GetChild(i).GetComponent<ShopItemIcon>().Msg == item.Msg)
            {
                return false;
            }
        }
        return true;
    }


    public bool IsInShoppingCart(GameObject item)
    {
        return item.transform.parent == m_root;
    }

    public void UpdatePrice()
    {
        m_prices.Clear();
        m_buyButtonPriceRoot.DestroyImmediateChildren();
        for (int i = 0; i < Count(); ++i)
        {
            AddCost(m_root.GetChild(i).GetComponent<ShopItemIcon>().Price);
        }

        // An empty cart still shows one label, a zero OREN price.
        if (m_prices.Count == 0)
        {
            m_prices.Add(new Price(ResourceType.Type.OREN, 0));
        }

        for (int i = 0; i < m_prices.Count; ++i)
        {
            GameObject price = Instantiate<GameObject>(m_priceLabelPrefab);
            price.GetComponent<PriceLabel>().Prepare(m_prices[i]);
            price.transform.SetParent(m_buyButtonPriceRoot, false);
        }

        // The buy button is usable only when there are items; otherwise the empty-cart label is
        // shown.
        bool hascount = Count() > 0;
        UIUtils.SetInteractable(m_buyGroup, hascount);
        m_emptyCartLabel.SetActive(!hascount);

        StartCoroutine(CoScrollToEnd());
    }

    /// <summary>
    /// Merges a price into the entry of the same type; for example OREN 100 then OREN 50 gives one
    /// entry of OREN 150. A new type gets an entry only when its value is positive, so zero prices
    /// of unseen types add no label. A new Price is stored instead of the item's own, because later
    /// additions change the entry in place.
    /// </summary>
    void AddCost(Price price)
    {
        for(int i = 0; i < m_prices.Count; ++i)
        {
            if (m_prices[i].Type == price.Type)
            {
                m_prices[i].Value += price.Value;
                return;
            }
        }
        if (price.Value > 0)
        {
            m_prices.Add(new Price(price.Type, price.Value));
        }
    }

    public void Buy()
    {
        // No +1 here: the items are already in the cart.
        SingletonBehaviour<InventoryController>.Instance.OutOfInventoryCheck(Count(),() =>
        {
            // During the hub tutorial, only a cart holding exactly the tutorial item may be
            // bought; otherwise a dialog is shown and nothing is spent.
            if(HubTutorialFlow.CurrentState != HubTutorialFlow.State.None)
            {
                if(Count() != 1 || m_root.GetChild(0).GetComponent<ShopItemIcon>().m_itemIcon.TypeID != HubTutorialFlow.TUTORIAL_ITEM)
                {
                    ConfirmationDialog confirmation = ConfirmationDialog.Create();
                    confirmation.SetText("TUTORIAL_HUB_SAVE_MONEY");
                    confirmation.SetButtonText("MB_OK");

                    confirmation.SetOk(() =>
                    {
                        SingletonBehaviour<DialogManager>.Instance.CloseCurrent();
                    });
                    confirmation.Show();
                    return;
                }
            }
            
            OceanResources.Spend(() =>
            {
                //Finally purchase the items
                BuyItem proto = new BuyItem();
                // The cart must be read here, before the children are destroyed below.
                for (int i = 0; i < Count(); ++i)
                {
                    ShopItemIcon item = m_root.GetChild(i).GetComponent<ShopItemIcon>();

                    BuyItem.Purchase p = new BuyItem.Purchase();
                    p.shop_index = item.ShopIndex;
                    p.item_index = item.ItemIndex;
                    proto.items.Add(p);
                }    

                // This also destroys the placeholder, so it is added back before UpdatePrice
                // counts children.
                m_root.DestroyImmediateChildren();
                AddDummyItem();
                UpdatePrice();

                RealtimeConnection.Send(proto, Ocean.Proto.Channel.Semantic.Critical);
            }, null, m_prices.ToArray());

            
        }, null);

       
    }

    IEnumerator CoScrollToEnd()
    {
        // Waits one frame so the layout reflects the new children before scrolling to the right
        // end.
        yield return null;
        m_scrollRect.horizontalNormalizedPosition = 1.0f;
    }

    int Count()
    {
        // Assumes the placeholder is present as the last child.
        return m_root.childCount - 1;
    }

    void AddDummyItem()
    {
        GameObject dummy = new GameObject();
        dummy.AddComponent<LayoutElement>().minWidth = 256;
        // Does not block raycasts, so it never takes pointer events from items or drops.
        dummy.AddComponent<CanvasGroup>().blocksRaycasts = false;
        dummy.transform.SetParent(m_root, false);
    }
}
