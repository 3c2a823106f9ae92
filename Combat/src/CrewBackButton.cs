/*
 * Decides what the back button on the crew view does. It shows a one-button dialog instead of
 * leaving while a crew row has an unactivated talent, or while the hub tutorial is running and
 * crew level 1 is zero. Only when neither holds does it hide m_view.
 */
using UnityEngine;

public class CrewBackButton : BackButton
{
	public GameObject m_view;

	public void OnClick()
	{
		// The talent check comes first, so a pending talent is reported even during the tutorial.
		CrewRow row = CrewController.HasUnactivatedTalents();
		if (row != null)
		{
			ConfirmationDialog dialog = ConfirmationDialog.Create();
			dialog.SetText("TUTORIAL_HUB_PICK_A_TALENT", Singleton<Localization>.Instance.Get(row.Name));
			dialog.SetButtonText("MB_OK");
			dialog.SetOk(delegate()
			{
				SingletonBehaviour<DialogManager>.Instance.CloseCurrent();
			});
			dialog.Show();
		}
		else if (HubTutorialFlow.CurrentState != HubTutorialFlow.State.Inactive && CrewController.GetLevel(1) == 0)
		{
			ConfirmationDialog dialog = ConfirmationDialog.Create();
			dialog.SetText("TUTORIAL_HUB_HIRE_CANNONEER");
			dialog.SetButtonText("MB_OK");
			dialog.SetOk(delegate()
			{
				SingletonBehaviour<DialogManager>.Instance.CloseCurrent();
			});
			dialog.Show();
		}
		else
			m_view.SetActive(false);
	}
}
