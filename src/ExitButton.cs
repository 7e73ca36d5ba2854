/*
 * On click, asks the nearest parent Dialogs to confirm, then fades the curtains and quits the
 * application.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
	void OnClick()
	{
		Dialogs dialogs = NGUITools.FindInParents<Dialogs>(gameObject);
		dialogs.okCancel.Show("Are you sure you want to quit?", "Yes", "No", delegate { Curtains.FadeThen(delegate {Debug.Log("Quiting this mofo");Application.Quit(); }); }, null);
	}
}
