/*
 * Shows a maintenance notice window and keeps its countdown current. Show stores the message
 * statically, spawns the prefab under the topmost canvas and starts a coroutine that refreshes the
 * texts every second. IsLockdown reads that same static message, which OnDestroy clears.
 */
using UnityEngine;
using System.Collections;
using Ocean.Proto;
using Resources = UnityEngine.Resources;
public class ServerMaintenance : MonoBehaviour
{
	public TextLocalizer m_description;
	public TextLocalizer m_duration;
	static Ocean.Proto.ServerMaintenance m_msg;

	void OnDestroy()
	{
		m_msg = null;
	}

	public static void Show(Ocean.Proto.ServerMaintenance msg)
	{
		m_msg = msg;
		GameObject window = Instantiate(Resources.Load<GameObject>("prefabs/ServerMaintenance"));
		var behavior = window.GetComponent<ServerMaintenance>();
		behavior.Prepare();
		behavior.StartCoroutine(behavior.CoUpdate());
		window.transform.SetParent(GameObject.FindGameObjectWithTag("TopmostCanvas").transform, false);
	}

	void Prepare()
	{
		m_description.TextID = m_msg.message_id;
		// Seconds until the shutdown frame, clamped at zero so a passed shutdown shows 0.
		float timeToDowntime = Mathf.Max(0, SingletonPersistentBehaviour<RealtimeConnection>.Instance.MakeFrame(m_msg.shutdown_frame_id).Time - SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame.Time);
		m_description.SetArguments(ShopController.DurationToString((int)timeToDowntime));
		m_duration.gameObject.SetActive(m_msg.estimated_downtimeSpecified);
		m_duration.SetArguments(ShopController.DurationToString((int)m_msg.estimated_downtime));
	}

	public static bool IsLockdown()
	{
		// True only while a message is stored and its lockdown frame id is below the current frame
		// id.
		return m_msg != null && m_msg.lockdown_frame_id < SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame.Id;
	}

	IEnumerator CoUpdate()
	{
		while (true)
		{
			Prepare();
			yield return new WaitForSeconds(1f);
		}
	}
}
