/*
 * Gives each boat a screen indicator and keeps it in sync. Awake picks a hub, friendly or enemy
 * prefab, instantiates it under the PlayerIndicators singleton and names it after the player. The
 * indicator's active state follows this component's lifecycle, and it is hidden once HP reaches
 * zero. Every frame LateUpdate places the name plate above a boat that is in front of the camera.
 * It also places an arrow around the local player's boat that points toward this boat whenever
 * this boat is behind the camera or off screen.
 */
using UnityEngine;
using System;
using Ocean.Data;

public class PlayerIndicatorController : MonoBehaviour {
	GameObject m_indicatorGameObject;
	PlayerIndicator m_indicator;
	Boat m_boat;

	bool m_isTarget;

	string m_friendlyIndicatorPrefab = "prefabs/FriendlyPlayerIndicator";
	string m_enemyIndicatorPrefab = "prefabs/EnemyPlayerIndicator";
	string m_hubIndicatorPrefab = "prefabs/HubPlayerIndicator";

	public void SetTargeted(bool target) {
		m_isTarget = target;
		m_indicator.SetTargeted(target);
	}

	void Awake() {
		m_boat = GetComponent<Boat>();
		m_indicatorGameObject = Load();
		m_indicator = m_indicatorGameObject.GetComponent<PlayerIndicator>();
		m_indicator.Boat = m_boat;

		// Making it the first sibling draws it beneath indicators added earlier under the same
		// parent.
		m_indicator.transform.SetParent(SingletonBehaviour<PlayerIndicators>.Instance.transform, false);
		m_indicator.transform.SetAsFirstSibling();

		m_indicator.SetName(m_boat.Player.Name);

		SetTargeted(false);
	}

	GameObject Load() {
		if (InstanceController.MapData.Type == Ocean.Data.MapType.Type.Hub) {
			return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(m_hubIndicatorPrefab));
		}
		else {
			return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(
				m_boat.Player.Team == SingletonBehaviour<InstanceController>.Instance.PlayerTeam ?
				m_friendlyIndicatorPrefab : m_enemyIndicatorPrefab));
		}
	}

	void OnEnable() {
		m_indicator.gameObject.SetActive(true);
	}

	void OnDisable() {
		if (m_indicator != null) {
			m_indicator.gameObject.SetActive(false);
		}
	}

	void OnDestroy() {
		if (m_indicator != null) {
			UnityEngine.Object.Destroy(m_indicator.gameObject);
		}
	}

	void Update() {
		if (m_boat.HP != null) {
			// The maximum comes from the player's stats and the current value from the boat, and
			// both are pushed each frame.
			m_indicator.SetHealth(m_boat.HP.Value, (int)m_boat.Player.HP);
			if (m_boat.HP <= 0) {
				m_indicatorGameObject.SetActive(false);
			}
		}
	}

	void LateUpdate() {
		if (Camera.main == null || m_indicator.Canvas == null) {
			return;
		}

		// Draw the indicator in appropriate position on screen
		var boatDifference = m_boat.MeshRoot.transform.position - Camera.main.transform.position;
		var isInFront = Vector3.Dot(Camera.main.transform.forward, boatDifference) > 0.0f;
		if (isInFront) {
			m_indicator.m_playerGroup.SetActive(true);

			// Anchors the name plate 1.2 times the boat's height above its mesh root, then
			// converts that screen point into the canvas's world space.
			var screenPosition = Camera.main.WorldToScreenPoint(
				m_boat.MeshRoot.transform.TransformPoint(new Vector3(0.0f, m_boat.Height * 1.2f, 0.0f)));
			RectTransformUtility.ScreenPointToWorldPointInRectangle(
				m_indicator.Canvas.transform as RectTransform, screenPosition,
				m_indicator.Canvas.worldCamera, out screenPosition);
			m_indicator.m_playerGroup.transform.position = screenPosition;
		} else {
			m_indicator.m_playerGroup.SetActive(false);
		}

		// Draw the HUD behind the camera
		if (m_indicator.m_hudGroup != null &&
			SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat != null) {

			var playerDifference = SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.MeshRoot.transform.position -
				m_boat.MeshRoot.transform.position;

			var distance = playerDifference.magnitude;
			var playerBoatScreenPos = (Vector2)Camera.main.WorldToScreenPoint(SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.MeshRoot.transform.position);
			var boatScreenPos = (Vector2)Camera.main.WorldToScreenPoint(m_boat.MeshRoot.transform.position);

			// Flipped when the boat is behind the camera, because the projected point is then
			// mirrored through the screen centre.
			var dir = (boatScreenPos - playerBoatScreenPos).normalized * (isInFront ? 1 : -1);
			// Offset by a quarter turn from the screen-space direction before it is used as the
			// arrow's rotation.
			var angle = Mathf.Atan2(dir.y, dir.x) - Mathf.PI / 2.0f;

			var indicatorShouldShow = 
				!SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.Dead &&
				!m_boat.Dead && (!isInFront ||
				boatScreenPos.x < 0.0f ||
				boatScreenPos.x > Screen.width ||
				boatScreenPos.y < 0.0f ||
				boatScreenPos.y > Screen.height);

			// The arrow sits Screen.height / 7 pixels from the player's boat, using integer
			// division, so a 1080-pixel screen gives 154.
			m_indicator.m_hudGroup.transform.position = playerBoatScreenPos + dir * (Screen.height / 7);
			m_indicator.m_hudGroup.gameObject.SetActive(indicatorShouldShow);

			const float scaleLower = 0.5f;
			// Shrinks from full size at 0 units away to half size at 50 units or more; 25 units
			// gives 0.75.
			var scale = 1.0f - Mathf.InverseLerp(0.0f, 50.0f, distance) * scaleLower;
			m_indicator.m_hudGroup.transform.localScale = new Vector3(scale, scale, scale);
			m_indicator.m_hudGroup.transform.localRotation = Maths.QuatAngleAxis(angle, Vector3.forward);
		}
	}
}
