/*
 * Shows a native Android alert dialog whose texts come from localization keys and whose buttons,
 * chosen by AlertConfig, run C# callbacks. ShowAlert stores the callbacks and has the current
 * activity build and show the dialog on the Android UI thread. Button clicks arrive on a Java
 * thread, so each listener only stores a pending action. Update then runs that action on the Unity
 * main thread, where it calls the matching callback and destroys this component.
 */
using UnityEngine;

public class AlertBox : MonoBehaviour 
{	
	public enum AlertType
	{	
		NEUTRAL = 0,
		POSITIVE_NEGATIVE = 1,
		POSITIVE_NEGATIVE_NEUTRAL = 2
	};

	public string MessageID = "Message";
	public string TitleID = "Title";
	public string PositiveButtonTextID = "Yes";
	public string NegativeButtonTextID = "No";
	public string NeutralButtonTextID = "OK";
	public AlertType AlertConfig;
	
	private System.Action m_positiveCallback;
	private System.Action m_negativeCallback;
	private System.Action m_neutralCallback;
	/// <summary>
	/// Handoff slot between the Java click thread and Update, made volatile so the main thread sees
	/// the write. It holds one action, so only the latest click before the next Update is kept.
	/// </summary>
	private volatile System.Action m_pendingClick;
	
	private void Awake()
	{
		// Keeps the object alive across scene loads, so a pending click is still handled.
		DontDestroyOnLoad(gameObject);
	}
	
	private void Update()
	{
		// The slot is read once into a local and cleared before the call, so each stored action
		// runs only once.
		System.Action pending = m_pendingClick;
		if (pending != null)
		{
			m_pendingClick = null;
			pending();
		}
	}
	
	public void ShowAlert(System.Action positiveCB, System.Action negativeCB, System.Action neutralCB)
	{
		CreateAlert(positiveCB, negativeCB, neutralCB);
	}
	
	public void ShowAlert(System.Action positiveCB, System.Action negativeCB)
	{
		CreateAlert(positiveCB, negativeCB, null);
	}
	
	public void ShowAlert(System.Action neutralCB)
	{
		CreateAlert(null, null, neutralCB);
	}

	/// <summary>
	/// The three listener classes differ only in which callback they run. Each implements
	/// DialogInterface.OnClickListener through the proxy, and Java finds onClick by its name.
	/// </summary>
	private class PositiveButtonListener : AndroidJavaProxy {
		private AlertBox m_dialog;
		public PositiveButtonListener(AlertBox d) : base ("android.content.DialogInterface$OnClickListener") {
			m_dialog = d;
		}
		
		public void onClick(AndroidJavaObject obj, int value){
			Debug.Log("positive button");
			// This runs on a Java thread, so the work is stored for Update rather than done here.
			m_dialog.m_pendingClick = () => {
				if (m_dialog.m_positiveCallback != null)
					m_dialog.m_positiveCallback();
				Destroy(m_dialog);
			};
		}
	}
	
	private class NegativeButtonListener : AndroidJavaProxy {
		private AlertBox m_dialog;
		public NegativeButtonListener(AlertBox d) : base ("android.content.DialogInterface$OnClickListener") {
			m_dialog = d;
		}
		
		public void onClick(AndroidJavaObject obj, int value){
			Debug.Log("negative button");
			m_dialog.m_pendingClick = () => {
				if (m_dialog.m_negativeCallback != null)
					m_dialog.m_negativeCallback();
				Destroy(m_dialog);
			};
		}
	}
	
	private class NeutralButtonListener : AndroidJavaProxy {
		private AlertBox m_dialog;
		public NeutralButtonListener(AlertBox d) : base ("android.content.DialogInterface$OnClickListener") {
			m_dialog = d;
		}
		
		public void onClick(AndroidJavaObject obj, int value){
			Debug.Log("neutral button");
			m_dialog.m_pendingClick = () => {
				if (m_dialog.m_neutralCallback != null)
					m_dialog.m_neutralCallback();
				Destroy(m_dialog);
			};
		}
	}
	
	private void CreateAlert(System.Action positiveCB, System.Action negativeCB, System.Action neutralCB)
	{
		// Strings are resolved on the calling thread before the hop to the UI thread, and the
		// lambda captures them.
		string message = Singleton<Localization>.Instance.Get(MessageID);
		string title = Singleton<Localization>.Instance.Get(TitleID);
		string positiveButton = Singleton<Localization>.Instance.Get(PositiveButtonTextID);
		string negativeButton = Singleton<Localization>.Instance.Get(NegativeButtonTextID);
		string neutralButton = Singleton<Localization>.Instance.Get(NeutralButtonTextID);

		m_positiveCallback = positiveCB;
		m_negativeCallback = negativeCB;
		m_neutralCallback = neutralCB;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		// Android dialogs must be built on its UI thread, hence runOnUiThread; the code below runs
		// later, after CreateAlert has returned.
		activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
			AndroidJavaObject builder = new AndroidJavaObject("android/app/AlertDialog$Builder", activity);
			builder.Call<AndroidJavaObject> ("setMessage", message);
			// A non-cancelable dialog ignores back presses and outside taps, so it closes through
			// a button.
			builder.Call<AndroidJavaObject> ("setCancelable", false);
			
			// An empty or missing localized title leaves the dialog without a title.
			if (!string.IsNullOrEmpty(title))
				builder.Call<AndroidJavaObject>("setTitle", title);

			// A callback for a button not shown is stored but never run. For example, NEUTRAL with
			// ShowAlert(pos, neg) shows only the neutral button, whose callback is null, so
			// clicking it just destroys the component.
			switch (AlertConfig)
			{
			case AlertType.NEUTRAL:
				builder.Call<AndroidJavaObject>("setNeutralButton", neutralButton, new NeutralButtonListener(this));
				break;
				
			case AlertType.POSITIVE_NEGATIVE:
				builder.Call<AndroidJavaObject>("setPositiveButton", positiveButton, new PositiveButtonListener(this));
				builder.Call<AndroidJavaObject>("setNegativeButton", negativeButton, new NegativeButtonListener(this));
				break;
				
			case AlertType.POSITIVE_NEGATIVE_NEUTRAL:
				builder.Call<AndroidJavaObject>("setPositiveButton", positiveButton, new PositiveButtonListener(this));
				builder.Call<AndroidJavaObject>("setNegativeButton", negativeButton, new NegativeButtonListener(this));
				builder.Call<AndroidJavaObject>("setNeutralButton", neutralButton, new NeutralButtonListener(this));
				break;
				
			default: break;
			
			}
			
			AndroidJavaObject dialog = builder.Call<AndroidJavaObject> ("create");
			dialog.Call ("show");

		}));
	}
}
