/*
 * Tracks the player's resource balances by type and raises OnChanged after each Set or Use. Spend
 * checks every price before deducting anything and only deducts when all are affordable; otherwise
 * it opens a dialog. Caps, icons and HC conversions read StaticData tables, which must already be
 * loaded. Captain holds the level that the caps are indexed by.
 */
using UnityEngine;
using Fabric;
using Ocean.Data;
using System.Collections.Generic;

public class Price {
    public Ocean.Data.ResourceType.Type Type;
    public int Value; 
	public Price(Ocean.Data.ResourceType.Type type, int value) {
        Type = type;
		Value = value;
        
    }
	public Price(Ocean.Data.ResourceType.Type type, uint value) {
		Type = type;
		Value = (int) value;
		
	}
}


public static class OceanResources
{
    public delegate void ChangedAction(Ocean.Data.ResourceType.Type type);
    public static event ChangedAction OnChanged;

    public static void Set(Ocean.Data.ResourceType.Type type, int value)
    {
        m_resources[(int)type] = value;
        if (OnChanged != null)
        {
            OnChanged(type);
        }
    }

    public static int Get(Ocean.Data.ResourceType.Type restype)
    {
        int val = 0;
        // A type that was never Set reads as 0.
        m_resources.TryGetValue((int)restype, out val);
        return val;
    }

    public static void Use(Ocean.Data.ResourceType.Type type, int value)
    {
        // Uses the indexer, so the type must have been Set before; Spend only calls this after the
        // balance check passes.
        m_resources[(int)type] = m_resources[(int)type] - value;
        if (OnChanged != null)
        {
            OnChanged(type);
        }
    }

    /// <summary>
    /// Returns the limit for the resource at the current captain level, or null if it has none.
    /// </summary>
    /// <param name="restype">Restype.</param>
    public static int? Cap(Ocean.Data.ResourceType.Type restype)
    {
        switch (restype)
        {
            case ResourceType.Type.ScrewCap:
                // Levels start at 1, so level 1 reads row 0 of the captain table.
                return StaticData.Captain.Data[(int)Captain.Level-1].SCItemLimit;

            case ResourceType.Type.SquareCoin:
                return StaticData.Captain.Data[(int)Captain.Level-1].SCCrewLimit;

			case ResourceType.Type.VictoryToken:
				return StaticData.Captain.Data[(int)Captain.Level-1].VictoryTokenLimit;

            default:
                return null;
        }
    }

    static Dictionary<int, int> m_resources = new Dictionary<int, int>();


    public static void Spend(Dialog.EventHandler okHandler, Dialog.EventHandler closeHandler, params Price [] prices)
    {
        // split price into existing ones and missing ones
        List<Price> missingPrices = new List<Price>();
        for (int i = 0; i < prices.Length; ++i)
        {
            int has = Get(prices[i].Type);
            if (prices[i].Value > has)
            {
                // Records only the shortfall: a price of 50 with 30 held adds 20.
                missingPrices.Add(new Price(prices[i].Type, prices[i].Value - has));
            }
        }

        // user has everything needed, use it.
        if (missingPrices.Count == 0)
        {
            for (int i = 0; i < prices.Length; ++i)
            {
                Use(prices[i].Type, prices[i].Value);
            }
            okHandler();
        }
        else if (missingPrices.Count == 1 && missingPrices[0].Type == ResourceType.Type.Pearl)
        {
            var diag = OutOfPearlsDialog.Create();
            diag.Show();
        }
        else
        {
            var diag = BuyMissingResourcesDialog.Create(okHandler, missingPrices.ToArray());
            diag.SetClose(closeHandler);
            diag.Show();
        }
    }

    public static Sprite GetIcon(ResourceType.Type restype)
    {
        // Single throws unless exactly one resources row has this type.
        string iconName = StaticData.Resources.Data.Single(r => r.ResourceID == restype).Icon;
        return SceneAssets.Get<Sprite>(iconName);
    }

    public static Sprite GetLargeIcon(ResourceType.Type restype)
    {
        string iconName = StaticData.Resources.Data.Single(r => r.ResourceID == restype).Icon;
        return SceneAssets.Get<Sprite>(iconName + "_big");
    }

    public static int ConvertToHC(Price price)
    {
        // Rounds up: a value of 25 at ratio 10 gives 2.5, which becomes 3.
        return Mathf.CeilToInt(ConvertToHCFloat(price));
    }

    public static float ConvertToHCFloat(Price price)
    {
        float conversionRatio = StaticData.Resources.Data.Single(r => r.ResourceID == price.Type).ConversionRatio;
        return price.Value / conversionRatio;
    }

    public static int ConvertToHC(List<Price> prices)
    {
        int ret = 0;
        for (int i = 0; i < prices.Count; i++)
        {
			// Each price is rounded up before summing, so two prices worth 2.5 each total 6.
			ret += ConvertToHC(prices[i]);
        }
        return ret;
    }

    #region Time convert
    private static float Lerp(float from, float to, float t)
    {
        return from + (to - from) * t;
    }

    private static float InverseLerp(float from, float to, float value)
    {
        value -= from;
        value /= to - from;
        return value;
    }

    public static int TimeToHC(int time, float multiplier = 1.0f)
    {

        int index;
        // Finds the first row whose next row's hour mark, in seconds, is not below time.
        for (index = 0; index < StaticData.TimeToHC.Data.Count - 1 && StaticData.TimeToHC.Data[index + 1].Hours * 3600 < time; index++);

        // Linear interpolation between the two rows: with rows (1h, 10) and (3h, 30), time 7200
        // gives t = 0.5 and 20 HC. The multiplier is applied before rounding up.
        var t = InverseLerp(StaticData.TimeToHC.Data[index].Hours * 3600, StaticData.TimeToHC.Data[index + 1].Hours * 3600, time);
        float ret = Lerp(StaticData.TimeToHC.Data[index].HC, StaticData.TimeToHC.Data[index + 1].HC, t);

        return Mathf.CeilToInt(ret * multiplier);
    }
    #endregion
}

public static class Captain
{
    public static uint Infamy;
    /// <summary>
    /// Starts at 1 to match the 1-based indexing in Cap.
    /// </summary>
    public static uint Level = 1;
}
