using System.Linq;
using UnityEngine;
using Rcs.Payment;

/// <summary>
/// The pearl shop: one IAPItem per row of the iaps table in placement order, with the store's product
/// for its IAPID. Buying goes through IAPController; the dialog shows m_processing while a purchase
/// runs and closes once the server has credited it. The list stays empty until the store is ready.
/// </summary>
public class IAPShopDialog : Dialog
{
    public Transform m_items;
    public GameObject m_itemPrefab;
    public GameObject m_processing;

    bool m_buying;

    public static IAPShopDialog Create()
    {
        IAPShopDialog dialog = GetInstance<IAPShopDialog>(SingletonBehaviour<DialogAssets>.Instance.IAPShopDialog);
        dialog.Prepare();
        return dialog;
    }

    void Prepare()
    {
        m_items.DestroyChildren();
        m_buying = false;
        if (IAPController.State != IAPController.Status.READY)
            return;

        CatalogProducts catalog = IAPController.GetCatalog();
        foreach (IAPRow row in StaticData.IAPs.Data.OrderBy(r => r.Placement ?? int.MaxValue))
        {
            GameObject go = Instantiate(m_itemPrefab);
            go.transform.SetParent(m_items, false);
            go.SetActive(true);
            go.GetComponent<IAPItem>().Prepare(row, catalog.GetProduct(row.IAPID), this);
        }
    }

    public void Buy(Product product)
    {
        m_buying = true;
        IAPController.Buy(product);
    }

    void Update()
    {
        IAPController.PurchaseStatus state = IAPController.PurchaseState;
        m_processing.SetActive(state == IAPController.PurchaseStatus.PROCESSING || state == IAPController.PurchaseStatus.WAITING
            || state == IAPController.PurchaseStatus.PENDING || state == IAPController.PurchaseStatus.RT_PROCESSING);

        if (m_buying && state == IAPController.PurchaseStatus.RT_COMPLETE)
        {
            m_buying = false;
            Pop();
        }
    }
}
