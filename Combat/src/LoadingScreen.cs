/*
 * Shows a loading view for a map and removes it later. Show keeps the object across scene loads as
 * the static instance, sets the map's picture and name, and for arena maps adds one label per
 * player to each team list. The static Remove destroys that instance, its texture and any loading
 * tips, then frees unused assets.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean.Data;
using Ocean.Proto;
using System.Collections;
using System.IO;
using System;
using Resources = UnityEngine.Resources;

public class LoadingScreen : MonoBehaviour
{
    public static LoadingScreen sm_instance;

    public RawImage m_image;
    public TextLocalizer m_name;

    public GameObject m_teamInfo;
    public GameObject m_playerTeam;
    public GameObject m_enemyTeam;

    string m_arenaInfoPlayerLabelPrefabName = "prefabs/ArenaInfoPlayerLabel";

    public void Show(LoadMap msg)
    {
        // Kept across scene loads so the screen stays visible until Remove is called; sm_instance
        // lets the static Remove find it.
        DontDestroyOnLoad(gameObject);
        sm_instance = this;

        var map = StaticData.Maps.Data.Single(r => r.ID == msg.map_id);
        if (map.LoadingScreen != null)
        {
            m_image.texture = LoadTextureFromStreamingAssets(map.LoadingScreen);
            m_image.gameObject.SetActive(true);
        }
        m_name.TextID = map.Name;

        m_teamInfo.SetActive(map.Type == MapType.Type.ARENA);

        if (map.Type == MapType.Type.ARENA)
        {
            var prefab = Resources.Load<GameObject>(m_arenaInfoPlayerLabelPrefabName);

            var playerTeamIndex = (int) InstanceController.TeamIndex(msg.arena_info, msg.self_client_id);
            // The enemy index is always 1 or 2: player 1 gives enemy 2, and any other player index
            // gives enemy 1.
            var enemyTeamIndex = playerTeamIndex == 1? 2 : 1;

            for (var i = 0; i < msg.arena_info.teams[playerTeamIndex].players.Count; i++)
            {
                var go = Instantiate(prefab);
                go.GetComponent<ArenaInfoPlayerLabel>().Init(msg.arena_info.teams[playerTeamIndex], i, true);
                go.transform.SetParent(m_playerTeam.transform, false);
            }
            for (var i = 0; i < msg.arena_info.teams[enemyTeamIndex].players.Count; i++)
            {
                var go = Instantiate(prefab);
                go.GetComponent<ArenaInfoPlayerLabel>().Init(msg.arena_info.teams[enemyTeamIndex], i, false);
                go.transform.SetParent(m_enemyTeam.transform, false);
            }
        }
    }

    public static void Remove()
    {
        if (sm_instance != null)
        {
            // A coroutine cannot be started on an inactive object, so the end-of-frame deferral is
            // used only while active.
            if (sm_instance.gameObject.activeInHierarchy)
            {
                sm_instance.StartCoroutine(sm_instance.CoRemove());
            }
            else
            {
                sm_instance.RemoveNow();
            }
        }
    }

    IEnumerator CoRemove()
    {
        yield return new WaitForEndOfFrame();
        RemoveNow();
    }

    void RemoveNow()
    {
        // The texture was created at runtime, so it is destroyed explicitly; destroying the game
        // object does not free it.
        Destroy(sm_instance.m_image.texture);
        DestroyImmediate(sm_instance.gameObject);
        sm_instance = null;

        if (SingletonBehaviour<LoadingTips>.Instance != null)
            SingletonBehaviour<LoadingTips>.Instance.Remove();

        // Cleaning up
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    void OnDestroy()
    {
        if (ReferenceEquals(sm_instance, this))
            sm_instance = null;
    }

    public static Texture LoadTextureFromStreamingAssets(string path)
    {
        var filePath = Application.streamingAssetsPath + "/" + path + ".jpg";

		// Paths with a scheme, such as those inside an Android package, cannot be read with File,
		// so WWW is used and polled until done, blocking the calling thread.
		if (filePath.Contains("://"))
		{
			using (var www = new WWW(filePath))
			{
				while (!www.isDone)
				{
				}
				return www.textureNonReadable;
			}
		}
		else
		{
			var texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(filePath), true);
			return texture;
		}
    }
}
