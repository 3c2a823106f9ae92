/*
 * Displays a price with its resource icon and turns it red when the player holds less than it
 * costs. Prepare stores the price and display options, then refreshes. While enabled, the label
 * also refreshes whenever OceanResources reports a change to that resource type.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean;
using Ocean.Data;

public class PriceLabel : MonoBehaviour {
	public Text m_price;
	public Image m_icon;
	
	public Price Cost { get; private set; }
	
	bool m_gain;
	bool m_overrideColor;
	bool m_showZeroAsFree;
	bool m_largeIcon;
	
	void OnEnable() {
		OceanResources.OnChanged += Refresh;
		// Re-applies an existing price on enable, since resource changes made while disabled were
		// not received.
		if(Cost != null) {
			Refresh(Cost.Type);
		}
	}
	
	void OnDisable() {
		OceanResources.OnChanged -= Refresh;
	}
	
	public void Prepare(int price, ResourceType.Type type, bool gain = false, bool overrideColor = false, bool showZeroAsFree = false, bool largeIcon = false) {
		Prepare(new Price(type, price), gain, overrideColor, showZeroAsFree, largeIcon);
	}
	
	public void Prepare(Price price, bool gain = false, bool overrideColor = false, bool showZeroAsFree = false, bool largeIcon = false) {
		m_gain = gain;
		m_overrideColor = overrideColor;
		m_showZeroAsFree = showZeroAsFree;
		m_largeIcon = largeIcon;
		Cost = price;
		Refresh(price.Type);
	}
	
	public void Prepare(Ocean.Proto.Resource res, bool gain = false, bool overrideColor = false, bool showZeroAsFree = false, bool largeIcon = false) {
		// Casts the amount to int.
		Prepare((int)res.amount, res.type, gain, overrideColor, showZeroAsFree, largeIcon);
	}
	
	void Refresh(ResourceType.Type type) {
		// Ignores changes to other resource types.
		if(Cost != null && Cost.Type == type) {
			// A zero price hides the icon, and with showZeroAsFree the text reads the localized
			// free label.
			m_icon.gameObject.SetActive(Cost.Value != 0);
			m_price.text = m_showZeroAsFree && Cost.Value == 0 ? Localization.Instance.Get("MI_FREE") : FormatCurrency(Cost.Value, m_gain);
			// Red when the cost exceeds the amount held, such as cost 500 with 300 held. Gains
			// stay white unless the colour is overridden.
			if (!m_overrideColor) m_price.color = Cost.Value <= OceanResources.Get(Cost.Type) || m_gain ? Color.white : Color.red;
			if (m_largeIcon) {
				m_icon.sprite = OceanResources.GetLargeIcon(Cost.Type);
			} else {
				m_icon.sprite = OceanResources.GetIcon(Cost.Type);
			}
		}
	}
	
	public int FontSize {
		get { 
			return m_price.fontSize; 
		}
		set {
			m_price.fontSize = value;
		}
	}
	
	public static string FormatCurrency(int price, bool showPlusSign = false) {
		// Prefixes a plus sign for amounts being gained.
		if (showPlusSign) return "+" + StringUtils.ToStringWithThousandSeparators(price);
		return StringUtils.ToStringWithThousandSeparators(price);
	}
}
