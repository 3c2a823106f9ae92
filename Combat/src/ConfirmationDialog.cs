/*
 * Generic confirm dialog with localized text, button text, an optional price and an OK callback.
 * Create clears the handler and hides the price, so each caller starts from the same state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationDialog : Dialog
{
	public TextLocalizer m_text;
	public TextLocalizer m_buttonText;
	public PriceLabel    m_price;

	private OkHandler m_okHandler;

	public delegate void OkHandler();

	public static ConfirmationDialog Create()
	{
		ConfirmationDialog result = Dialog.GetInstance<ConfirmationDialog>(SingletonBehaviour<DialogAssets>.Instance.ConfirmationDialog);
		result.SetOk(null);
		result.ShowPrice(false);
		
		return result;
	}
	
	public void SetText(string text, params object[] list)
	{
		m_text.SetTextAndArguments(text, list);
	}
	
	public void ShowPrice(bool show)
	{
		m_price.gameObject.SetActive(show);
	}
	
	public void SetButtonText(string text)
	{
		m_buttonText.TextID = text;
	}

	public void SetOk(OkHandler handler)
	{
		m_okHandler = handler;
	}

	/// <summary>
	/// Only invokes the handler; nothing here closes the dialog.
	/// </summary>
	public void OkClicked()
	{
		if (m_okHandler != null)
		{
			m_okHandler();
		}
	}
}
