/*
 * Shows the account GUID as the argument of this object's localized text.
 */
using UnityEngine;

public class AccountID : MonoBehaviour
{
	private void Start()
	{
		GetComponent<TextLocalizer>().SetArguments(Bootstrap.AccountGUID);

	}
}
