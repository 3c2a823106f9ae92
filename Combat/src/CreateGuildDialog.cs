/*
 * Guild founding form with name, tag and description fields and a join-type choice. All length
 * limits, the founding fee and the tag character pattern come from static config. The create
 * button is interactable only while all three fields are in range. An error tooltip for a field
 * appears only once that field has been valid, or has been left with invalid non-empty text.
 * CreateGuild pays the fee, sends GuildCreate, then waits on the persistent GroupController until
 * the new guild's info arrives and opens it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Rcs;
using System;

using Ocean;
using Ocean.Data;

public class CreateGuildDialog : Dialog
{
	public InputField	m_name;
	public ToolTip		m_nameError;
	/// <summary>
	/// Sticky flags: once set, a field's error tooltip shows whenever its text is out of range, so
	/// a user is not warned while still typing a first valid value.
	/// </summary>
	bool				m_nameHasBeenValid = false;

	public InputField	m_tag;
	public ToolTip		m_tagError;
	bool				m_tagHasBeenValid = false;
	System.Text.RegularExpressions.Regex m_tagValidator;
	
	public InputField	m_description;
	public ToolTip		m_descriptionError;
	bool				m_descriptionHasBeenValid = false;

	public CanvasGroup	m_create;
	public PriceLabel	m_createPrice;

	Group.GroupFlags	m_type;

	void		OnEnable()
	{
		// Disabled first, then recomputed by SetCreateAllowed once the limits are set.
		m_create.SetInteractable(false);
		
		m_tagValidator = new System.Text.RegularExpressions.Regex(StaticData.GetConfigString("GUILD_TAG_VALIDATOR"));
		
		m_createPrice.Prepare(StaticData.GetConfigInt("GUILD_FOUNDING_FEE"), ResourceType.Type.COINS, false, overrideColor: true);
		
		m_name.characterLimit = StaticData.GetConfigInt("GUILD_NAME_MAXLEN");
		m_name.onValidateInput = null;
		
		m_tag.characterLimit = StaticData.GetConfigInt("GUILD_TAG_MAXLEN");
		// Only the tag filters typed characters; name and description clear any earlier filter.
		m_tag.onValidateInput = ValidateTag;
		
		m_description.characterLimit = StaticData.GetConfigInt("GUILD_DESC_MAXLEN");
		m_description.onValidateInput = null;
		
		SetCreateAllowed();
		
		m_nameError.SetArguments(StaticData.GetConfigInt("GUILD_NAME_MINLEN"), StaticData.GetConfigInt("GUILD_NAME_MAXLEN"));
		m_tagError.SetArguments(StaticData.GetConfigInt("GUILD_TAG_MINLEN"), StaticData.GetConfigInt("GUILD_TAG_MAXLEN"));
		m_descriptionError.SetArguments(StaticData.GetConfigInt("GUILD_DESC_MAXLEN"));
	}
	
	/// <summary>
	/// Uppercases each typed character and keeps it only if the configured pattern matches it
	/// alone; returning '\0' makes the InputField drop the character. For example, typing 'a'
	/// inserts 'A' if the pattern matches "A".
	/// </summary>
	public char		ValidateTag(string input, int charIndex, char addedChar)
	{
		addedChar = char.ToUpperInvariant(addedChar);
		return m_tagValidator.IsMatch(addedChar.ToString()) ? addedChar : '\0';
	}

	public void		ValidateName()
	{
		bool valid = IsNameValid();
		m_nameHasBeenValid |= valid;
		m_nameError.gameObject.SetActive(m_nameHasBeenValid && !valid);
		
		SetCreateAllowed();
	}

	public void		ValidateTag()
	{
		bool valid = IsTagValid();
		m_tagHasBeenValid |= valid;
		m_tagError.gameObject.SetActive(m_tagHasBeenValid && !valid);
		
		SetCreateAllowed();
	}

	public void		ValidateDescription()
	{
		bool valid = IsDescriptionValid();
		m_descriptionHasBeenValid |= valid;
		m_descriptionError.gameObject.SetActive(m_descriptionHasBeenValid && !valid);
		
		SetCreateAllowed();
	}
	
	public void		EndName()
	{
		// An empty field is left alone. Text that is non-empty but out of range forces the sticky
		// flag, so the error shows at once. For example, leaving a name shorter than the
		// configured minimum shows its tooltip.
		if (m_name.text.Length > 0 && !IsNameValid())
		{
			m_nameHasBeenValid = true;
			ValidateName();
		}
	}
	
	public void		EndTag()
	{
		if (m_tag.text.Length > 0 && !IsTagValid())
		{
			m_tagHasBeenValid = true;
			ValidateTag();
		}
	}
	
	public void		EndDescription()
	{
		if (m_description.text.Length > 0 && !IsDescriptionValid())
		{
			m_descriptionHasBeenValid = true;
			ValidateDescription();
		}
	}

	public bool		IsNameValid()
	{
		// The range is inclusive: a length equal to the minimum or the maximum is valid.
		return !(m_name.text.Length < StaticData.GetConfigInt("GUILD_NAME_MINLEN")
			|| m_name.text.Length > StaticData.GetConfigInt("GUILD_NAME_MAXLEN"));
	}

	public bool		IsTagValid()
	{
		return !(m_tag.text.Length < StaticData.GetConfigInt("GUILD_TAG_MINLEN")
			|| m_tag.text.Length > StaticData.GetConfigInt("GUILD_TAG_MAXLEN"));
	}

	public bool		IsDescriptionValid()
	{
		return !(m_description.text.Length < StaticData.GetConfigInt("GUILD_DESC_MINLEN")
			|| m_description.text.Length > StaticData.GetConfigInt("GUILD_DESC_MAXLEN"));
	}
	
	void		SetCreateAllowed()
	{
		m_create.SetInteractable(IsNameValid() && IsTagValid() && IsDescriptionValid());
	}
	
	public void	CreateGuild()
	{
		OceanResources.Spend(() => {
			Ocean.Proto.GuildCreate msg = new Ocean.Proto.GuildCreate
			{
				properties = new Group.Properties
				{
					name = m_name.text,
					tag = m_tag.text,
					description = m_description.text,
					flags = m_type,
				}
			};
			RealtimeConnection.Send(msg);
			// Disabled after sending, so a second click cannot send another create request.
			m_create.SetInteractable(false);
			// Runs on the persistent GroupController rather than this dialog, because a coroutine
			// stops when its own GameObject is deactivated, as happens when the dialog closes.
			SingletonPersistentBehaviour<GroupController>.Instance.StartCoroutine(GoToGuildDialog());
		},
		null,
		m_createPrice.Cost);
	}
	
	IEnumerator GoToGuildDialog()
	{
		// Polls once per frame with no timeout until both Guild and GuildInfo are set.
		while (SingletonPersistentBehaviour<GroupController>.Instance.Guild == null || 
			SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo == null)
		{
			yield return null;
		}
		
		ViewGuildDialog.Create(SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo, false)
    		.ShowAlone();
	}

	public void		SetOpen()
	{
		m_type = Group.GroupFlags.NONE;
	}
	
	public void		SetRequest()
	{
		m_type = Group.GroupFlags.GROUP_JOIN_BY_REQUEST;
	}
	
	public void		SetInvite()
	{
		m_type = Group.GroupFlags.GROUP_JOIN_BY_INVITE;
	}
}
