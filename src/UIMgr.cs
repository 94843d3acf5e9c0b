/*
 * Holds one static popup whose SetMsg stores and logs only the message text.
 */
using UnityEngine;

public class UIMgr {

	public static PopupMsg popupMsg = new PopupMsg ();
}

public class PopupMsg {

	public string msg;

	public void SetMsg (string msg, bool bOk, bool bCancel, string strTitle) {
		this.msg = msg;
		Debug.Log ("+++ PopupMsg: " + msg);
	}
}
