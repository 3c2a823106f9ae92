/*
 * Draws a minimap from an overhead camera and keeps an icon for each boat reported by
 * InstanceController. Start subscribes to boat and death events, waits until the object is active,
 * and renders the camera once with a replacement shader. It then shows either the prepared texture
 * (in play mode) or the rendered one. Update moves each icon to its boat's point as seen by that
 * camera and turns it by the gap between the minimap camera's yaw and the main view's yaw. Icons
 * are dropped when a boat is removed or its player dies.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
[ExecuteInEditMode]
public class Minimap : MonoBehaviour {
	public Camera m_camera;
	public Shader m_shader;
	public Texture2D m_texture;

	public GameObject m_playerPrefab;
	public GameObject m_friendlyPrefab;
	public GameObject m_enemyPrefab;
	
	Dictionary<Boat, RectTransform> m_mapIcons = new Dictionary<Boat, RectTransform>();

	/// <summary>
	/// A coroutine, so rendering can wait for the hierarchy to become active.
	/// </summary>
	IEnumerator Start() {
		InstanceController.OnBoatAdded    += AddBoat;
		InstanceController.OnBoatRemoved  += RemoveBoat;
		InstanceController.OnPlayerDeath  += PlayerDeath;

		while (!gameObject.activeInHierarchy) {
			yield return null;
		}

		m_camera.SetReplacementShader(m_shader, null);
		RenderTexture.active = m_camera.targetTexture;
		m_camera.Render();
		RenderTexture.active = null;

		if (m_texture != null && Application.isPlaying) {
			GetComponent<RawImage>().texture = m_texture;
		} else {
			GetComponent<RawImage>().texture = m_camera.targetTexture;
		}
		

		// In play mode the camera stops after this single render; in the editor it stays on and
		// keeps rendering.
		m_camera.enabled = !Application.isPlaying;
	}

	void OnValidate() {

		if (m_camera != null) {
			m_camera.SetReplacementShader(m_shader, null);
		}
	}

	void OnDestroy() {
		InstanceController.OnBoatAdded    -= AddBoat;
		InstanceController.OnBoatRemoved  -= RemoveBoat;
		InstanceController.OnPlayerDeath  -= PlayerDeath;
	}

	void AddBoat(Boat boat) {
		m_mapIcons[boat] = CreateMapIcon(boat);
	}

	/// <summary>
	/// Boats with no icon are tolerated, so a removal after a death, which has already taken the
	/// icon away, does nothing.
	/// </summary>
	void RemoveBoat(Boat boat) {
		if (m_mapIcons.ContainsKey(boat)) {
			Destroy(m_mapIcons[boat].gameObject);
			m_mapIcons.Remove(boat);
		}
	}

	void PlayerDeath(InstanceController.DeathReason reason, InstanceController.Player killed, InstanceController.Player killer) {
		RemoveBoat(killed.ActiveBoat);
	}

	RectTransform CreateMapIcon(Boat boat) {
		GameObject icon = null;
		if (boat.Player.ID == InstanceController.PlayerID) {
			icon = Instantiate(m_playerPrefab);
			icon.transform.SetParent(this.transform, false);
			// The player's icon goes last so it draws over the others; friendly and enemy icons go
			// first.
			icon.transform.SetAsLastSibling();

		} else if (boat.Player.Team == SingletonBehaviour<InstanceController>.Instance.PlayerTeam) {
			icon = Instantiate(m_friendlyPrefab);
			icon.transform.SetParent(this.transform, false);
			icon.transform.SetAsFirstSibling();

		} else {
			icon = Instantiate(m_enemyPrefab);
			icon.transform.SetParent(this.transform, false);
			icon.transform.SetAsFirstSibling();
		}

		return icon.GetComponent<RectTransform>();
	}

	void Update() {
		float rotation = m_camera.transform.eulerAngles.y;

		foreach (KeyValuePair<Boat, RectTransform> pair in m_mapIcons) {
			Boat boat = pair.Key;

			pair.Value.gameObject.SetActive(boat.gameObject.activeSelf);

			if (boat.gameObject.activeSelf) {
				pair.Value.anchoredPosition = m_camera.WorldToScreenPoint(boat.gameObject.transform.position);
				pair.Value.rotation         = Quaternion.AngleAxis(-SimpleCamera.Instance.Camera.transform.rotation.eulerAngles.y + rotation, Vector3.forward);
			}
		}
	}
}
