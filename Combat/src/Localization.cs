using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds translations loaded from CSV: a first column of IDs, a second of groups, then one column
/// per locale starting at index 3.
/// </summary>
public class Localization : Singleton<Localization>
{
    // Stores the current locale.
    string m_currentLocale;

    // Stores the translations of all locales.
    Dictionary<string, Dictionary<string, string>> m_translations
        = new Dictionary<string, Dictionary<string, string>>();

    // Stores IDs of reserved groups.
    Dictionary<string, HashSet<string>> m_groups
        = new Dictionary<string, HashSet<string>>();

    // Current translation
    Dictionary<string, string> m_currentTranslation
        = new Dictionary<string, string>();

    // Whether to warnings when no ID was found.
    public bool WarnMissingIDs { get; set; }

    // Resets the data in this component.
    public void Reset()
    {
        m_translations.Clear();
        m_groups.Clear();
        m_currentTranslation.Clear();
        m_currentLocale = null;
    }

    // Loads the localization data from text.
    public void Load(string str)
    {
        var table = CSV.Parse(str);

        // Load group IDs first
        for (int i = 1; i < table.Count; ++i)
        {
            // Rows with an empty ID are still added to their group, although they get no
            // translation.
            string id = table[i][0];
            string groupId = table[i][1];

            if (!m_groups.ContainsKey(groupId))
            {
                m_groups[groupId] = new HashSet<string>();
            }

            m_groups[groupId].Add(id);
        }

        // Load translation
        List<string> locales = table[0];
        for (int i = 3; i < locales.Count; ++i)
        {
            // Create dictionaries for the locale.
            if (!m_translations.ContainsKey(locales[i]))
            {
                m_translations[locales[i]] = new Dictionary<string, string>();
            }

            Dictionary<string, string> dic = m_translations[locales[i]];

            // Load pairs into the dictionary.
            for (int row = 1; row < table.Count; ++row)
            {
                string k = table[row][0];

                if (!string.IsNullOrEmpty(k))
                {
                    dic[k] = table[row][i];
                }
            }
        }

        // If the locale is not set, try to set the default locale from the spreadsheet.
        if (Locale == null)
        {
            // The first locale column becomes the default. With fewer than four header columns
            // this index is out of range.
            Locale = locales[3];
        }
    }

    // The current locale. Setting this value will
    // refresh all TextLocalizer components.
    public string Locale
    {
        get
        {
            return m_currentLocale;
        }
        set
        {
            if (m_currentTranslation != m_translations[value])
            {
                m_currentLocale = value;
                m_currentTranslation = m_translations[value];

                TextLocalizer[] everything = UnityEngine.Object.FindObjectsOfType<TextLocalizer>();
                for (int i = 0; i < everything.Length; i++)
                {
                    everything[i].RefreshText();
                    everything[i].RefreshFont();
                }
            }
        }
    }

    // Returns an array of all available locales.
    public string[] GetLocales()
    {
        string[] arr = new string[m_translations.Keys.Count];
        m_translations.Keys.CopyTo(arr, 0);
        return arr;
    }

    // Returns an array of all available message IDs.
    public string[] GetIDs()
    {
        string[] arr = new string[m_currentTranslation.Keys.Count];
        m_currentTranslation.Keys.CopyTo(arr, 0);
        return arr;
    }

    // Returns all message IDs in a group.
    public string[] GetGroup(string group)
    {
        if (!m_groups.ContainsKey(group))
        {
            return new string[0];
        }

        string[] arr = new string[m_groups[group].Count];
        m_groups[group].CopyTo(arr, 0);
        return arr;
    }

    // Returns true if the given ID exists, false otherwise.
    public bool Has(string ID)
    {
        return m_currentTranslation != null && m_currentTranslation.ContainsKey(ID);
    }

    // Returns the string with the given ID in the current translation.
    // If the ID cannot be found, the ID itself is returned.
    public string Get(string ID)
    {
        if (m_currentTranslation == null || !m_currentTranslation.ContainsKey(ID))
        {
            if (WarnMissingIDs)
            {
                Debug.LogWarning(string.Format("Failed to find textID \"{0}\" from current locale \"{1}\"", ID, Locale));
            }
            return ID;
        }

        return m_currentTranslation[ID];
    }
}
