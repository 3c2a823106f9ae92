/*
 * Shows one attribute of an item or item id as an icon plus a formatted value, with a tooltip
 * splitting it into base, crew and item bonuses. Prepare sets the item, id, attribute and optional
 * precomputed stat. Refresh then computes the stat if none was given, clamps some ship attributes
 * to the ship's maximum and colors clamped values green. It re-runs on crew talent changes while
 * enabled.
 */
using Ocean;
using Ocean.Data;

public class Stat : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Per-attribute display data: sprite path, tooltip text id and the localization key of the
	/// number format.
	/// </summary>
	private class Entry
	{
		public string Sprite;
		public string Tip;
		public string Format;

		public Entry(string sprite, string tip, string format)
		{
			Sprite = sprite;
			Tip = tip;
			Format = format;
		}
	}

	public UnityEngine.UI.Image m_icon;

	public UnityEngine.UI.Text m_value;

	private InventoryItemBase m_item = null;
	private uint? m_id = null;
	private PerksAttribute.Attribute m_attr;
	private ItemSystem.Stat? m_stat;
	private UnityEngine.Color m_color;

	/// <summary>
	/// Indexed by the attribute's integer value, so the order must follow the attribute enum as the
	/// trailing comments list it. Attributes with a null slot must not be shown, since Refresh
	/// reads the entry's fields without a check.
	/// </summary>
	private static Entry[] sm_entries = new Entry[]
	{
		new Entry("stats/stat_cooldown", "TOOLTIP_STAT_COOLDOWN", "STAT_SECONDS"),			// PerksAttribute.Attribute.Cooldown
		new Entry("stats/stat_range", "TOOLTIP_STAT_RANGE", "STAT_DISTANCE"),				// PerksAttribute.Attribute.ProjectileRange
		new Entry("stats/stat_projectileSpeed", "TOOLTIP_STAT_PROJECTILE_SPEED", "STAT_SPEED"),		// PerksAttribute.Attribute.ProjectileSpeed
		new Entry("stats/stat_radius", "TOOLTIP_STAT_PROJECTILE_COUNT", "STAT_DISTANCE"),			// PerksAttribute.Attribute.ProjectileCount
		null,																// PerksAttribute.Attribute.ProjectileHealth
		null,																// PerksAttribute.Attribute.ProjectileDamage
		new Entry("stats/stat_crit", "TOOLTIP_STAT_CRIT", "STAT_CRIT"),						// PerksAttribute.Attribute.Critical
		null,																// PerksAttribute.Attribute.Damage
		new Entry("stats/stat_speed", "TOOLTIP_STAT_SPEED", "STAT_SPEED"),					// PerksAttribute.Attribute.Speed
		new Entry("stats/stat_health", "TOOLTIP_STAT_HEALTH", "STAT_HEALTH"),						// PerksAttribute.Attribute.Health
		new Entry("stats/stat_agility_ship", "TOOLTIP_STAT_AGILITY_SHIP", "STAT_DEGREES"),			// PerksAttribute.Attribute.Agility
		new Entry("stats/stat_agility_turret", "TOOLTIP_STAT_AGILITY_TURRET", "STAT_DEGREES"),		// PerksAttribute.Attribute.TurretAgility
		new Entry("stats/stat_defence", "TOOLTIP_STAT_DEFENCE", "STAT_DEFENCE"),					// PerksAttribute.Attribute.Defence
		null,																// PerksAttribute.Attribute.TorpedoSpeed
		null,																// PerksAttribute.Attribute.TorpedoTimeout
		new Entry("stats/stat_radius", "TOOLTIP_STAT_RADIUS", "STAT_DISTANCE"),						// PerksAttribute.Attribute.Spread
		new Entry("stats/stat_angle", "TOOLTIP_STAT_ANGLE", "STAT_DEGREES"),						// PerksAttribute.Attribute.ViewingAngle
	};

	private void OnEnable()
	{
		CrewController.OnTalentsChanged += Refresh;

		// Refreshes only once Prepare has supplied an item or an id.
		if ((m_item != null) || m_id.HasValue)
		{
			Refresh();
		}
	}

	private void OnDisable()
	{
		CrewController.OnTalentsChanged -= Refresh;
	}

	public void Prepare(InventoryItemBase item, PerksAttribute.Attribute attr, ItemSystem.Stat stat)
	{
		Prepare(item, null, attr, stat);
	}

	public void Prepare(InventoryItemBase item, PerksAttribute.Attribute attr)
	{
		Prepare(item, null, attr, null);
	}

	public void Prepare(uint id, PerksAttribute.Attribute attr)
	{
		Prepare(null, id, attr, null);
	}

	public void Prepare(InventoryItemBase item, uint? id, PerksAttribute.Attribute attr, ItemSystem.Stat? stat)
	{
		// The label's own color is stored as the normal color whenever no item was set before, so
		// the green highlight can later be undone.
		if (m_item == null)
		{
			m_color = m_value.color;
		}

		m_item = item;
		m_id = id;
		m_attr = attr;
		m_stat = stat;
		Refresh();
	}

	private void Refresh()
	{
		// A stat passed to Prepare is shown as given; otherwise it is computed from the attribute,
		// item and id.
		ItemSystem.Stat stat = m_stat.HasValue ? m_stat.Value : ItemSystem.ComputeStatEx(m_attr, m_item, m_id);

		// Locking stats shown for ship to meet MaxWhatever
		bool locked = false;
		float value = stat.FinalValue;
		float maximum = 0.0f;

		// Only ships are clamped; for other items FinalValue is shown unchanged and the tooltip
		// maximum stays 0.
		InventoryShip ship = m_item as InventoryShip;
		if (ship != null)
		{
			// For example, FinalValue 14 with MaxSpeed 12 shows 12 in green, while FinalValue 10
			// shows 10 in the stored color.
			if (m_attr == PerksAttribute.Attribute.Speed)
			{
				maximum = ship.ShipData.MaxSpeed;

				if (stat.FinalValue >= maximum)
				{
					value = maximum;
					locked = true;
				}
			}
			else if (m_attr == PerksAttribute.Attribute.Agility)
			{
				maximum = ship.ShipData.MaxAgility;

				if (stat.FinalValue >= maximum)
				{
					value = maximum;
					locked = true;
				}
			}
			else if (m_attr == PerksAttribute.Attribute.TurretAgility)
			{
				maximum = ship.ShipData.MaxTurretAngularVelocity;

				if (stat.FinalValue >= maximum)
				{
					value = maximum;
					locked = true;
				}
			}
			else if (m_attr == PerksAttribute.Attribute.Defence)
			{
				maximum = ship.ShipData.MaxDefence;

				if (stat.FinalValue >= maximum)
				{
					value = maximum;
					locked = true;
				}
			}
		}

		float baseValue = stat.BaseValue;
		float crewAdd = stat.CrewBonusAdditive;
		float bonusAdd = stat.ItemBonusAdditive;
		float final = value;

		// Ship health and its item additive bonus are truncated to whole numbers, so 152.8 becomes
		// 152.
		if (ship != null && m_attr == PerksAttribute.Attribute.Health)
		{
			bonusAdd = (int)bonusAdd;
			final = (int)final;
		}

		Entry entry = sm_entries[(int)m_attr];

		m_icon.sprite = SceneAssets.Get<UnityEngine.Sprite>(entry.Sprite);
        GetComponent<ToolTip>().TextID = entry.Tip;
		// Arguments go in this order: base, crew additive, crew multiplicative as a percent, item
		// additive, item multiplicative as a percent, final, maximum. The tooltip text is
		// formatted with them in that order.
		GetComponent<ToolTip>().SetArguments(baseValue, crewAdd, stat.CrewBonusMultiplicative * 100.0f, bonusAdd, stat.ItemBonusMultiplicative * 100.0f, final, maximum);
		// The localized format key yields a numeric format string for float.ToString.
		m_value.text = final.ToString(Singleton<Localization>.Instance.Get(entry.Format));
		m_value.color = locked ? UnityEngine.Color.green : m_color;
	}
}
