/*
 * Lists the resources a purchase lacks and offers to cover them with pearls. Prepare rebuilds one
 * large price label per missing price and sums the pearl equivalents into m_neededHC. OkClicked
 * runs the handler and pops the dialog when the player has enough pearls; otherwise it opens the
 * out-of-pearls dialog.
 */
using UnityEngine;
using UnityEngine.UI;

using Ocean.Data;

public class BuyMissingResourcesDialog : Dialog
{
	Dialog.EventHandler m_okHandler;
	
	public Transform		m_priceGroup;
	public GameObject		m_priceLabelPrefab;
	public PriceLabel		m_cost;
	
	int	m_neededHC;

	public static BuyMissingResourcesDialog Create(Dialog.EventHandler okHandler, params Price[] missing)
	{
		BuyMissingResourcesDialog instance = GetInstance<BuyMissingResourcesDialog>(SingletonBehaviour<DialogAssets>.Instance.BuyMissingResourcesDialog);
		instance.Prepare(okHandler, missing);
		
		return instance;
	}
	
	void	Prepare(Dialog.EventHandler okhandler, Price[] missing)
	{
		// The sum restarts at zero because the same instance can be prepared again.
		m_priceGroup.DestroyChildren();
		m_neededHC = 0;
		
		m_okHandler = okhandler;

		for (int i = 0; i < missing.Length; i++)
		{
			GameObject go = GameObject.Instantiate(m_priceLabelPrefab);
			go.GetComponent<PriceLabel>().Prepare(missing[i].Value, missing[i].Type, overrideColor: true, largeIcon: true);
			go.GetComponent<PriceLabel>().FontSize = 77;
			go.transform.SetParent(m_priceGroup, false);

			// For example, if the two missing prices convert to 30 and 20, m_neededHC becomes 50.
			// The pearl cost label then shows 50, and OkClicked succeeds only with at least 50
			// pearls.
			m_neededHC += OceanResources.ConvertToHC(missing[i]);
		}
		
		m_cost.Prepare(m_neededHC, ResourceType.Type.PEARLS, false, overrideColor: true);
	}
	
	public void OkClicked()
	{
		if (m_neededHC <= OceanResources.Get(ResourceType.Type.PEARLS))
		{
			if (m_okHandler != null)
			{
				// The handler runs before Pop, while this dialog is still on the stack.
				m_okHandler();
			}
			Pop();
		}
		else
		{
			OutOfPearlsDialog.Create().Show();
		}
	}
}
