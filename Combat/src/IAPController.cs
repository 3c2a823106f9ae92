/*
 * Runs an in-app purchase service through three setup stages (initialize, fetch catalog, fetch
 * wallet), then lets callers buy products and restore purchases. A coroutine started once
 * bootstrap finishes sets the shared static State and polls it every frame, while the service's
 * success and error callbacks move it out of each PROCESSING value; any failure drops State back
 * to UNINITIALISED. Purchase progress callbacks map the store's status onto PurchaseState, and
 * succeeded, refunded or restored purchases send an InAppPurchase message over the realtime
 * connection. The server's InAppPurchaseSucceeded reply plays an optional audio event and sets
 * PurchaseState to RT_COMPLETE.
 */
using System.Collections;
using System.Collections.Generic;
using Fabric;
using Ocean.Proto;
using Rcs;
using Rcs.Payment;
using UnityEngine;

public class IAPController : SingletonPersistentBehaviour<IAPController>
{
	/// <summary>
	/// Outcome of the latest purchase, for callers to poll after Buy; the RT_ values track the
	/// server round trip that follows the store's answer.
	/// </summary>
	public enum PurchaseStatus
	{
		IDLE,
		DISABLED,
		PROCESSING,
		CANCELLED,
		SUCCEEDED,
		WAITING,
		PENDING,
		FAILED,
		RT_PROCESSING,
		RT_COMPLETE
	}

	/// <summary>
	/// CoInit moves through these in declared order, and each PROCESSING value is left only when a
	/// service callback sets the matching DONE or ERROR value.
	/// </summary>
	public enum Status
	{
		UNINITIALISED,
		INIT_PROCESSING,
		INIT_DONE,
		INIT_ERROR,
		CATALOG_PROCESSING,
		CATALOG_DONE,
		CATALOG_ERROR,
		WALLET_PROCESSING,
		WALLET_DONE,
		WALLET_ERROR,
		READY
	}

	private static ServicePayment sm_payment;

	/// <summary>
	/// Static, so a later CoInit run skips a catalog fetch that already finished; CoInit clears it
	/// after a fresh initialize so the catalog is fetched again.
	/// </summary>
	private static bool sm_catalogFetched;

	/// <summary>
	/// Set once the wallet fetch finishes, so later CoInit runs skip that stage.
	/// </summary>
	private static bool sm_walletFetched;

	public static IAPController.Status State
	{
		get;
		set;
	}

	public static IAPController.PurchaseStatus PurchaseState
	{
		get;
		set;
	}

	/// <summary>
	/// Waits for Bootstrap because sm_payment is taken from Bootstrap's service manager in CoInit.
	/// </summary>
	private IEnumerator Start()
	{
		while (Bootstrap.Instance.Status != Bootstrap.State.DONE)
		{
			yield return null;
		}
		RealtimeConnection.AddListener<InAppPurchaseSucceeded>(OnInAppPurchaseSucceeded);
		DebugMenu.AddAction(this, "Restore purchases", delegate
		{
			IAPController.RestorePurchases();
		});
		StartCoroutine(CoInit());
	}

	/// <summary>
	/// Removes the realtime listener that Start registered for this object.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		RealtimeConnection.RemoveListenersForTarget(this);
	}

	public static CatalogProducts GetCatalog()
	{
		return sm_payment.GetCatalog();
	}

	public static bool IsEnabled()
	{
		return sm_payment.IsEnabled();
	}

	/// <summary>
	/// Before READY the purchase is refused, and PurchaseState becomes DISABLED if the service is
	/// turned off, otherwise FAILED.
	/// </summary>
	public static void Buy(Rcs.Payment.Product product)
	{
		if (State != Status.READY)
		{
			UnityEngine.Debug.LogError("Buy called before IAPController was in READY state");
			PurchaseState = ((!sm_payment.IsEnabled()) ? PurchaseStatus.DISABLED : PurchaseStatus.FAILED);
			return;
		}
		PurchaseState = PurchaseStatus.PROCESSING;
		// A nonzero ErrorStatus means the request was not started; otherwise PurchaseState keeps
		// changing in OnProgress, because OnPurchaseSuccess and OnPurchaseError only log.
		ErrorStatus errorStatus = sm_payment.PurchaseProduct(product, OnPurchaseSuccess, OnPurchaseError);
		if (errorStatus != 0)
		{
			PurchaseState = ((!sm_payment.IsEnabled()) ? PurchaseStatus.DISABLED : PurchaseStatus.FAILED);
		}
	}

	/// <summary>
	/// Does nothing unless State is READY; results arrive through OnRestoreSuccess, OnRestoreError
	/// and OnProgress.
	/// </summary>
	public static void RestorePurchases()
	{
		if (State == Status.READY)
		{
			sm_payment.RestorePurchases(OnRestoreSuccess, OnRestoreError, OnProgress);
		}
	}

	/// <summary>
	/// Each stage sets its PROCESSING value, starts the service call, yields until a callback
	/// changes State, and drops to UNINITIALISED on a nonzero return code or an ERROR value.
	/// </summary>
	private IEnumerator CoInit()
	{
		State = Status.INIT_PROCESSING;
		if (sm_payment == null)
		{
			sm_payment = Bootstrap.Instance.SkynestServiceManager.GetServicePayment();
		}
		if (!sm_payment.IsInitialized())
		{
			State = Status.INIT_PROCESSING;
			ErrorStatus rc = sm_payment.Initialize(OnInitSuccess, OnInitError, OnProgress);
			if (rc != 0)
			{
				UnityEngine.Debug.LogError("Payment Initialize failed with error: " + rc);
				State = Status.UNINITIALISED;
				yield break;
			}
			// OnInitSuccess or OnInitError ends this wait by changing State.
			while (State == Status.INIT_PROCESSING)
			{
				yield return null;
			}
			if (State == Status.INIT_ERROR)
			{
				State = Status.UNINITIALISED;
				yield break;
			}
			// A fresh initialize forces the catalog to be fetched again even if an earlier run
			// fetched it.
			sm_catalogFetched = false;
		}
		else
		{
			State = Status.INIT_DONE;
		}
		if (!sm_catalogFetched)
		{
			State = Status.CATALOG_PROCESSING;
			ErrorStatus rc = sm_payment.FetchCatalog(OnFetchCatalogSuccess, OnFetchCatalogError);
			if (rc != 0)
			{
				UnityEngine.Debug.LogError("Payment FetchCatalog failed with error: " + rc);
				State = Status.UNINITIALISED;
				yield break;
			}
			while (State == Status.CATALOG_PROCESSING)
			{
				yield return null;
			}
			if (State == Status.CATALOG_ERROR)
			{
				State = Status.UNINITIALISED;
				yield break;
			}
			sm_catalogFetched = true;
		}
		else
		{
			State = Status.CATALOG_DONE;
		}
		if (!sm_walletFetched)
		{
			State = Status.WALLET_PROCESSING;
			ErrorStatus rc = sm_payment.FetchWallet(OnFetchWalletSuccess, OnFetchWalletError);
			if (rc != 0)
			{
				UnityEngine.Debug.LogError("Payment FetchWallet failed with error: " + rc);
				State = Status.UNINITIALISED;
				yield break;
			}
			while (State == Status.WALLET_PROCESSING)
			{
				yield return null;
			}
			if (State == Status.WALLET_ERROR)
			{
				State = Status.UNINITIALISED;
				yield break;
			}
			// Vouchers already present in the wallet are reported to the server at startup.
			if (sm_payment.GetVouchers().Count > 0)
			{
				InformServerAboutPurchase();
			}
			sm_walletFetched = true;
		}
		else
		{
			State = Status.WALLET_DONE;
		}
		State = Status.READY;
	}

	/// <summary>
	/// Sets RT_PROCESSING until OnInAppPurchaseSucceeded sets RT_COMPLETE. A provider name other
	/// than the three listed leaves provider at its default value.
	/// </summary>
	private static void InformServerAboutPurchase()
	{
		PurchaseState = PurchaseStatus.RT_PROCESSING;
		InAppPurchase inAppPurchase = new InAppPurchase();
		string providerName = sm_payment.GetProviderName();
		switch (providerName)
		{
		case "Simulator":
			inAppPurchase.provider = InAppPurchase.Provider.SIMULATOR;
			break;
		case "iOSStore":
			inAppPurchase.provider = InAppPurchase.Provider.APPLE;
			break;
		case "GooglePlay":
			inAppPurchase.provider = InAppPurchase.Provider.GOOGLE;
			break;
		}
		RealtimeConnection.Send(inAppPurchase);
	}

	private static void OnInitSuccess(string providerName)
	{
		UnityEngine.Debug.Log("OnInitSuccess, providerName: " + providerName);
		State = Status.INIT_DONE;
	}

	private static void OnInitError(int status, string errorMessage)
	{
		UnityEngine.Debug.Log("OnInitError, status: " + status + " errorMessage: " + errorMessage);
		State = Status.INIT_ERROR;
	}

	private static void OnFetchCatalogSuccess(string providerName)
	{
		UnityEngine.Debug.Log("OnFetchCatalogSuccess, providerName: " + providerName);
		State = Status.CATALOG_DONE;
	}

	private static void OnFetchCatalogError(int status, string errorMessage)
	{
		UnityEngine.Debug.Log("OnFetchCatalogError, status: " + status + " errorMessage: " + errorMessage);
		State = Status.CATALOG_ERROR;
	}

	private static void OnFetchWalletSuccess(string providerName)
	{
		UnityEngine.Debug.Log("OnFetchWalletSuccess, providerName: " + providerName);
		State = Status.WALLET_DONE;
	}

	private static void OnFetchWalletError(int status, string errorMessage)
	{
		UnityEngine.Debug.Log("OnFetchWalletError, status: " + status + " errorMessage: " + errorMessage);
		State = Status.WALLET_ERROR;
	}

	/// <summary>
	/// Updates that arrive before the service is initialized are logged and then ignored.
	/// </summary>
	private static void OnProgress(Info purchase)
	{
		UnityEngine.Debug.Log("OnProgress, status: " + purchase.GetStatus());
		if (!sm_payment.IsInitialized())
		{
			return;
		}
		switch (purchase.GetStatus())
		{
		case Info.PurchaseStatus.PurchaseUnspecified:
			PurchaseState = PurchaseStatus.CANCELLED;
			break;
		// Succeeded, refunded and restored purchases are all reported to the server rather than
		// setting a final state here.
		case Info.PurchaseStatus.PurchaseSucceeded:
			InformServerAboutPurchase();
			break;
		case Info.PurchaseStatus.PurchaseFailed:
			PurchaseState = ((!sm_payment.IsEnabled()) ? PurchaseStatus.DISABLED : PurchaseStatus.FAILED);
			break;
		case Info.PurchaseStatus.PurchaseCanceled:
			PurchaseState = PurchaseStatus.CANCELLED;
			break;
		case Info.PurchaseStatus.PurchasePending:
			PurchaseState = PurchaseStatus.PENDING;
			break;
		case Info.PurchaseStatus.PurchaseRefunded:
			InformServerAboutPurchase();
			break;
		case Info.PurchaseStatus.PurchaseRestored:
			InformServerAboutPurchase();
			break;
		case Info.PurchaseStatus.PurchaseWaiting:
			PurchaseState = PurchaseStatus.WAITING;
			break;
		// Any status not listed is treated as a cancellation.
		default:
			PurchaseState = PurchaseStatus.CANCELLED;
			break;
		}
	}

	private static void OnPurchaseSuccess(Info purchase)
	{
		UnityEngine.Debug.Log("OnPurchaseSuccess, status: " + purchase.GetStatus());
	}

	private static void OnPurchaseError(int status, Info purchase)
	{
		UnityEngine.Debug.Log("OnPurchaseError, status: " + purchase.GetStatus());
	}

	/// <summary>
	/// A successful restore is reported to the server in the same way as a purchase.
	/// </summary>
	private static void OnRestoreSuccess(string providerName)
	{
		UnityEngine.Debug.Log("OnRestoreSuccess, providerName: " + providerName);
		InformServerAboutPurchase();
	}

	private static void OnRestoreError(int status, string errorMessage)
	{
		UnityEngine.Debug.Log("OnRestoreError, status: " + status + " errorMessage: " + errorMessage);
	}

	/// <summary>
	/// The sound plays only when both singletons exist and the event name is not empty;
	/// PurchaseState is set either way.
	/// </summary>
	private void OnInAppPurchaseSucceeded(InAppPurchaseSucceeded msg)
	{
		if (EventManager.Instance != null && AudioSettings.Instance != null && !string.IsNullOrEmpty(AudioSettings.Instance.IAPDoneEvent))
		{
			EventManager.Instance.PostEvent(AudioSettings.Instance.IAPDoneEvent);
		}
		PurchaseState = PurchaseStatus.RT_COMPLETE;
	}
}
