/*
 * Opens a popup on click. It instantiates the ToolTip prefab from Resources under the canvas
 * tagged TopmostCanvas, fills its text from the stored id and arguments, places it at the pointer,
 * then shifts it to stay at least 40 units inside the canvas edges.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ToolTip : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
	[HideInInspector]
	private string m_textID;

	private object[] m_arguments;

	public string TextID
	{
		get
		{
			return m_textID;
		}

		set
		{
			m_textID = value;
		}
	}

	public void SetArguments(params object[] arguments)
	{
		m_arguments = arguments;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		RectTransform parent = GameObject.FindGameObjectWithTag("TopmostCanvas").transform as RectTransform;
		GameObject prefab = Resources.Load<GameObject>("prefabs/ToolTip");
		GameObject obj = Instantiate(prefab);
		RectTransform rect = obj.GetComponent<RectTransform>();

		obj.GetComponent<ToolTipContent>().m_text.SetTextAndArguments(m_textID, m_arguments);
		obj.transform.SetParent(parent, false);

		Vector2 point;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, eventData.position, eventData.pressEventCamera, out point);
		rect.anchoredPosition = point;

		// Ensure menu is visible
		Canvas.ForceUpdateCanvases();

		Rect screen = parent.rect;
		Rect menu = rect.rect;
		// The popup is treated as centered on the pointer. For example, a 200-wide popup at x =
		// -350 in a canvas spanning -400..400 has min -450, so it moves right by 90 to put its
		// left edge at -360.
		menu.center = point;
		Vector2 translation = Vector2.zero;
		float border = 40.0f;

		if (menu.min.x < screen.min.x + border)
		{
			translation.x += (screen.min.x - menu.min.x) + border;
		}

		if (menu.max.x > screen.max.x - border)
		{
			translation.x += (screen.max.x - menu.max.x) - border;
		}

		if (menu.min.y < screen.min.y + border)
		{
			translation.y += (screen.min.y - menu.min.y) + border;
		}

		if (menu.max.y > screen.max.y - border)
		{
			translation.y += (screen.max.y - menu.max.y) - border;
		}

		rect.anchoredPosition += translation;
	}
}
