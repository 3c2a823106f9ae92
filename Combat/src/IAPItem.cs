/*
 * Fills one in-app purchase entry from an IAPRow and its Product. Buy then hands the stored
 * product back to the dialog that prepared the entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Rcs.Payment;

public class IAPItem : MonoBehaviour
{
    public Image m_image;
    public PriceLabel m_content;
    public Text m_price;
    public TextLocalizer m_text;
    public TextLocalizer m_ribbon;

	private IAPShopDialog m_dialog;
	private Product m_product;

    public void Prepare(IAPRow row, Product product, IAPShopDialog dialog)
    {
		m_content.Prepare((int)row.Amount, row.Currency, true, true, false, false);
		m_price.text = product.GetPrice();
		m_dialog = dialog;
		m_product = product;

		// The image, text and ribbon are optional; each one is filled only when it is assigned.
		if (m_image != null)
			m_image.sprite = SceneAssets.Get<Sprite>(row.Image);
		if (m_text != null)
			m_text.TextID = row.Text;
		if (m_ribbon != null)
			m_ribbon.TextID = row.Ribbon;
    }

	/// <summary>
	/// Relies on Prepare having run first, because m_dialog and m_product are set only there.
	/// </summary>
	public void Buy()
	{
		m_dialog.Buy(m_product);
	}
}
