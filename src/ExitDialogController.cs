/*
 * Exit confirmation dialog: the back button hides it through the inherited hide routine, and the
 * exit button quits the application.
 */
using UnityEngine;

public class ExitDialogController : CommonAnimationDialog {

	// Use this for initialization
	void Start () {
		
	}
	
	public void OnBackPressed() {
		OnHideDialog();
	}
	
	public void OnExitButtonPressed() {
		Application.Quit();
	}
}
