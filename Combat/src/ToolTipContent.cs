/*
 * Destroys the tooltip popup in the first frame in which any touch ends or any of the three mouse
 * buttons is released.
 */
using UnityEngine;

public class ToolTipContent : MonoBehaviour
{
	public TextLocalizer m_text;

	private void Update()
	{
		bool touched = false;

		for (int i = 0; i < Input.touchCount; ++i)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Ended)
			{
				touched = true;
				break;
			}
		}

		if (touched || Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2))
		{
			Destroy(gameObject);
		}
	}
}
