/*
 * Keeps a UI Text's content and font in step with localization. The text id is looked up and, if
 * arguments were set, formatted with them; the font id is looked up to a font resource path.
 * Setting an id or the arguments re-renders at once, enabling refreshes both, and it also runs in
 * edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UnityEngine.UI.Text))]
public class TextLocalizer : MonoBehaviour
{
	[SerializeField]
	[HideInInspector]
	private string m_textID;

	[SerializeField]
	[HideInInspector]
	private string m_fontID;

	private object[] m_arguments;

	public string TextID
	{
		get
		{
			return m_textID;
		}

		set
		{
			m_textID = value;
			RefreshText();
		}
	}

	public string FontID
	{
		get
		{
			return m_fontID;
		}

		set
		{
			m_fontID = value;
			RefreshFont();
		}
	}

	public object[] Arguments
	{
		get
		{
			return m_arguments;
		}
	}

	public UnityEngine.UI.Text Text
	{
		get
		{
			return GetComponent<UnityEngine.UI.Text>();
		}
	}

	private void OnEnable()
	{
		RefreshText();
		RefreshFont();
	}

	public void RefreshText()
	{
		if (enabled)
		{
			// A null or empty id is written straight to the Text without a lookup.
			if (string.IsNullOrEmpty(m_textID))
			{
				GetComponent<UnityEngine.UI.Text>().text = m_textID;
			}
			else if (m_arguments == null)
			{
				GetComponent<UnityEngine.UI.Text>().text = Singleton<Localization>.Instance.Get(m_textID);
			}
			else
			{
				GetComponent<UnityEngine.UI.Text>().text = string.Format(Singleton<Localization>.Instance.Get(m_textID), m_arguments);
			}
		}
	}

	public void RefreshFont()
	{
		// The font changes only when the id is set and has a localization entry; otherwise the
		// current font stays.
		if (enabled && !string.IsNullOrEmpty(m_fontID) && Singleton<Localization>.Instance.Has(m_fontID))
		{
			string fontPath = Singleton<Localization>.Instance.Get(m_fontID);
			Font font = Resources.Load<Font>(fontPath);

			if (font == null)
			{
				// Falls back to a built-in font at the same path; if both loads return null, an
				// error is logged and null is assigned.
				font = Resources.GetBuiltinResource<Font>(fontPath);
			}

			if (font == null)
			{
				Debug.LogError("Failed to load font " + m_fontID + " needed by textid " + m_textID);
			}

			GetComponent<UnityEngine.UI.Text>().font = font;
		}
	}

	public void SetTextAndArguments(string text, params object[] list)
	{
		m_textID = text;
		m_arguments = list;
		RefreshText();
	}

	public void SetArguments(params object[] list)
	{
		m_arguments = list;
		RefreshText();
	}
}
