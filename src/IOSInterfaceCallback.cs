/*
 * Receives iOS transaction and restoration results as single string arguments on a MonoBehaviour,
 * logs each, and for cancel, failure and restoration outcomes shows a common tips dialog through
 * zooGame.
 */
using zoo;
using UnityEngine;

public class IOSInterfaceCallback : MonoBehaviour {
	public IOSInterfaceCallback() {

	}
	
	/// <summary>
	/// A completed transaction only logs, with an extra line when the parameter is null or empty;
	/// no dialog is shown.
	/// </summary>
	public void OnTransactionCompleted(string parameter){
		Debug.Log ("OnTransactionCompleted ========>" + parameter);
	
		if (string.IsNullOrEmpty (parameter)) {
			Debug.Log ("OnTransactionCompleted paramter is null ===========>");
		}
	}

	public void OnTransactionCancelled(string paramter) {
		Debug.Log ("OnTransactionCancelled=========>" + paramter);
		zooGame.Instance.ShowCommonDialog(new CommonTipsData("提示","交易取消"));
	}

	public void OnTransactionFailed(string parameter) {
		Debug.Log ("OnTransactionFailed===========>" + parameter);
		zooGame.Instance.ShowCommonDialog(new CommonTipsData("提示","交易失败"));
	}

	public void OnRestorationCompleted(string parameter) {
		Debug.Log ("OnRestoractionCompleted=========>" + parameter);
		zooGame.Instance.ShowCommonDialog(new CommonTipsData("提示","重置交易完成"));
	}

	public void OnRestorationFailed(string paramter) {
		Debug.Log ("OnResorationFailed========>" + paramter);
		zooGame.Instance.ShowCommonDialog(new CommonTipsData("提示","重置交易失败"));
	}
}
