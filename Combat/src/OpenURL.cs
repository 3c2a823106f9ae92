/*
 * Opens links in the system handler, with forum links delegated to Bootstrap.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour
{
	public void Open(string url)
	{
		// The argument is first looked up as a config key; if nothing is found, the argument
		// itself is used as the URL.
		Application.OpenURL(StaticData.GetConfigStringOrDefault(url, url));
	}

	public void GoToForums()
	{
		SingletonPersistentBehaviour<Bootstrap>.Instance.OpenForumLink();
	}
}
