/*
 * Dialog whose OK button closes it and opens the in-app purchase shop dialog.
 */
using UnityEngine;

public class OutOfPearlsDialog : Dialog {
	
	public static OutOfPearlsDialog Create() {
		return GetInstance<OutOfPearlsDialog>(SingletonBehaviour<DialogAssets>.Instance.OutOfPearlsDialog);
	}
	
	public void OkClicked() {
		Pop();
		IAPShopDialog.Create().Show();
	}
}
