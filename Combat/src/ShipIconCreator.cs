/*
 * Holds a render texture and a ship container transform, and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipIconCreator : MonoBehaviour
{
	public RenderTexture m_renderTexture;

	public Transform m_allShips;
}
