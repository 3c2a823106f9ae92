/*
 * Lets the player edit the current guild's name, tag, description and join policy. OnEnable fills
 * the fields from GroupController's guild info and reads the length limits and tag pattern from
 * static config. Each Validate method updates its field's error tooltip and recomputes whether the
 * edit group is interactable, and the End methods force the error on when the player leaves an
 * invalid field. Submit sends a SetGuildProperties message over the realtime connection and pops
 * the dialog; the three toggles only record the chosen flag in m_type.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean.Proto;
using Ocean.Data;
using System.Text.RegularExpressions;
using System;
using Group = Ocean.Data.Group;

public class GuildOptionsDialog : Dialog
{
    public InputField m_name;
    public ToolTip m_nameError;
    /// <summary>
    /// Once true, this flag stays true; nothing in this class clears it, including OnEnable.
    /// </summary>
    bool m_nameHasBeenValid;

    public InputField m_tag;
    public ToolTip m_tagError;
    bool m_tagHasBeenValid;
    /// <summary>
    /// Built in OnEnable and used by the per-character ValidateTag, so that filter relies on
    /// OnEnable having run first.
    /// </summary>
    Regex m_tagValidator;

    public InputField m_description;
    public ToolTip m_descriptionError;
    bool m_descriptionHasBeenValid;

    public CanvasGroup m_edit;

    public Toggle m_open;
    public Toggle m_byRequest;
    public Toggle m_inviteOnly;
    Group.GroupFlags m_type;

    public static GuildOptionsDialog Create()
    {
        return GetInstance<GuildOptionsDialog>( SingletonBehaviour<DialogAssets>.Instance.GuildOptionsDialog );
    }

    void OnEnable()
    {
        // The edit group starts non-interactable, and SetSubmitAllowed below turns it back on only
        // if all three loaded values pass their length checks.
        UIUtils.SetInteractable( m_edit, false );

        m_tagValidator = new Regex( StaticData.GetConfigString( "GUILD_TAG_VALIDATOR" ) );

        m_name.text = SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.name;
        m_name.characterLimit = StaticData.GetConfigInt( "GUILD_NAME_MAXLEN" );
        // Clearing the hook accepts typed characters unchanged; only the tag gets per-character
        // filtering.
        m_name.onValidateInput = null;

        m_tag.text = SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.tag;
        m_tag.characterLimit = StaticData.GetConfigInt( "GUILD_TAG_MAXLEN" );
        m_tag.onValidateInput = ValidateTag;

        m_description.text = SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.description;
        m_description.characterLimit = StaticData.GetConfigInt( "GUILD_DESC_MAXLEN" );
        m_description.onValidateInput = null;

        // Each toggle is set by equality with the stored flags, so a value equal to none of the
        // three leaves every toggle off while m_type still holds that raw value.
        m_open.isOn = SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.flags == Group.GroupFlags.GROUPFLAGS_OPEN;
        m_byRequest.isOn = SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.flags == Group.GroupFlags.GROUPFLAGS_BYAPPLICATION;
        m_inviteOnly.isOn = SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.flags == Group.GroupFlags.GROUPFLAGS_BYINVITATION;
        m_type = SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.flags;

        SetSubmitAllowed();
        // Name and tag tooltips get a minimum and a maximum, but the description tooltip gets only
        // its maximum.
        m_nameError.SetArguments( StaticData.GetConfigInt( "GUILD_NAME_MINLEN" ), StaticData.GetConfigInt( "GUILD_NAME_MAXLEN" ) );
        m_tagError.SetArguments( StaticData.GetConfigInt( "GUILD_TAG_MINLEN" ), StaticData.GetConfigInt( "GUILD_TAG_MAXLEN" ) );
        m_descriptionError.SetArguments( StaticData.GetConfigInt( "GUILD_DESC_MAXLEN" ) );
    }

    /// <summary>
    /// Called per typed character: the character is upper-cased and kept only if it matches the
    /// configured pattern; '\0' drops it.
    /// </summary>
    public char ValidateTag( string input, int charIndex, char addedChar )
    {
        addedChar = char.ToUpperInvariant( addedChar );
        return m_tagValidator.IsMatch( addedChar.ToString() ) ? addedChar : '\0';
    }

    /// <summary>
    /// The error shows only after the field has once been valid, so a blank form opened fresh shows
    /// no error before input.
    /// </summary>
    public void ValidateName()
    {
        bool valid = IsNameValid();
        m_nameHasBeenValid |= valid;
        m_nameError.gameObject.SetActive( m_nameHasBeenValid && !valid );
        SetSubmitAllowed();
    }

    public void ValidateTag()
    {
        bool valid = IsTagValid();
        m_tagHasBeenValid |= valid;
        m_tagError.gameObject.SetActive( m_tagHasBeenValid && !valid );
        SetSubmitAllowed();
    }

    public void ValidateDescription()
    {
        bool valid = IsDescriptionValid();
        m_descriptionHasBeenValid |= valid;
        m_descriptionError.gameObject.SetActive( m_descriptionHasBeenValid && !valid );
        SetSubmitAllowed();
    }

    /// <summary>
    /// On leaving a non-empty invalid field the error is forced on even if it was never valid.
    /// </summary>
    public void EndName()
    {
        if ( m_name.text.Length > 0 && !IsNameValid() )
        {
            m_nameHasBeenValid = true;
            ValidateName();
        }
    }

    public void EndTag()
    {
        if ( m_tag.text.Length > 0 && !IsTagValid() )
        {
            m_tagHasBeenValid = true;
            ValidateTag();
        }
    }

    public void EndDescription()
    {
        if ( m_description.text.Length > 0 && !IsDescriptionValid() )
        {
            m_descriptionHasBeenValid = true;
            ValidateDescription();
        }
    }

    public bool IsNameValid()
    {
        // Length is counted in C# chars; for example, with a minimum of 3 and a maximum of 20,
        // "Ab" fails and "Abc" passes.
        return m_name.text.Length >= StaticData.GetConfigInt( "GUILD_NAME_MINLEN" ) &&
            m_name.text.Length <= StaticData.GetConfigInt( "GUILD_NAME_MAXLEN" );
    }

    public bool IsTagValid()
    {
        return m_tag.text.Length >= StaticData.GetConfigInt( "GUILD_TAG_MINLEN" ) &&
            m_tag.text.Length <= StaticData.GetConfigInt( "GUILD_TAG_MAXLEN" );
    }

    public bool IsDescriptionValid()
    {
        // The description also has a minimum, so an empty description is valid only when
        // GUILD_DESC_MINLEN is 0 or less.
        return m_description.text.Length >= StaticData.GetConfigInt( "GUILD_DESC_MINLEN" ) &&
            m_description.text.Length <= StaticData.GetConfigInt( "GUILD_DESC_MAXLEN" );
    }

    private void SetSubmitAllowed()
    {
        // The join type is not checked here; only the three text lengths decide whether editing is
        // enabled.
        UIUtils.SetInteractable( m_edit, IsNameValid() && IsTagValid() && IsDescriptionValid() );
    }

    /// <summary>
    /// Only changed properties are filled in, so unchanged fields stay null in the message.
    /// </summary>
    public void Submit()
    {
        // The group is disabled before the send, so the controls cannot be used again while the
        // dialog closes.
        UIUtils.SetInteractable( m_edit, false );
        SetGuildProperties message = new SetGuildProperties();
        message.properties = new Ocean.Data.Group.Properties();
        if ( m_name.text != SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.name )
        {
            message.properties.name = m_name.text;
        }
        if ( m_tag.text != SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.tag )
        {
            message.properties.tag = m_tag.text;
        }
        if ( m_description.text != SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.description )
        {
            message.properties.description = m_description.text;
        }
        // Reselecting the guild's current join type leaves flags out of the message.
        if ( m_type != SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo.properties.flags )
        {
            message.properties.flags = m_type;
        }
        RealtimeConnection.Send( message );
        Pop();
    }

    /// <summary>
    /// The toggles only set m_type; it is sent at Submit when it differs from the current flags.
    /// </summary>
    public void SetOpen()
    {
        m_type = Group.GroupFlags.GROUPFLAGS_OPEN;
    }

    public void SetRequest()
    {
        m_type = Group.GroupFlags.GROUPFLAGS_BYAPPLICATION;
    }

    public void SetInvite()
    {
        m_type = Group.GroupFlags.GROUPFLAGS_BYINVITATION;
    }
}
