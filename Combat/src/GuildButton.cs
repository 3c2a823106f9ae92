using UnityEngine;

/// <summary>
/// Makes the hub guild button open a guild view if in a guild, also shows
/// the guild dialog.
/// </summary>
public class GuildButton : MonoBehaviour
{
    public Dialog m_guildsDialog;

    /// <summary>
    /// A player already in a guild sees that guild's view; otherwise the guild search dialog is
    /// pushed.
    /// </summary>
    public void OnClick()
    {
        if ( SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo != null )
        {
            ViewGuildDialog.Create( SingletonPersistentBehaviour<GroupController>.Instance.GuildInfo, false ).Show();
        }
        else
        {
            SingletonBehaviour<DialogManager>.Instance.PushDialog(m_guildsDialog);
        }
    }
}
