/*
 * Runs the launch splash sequence. On Android it first waits for the main OBB expansion file,
 * downloading it if absent, then shows the first splash, loads and instantiates the Bootstrap
 * prefab asynchronously, and blocks AppController scene activation. Each frame, Update fills the
 * progress bar from Bootstrap and scene-load progress and picks a localized status, plus an error
 * dialog for failure states. A click on the first splash switches to the title splash, which
 * allows loading and starts a countdown that finally allows activation. A click on the title
 * splash shortens that countdown through the shared m_titleWait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Splashes : MonoBehaviour
{
	public GameObject m_splashCytavik;
	public GameObject m_splashTitle;
	public RawImage m_splashTitleImage;
	public Progressbar m_progressBar;

	public GameObject m_dialog;
	public TextLocalizer m_dialogTitle;
	public TextLocalizer m_dialogText;

	/// <summary>
	/// Seconds the title splash stays before activation is allowed; TitleSplashDelay counts it down
	/// and OnClick zeroes it.
	/// </summary>
	private float m_titleWait = 1.0f;

	private void Awake()
	{
		QualityOptions.Apply();

		this.m_splashTitleImage.texture = LoadingScreen.LoadTextureFromStreamingAssets("loading/Splash");
	}

	// Use this for initialization
	private IEnumerator Start ()
	{
		this.m_splashCytavik.SetActive(false);
		this.m_splashTitle.SetActive(false);

		// Make sure we can download the OBB, if we're on android
		if (GooglePlayDownloader.RunningOnAndroid())
		{
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			// Without an expansion path the coroutine ends here, so both splashes stay hidden and
			// Bootstrap is never loaded.
			if (expPath != null)
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
				if (mainPath == null)
				{
					Debug.Log("OBB file missing. Starting download...");
					GooglePlayDownloader.FetchOBB();
				}
				// Polls once per frame until the main OBB exists, whether it was already present
				// or is still downloading.
				while (GooglePlayDownloader.GetMainOBBPath(expPath) == null)
				{
					yield return null;
				}
			}
			else
			{
				yield break;
			}
		}

		this.m_splashCytavik.SetActive(true);

		var bootstrapQuery = Resources.LoadAsync("prefabs/Bootstrap");
		while (!bootstrapQuery.isDone)
			yield return null;
		Instantiate(bootstrapQuery.asset as GameObject);

		// This might take a while, and we want to block the
		// game from transitioning to the next level just yet.
		AppController.Instance.AllowActivation = false;
		// Loading stays blocked unless the title splash is already showing; activation waits for TitleSplashDelay.
		AppController.Instance.AllowLoading = this.m_splashTitle.activeSelf;
	}

	private void Update()
	{
		if (Bootstrap.Instance == null)
			return;

		float bootstrapProgress = Mathf.Lerp(0f, 0.25f, Bootstrap.Instance.Progress);
		// Bootstrap fills the first quarter and scene loading the other three. For example, load
		// progress 0.45 gives 0.45 / 0.9 = 0.5, which becomes 0.375; with bootstrap at 1.0 giving
		// 0.25, the bar shows 0.625. Lerp clamps its factor, so the total never exceeds 1.0.
		float loadingProgress = Mathf.Lerp(0f, 0.75f, AppController.Instance.SceneLoadProgress() / 0.9f);
		float progress = bootstrapProgress + loadingProgress;

		this.m_progressBar.Value = progress;

		switch (Bootstrap.Instance.Status)
		{
			case Bootstrap.State.INITIAL:
			case Bootstrap.State.LOADING_DATA:
				this.m_progressBar.Status = Localization.Instance.Get("SPLASH_STATUS_INITIAL");
				this.m_dialog.SetActive(false);
				break;
			case Bootstrap.State.LOGGING_HATCH:
				this.m_progressBar.Status = Localization.Instance.Get("SPLASH_STATUS_LOGGING_IN");
				this.m_dialog.SetActive(false);
				break;
			case Bootstrap.State.CONNECTING_REALTIME:
				this.m_progressBar.Status = Localization.Instance.Get("SPLASH_STATUS_CONNECTING");
				this.m_dialog.SetActive(false);
				break;
			case Bootstrap.State.DONE:
				if (AppController.Instance.SceneLoadProgress() < 1.0f)
					this.m_progressBar.Status = Localization.Instance.Get("SPLASH_STATUS_LOADING_LEVEL");
				else
					this.m_progressBar.Status = Localization.Instance.Get("SPLASH_STATUS_DONE");
				this.m_dialog.SetActive(false);
				break;
			case Bootstrap.State.ERROR_TOO_OLD:
				this.m_progressBar.Status = Localization.Instance.Get("SPLASH_STATUS_ERROR");
				// The error dialog appears only once the title splash is active; on the first
				// splash only the status text changes.
				this.m_dialog.SetActive(this.m_splashTitle.activeSelf);
				this.m_dialogTitle.TextID = "MT_ERROR_OLD_VERSION";
				this.m_dialogText.TextID = "SPLASH_ERROR_VERSION_TOO_OLD";
				break;
			case Bootstrap.State.ERROR_MAINTENANCE:
				this.m_progressBar.Status = Localization.Instance.Get("SPLASH_STATUS_ERROR");
				this.m_dialog.SetActive(this.m_splashTitle.activeSelf);
				this.m_dialogTitle.TextID = "MT_ERROR";
				this.m_dialogText.TextID = "SPLASH_ERROR_MAINTENANCE";
				break;
			case Bootstrap.State.ERROR:
				this.m_progressBar.Status = Localization.Instance.Get("SPLASH_STATUS_ERROR");
				this.m_dialog.SetActive(this.m_splashTitle.activeSelf);
				this.m_dialogTitle.TextID = "MT_ERROR";
				this.m_dialogText.TextID = "SPLASH_ERROR_CONNECTION";
				break;
		}
	}

	public void GoToTitleSplash()
	{
		this.m_splashCytavik.SetActive(false);
		this.m_splashTitle.SetActive(true);
		// If AppController is missing, AllowLoading is not set here, but Start later sets it from
		// m_splashTitle.activeSelf, which is now true.
		if (AppController.Instance != null)
			AppController.Instance.AllowLoading = true;

		StartCoroutine(TitleSplashDelay());
	}

	private IEnumerator TitleSplashDelay()
	{
		// Frame time is subtracted before the comparison, so a 1.0 s wait at 60 fps lasts about 60
		// frames. Once OnClick zeroes the value, the next check ends the loop.
		while ((this.m_titleWait -= Time.deltaTime) > 0f)
			yield return null;

		// Activation can only be set once AppController exists, so the coroutine keeps waiting if
		// the countdown finishes first.
		while (AppController.Instance == null)
			yield return null;

		AppController.Instance.AllowActivation = true;
	}

	public void OnClick()
	{
		// A first click moves to the title splash and a second skips the remaining wait. Clicks
		// while neither splash is active, as during the OBB wait, do nothing.
		if (this.m_splashCytavik.activeSelf)
		{
			GoToTitleSplash();
		}
		else if (this.m_splashTitle.activeSelf)
		{
			this.m_titleWait = 0.0f;
		}
	}
}
