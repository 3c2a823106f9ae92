/*
 * Fills this object with one DebugMapButton per PVP map in the static map data, in data order.
 * Each button gets its map before it is activated, so its Start can read the name.
 */
using System.Linq;
using UnityEngine;

public class DebugMapList : MonoBehaviour
{
    public GameObject m_buttonPrefab;

    void Start()
    {
        MapRow[] pvpMaps = StaticData.Maps.Data.Where(r => r.Type == Ocean.Data.MapType.Type.PVP).ToArray();
        for (int i = 0; i < pvpMaps.Length; i++)
        {
            GameObject go = Instantiate<GameObject>(m_buttonPrefab);
            go.GetComponent<DebugMapButton>().Map = pvpMaps[i];
            go.transform.SetParent(transform, false);
            go.SetActive(true);
        }
    }
}
