/*
 * Player name entry. It prefills a guessed name, asks the server whether typed names are
 * available, and submits the chosen name. Changes shorter than the configured minimum show a
 * too-short error at once. Longer ones trigger an availability check one second after the last
 * change. A successful SetNameResult exits the instance; a failed one shows the name as taken.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Ocean.Proto;

public class InputNameDialog : MonoBehaviour
{
	public InputField		m_input;
	public TextLocalizer	m_errorText;
	public CanvasGroup		m_button;
	
	private int m_minLength;
	
	public void Awake()
	{
		m_minLength = StaticData.GetConfigInt("PLAYER_NAME_MINLEN");
		m_input.characterLimit = StaticData.GetConfigInt("PLAYER_NAME_MAXLEN");
		m_input.text = PlayerName.GuessPlayerName();
		
		m_errorText.gameObject.SetActive(false);
	}

	void		OnEnable()
	{
		RealtimeConnection.AddListener<Ocean.Proto.UserNameAvailability>(OnUserNameAvailability);
		RealtimeConnection.AddListener<Ocean.Proto.SetNameResult>(OnSetNameResult);

		// The prefilled name is checked right away, without the delayed wait.
		CheckAvailability();
	}
	
	void		OnDisable()
	{
		RealtimeConnection.RemoveListenersForTarget(this);
	}

	public void OnValueChange(string value)
	{
		// Cancels any pending delayed check, so a burst of typing sends one request one second
		// after the last keystroke.
		StopAllCoroutines();
		
		if (value.Length < m_minLength)
		{
			SetInvalid();
		}
		else
		{
			StartCoroutine(CheckAvailability(1.0f));
		}
	}
	
	IEnumerator CheckAvailability(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		CheckAvailability();
	}
	
	void		CheckAvailability()
	{
		RealtimeConnection.Send(new CheckUserNameAvailability { user_name = m_input.text });
	}

	public void Done()
	{
		RealtimeConnection.Send(new SetName { name = m_input.text });
		
		// Disabled until a reply arrives; SetAvailability re-enables it only for an available
		// name.
		m_button.SetInteractable(false);
	}

	void		OnUserNameAvailability(Ocean.Proto.UserNameAvailability msg)
	{
		SetAvailability(msg.is_available);
	}
	
	void		OnSetNameResult(Ocean.Proto.SetNameResult msg)
	{
		if (msg.success)
		{
			InstanceController.Exit();
		}
		else
		{
			SetAvailability(false);
		}
	}
	
	void		SetAvailability(bool available)
	{
		// Both replies set colour, message and button state together, so the message and the
		// button always agree.
		m_errorText.Text.color = available ? Color.white : Color.red;
		m_errorText.TextID = available ? "MI_SELECT_NAME_OK" : "MI_SELECT_NAME_TAKEN";
		m_errorText.gameObject.SetActive(true);
		
		m_button.SetInteractable(available);
	}

	void		SetInvalid()
	{
		m_errorText.Text.color = Color.red;
		m_errorText.TextID = "MI_SELECT_NAME_TOO_SHORT";
		m_errorText.gameObject.SetActive(true);
		
		m_button.SetInteractable(false);
	}
}
