// The start: does the host's part, the objects of the game's scene and the frames, and shows what the
// player sees.
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Program {

	static void Main () {
		new GameObject { name = "Title" }.AddComponent<Text> ();
		new GameObject { name = "PageLobby" }.AddComponent<PageLobby> ();

		Adunion4Unity ad = Adunion4Unity.Instance;
		ad.ShowVideoIcon (Adunion4Unity.IconType.coins);
		Host.Frame (new Touch { phase = TouchPhase.Began, position = new Vector2 (150, 80) });
		float end = Time.realtimeSinceStartup + 1f;
		while (Time.realtimeSinceStartup < end) {
			Host.Frame ();
			Thread.Sleep (16);
		}
		Debug.Log ("Title: " + GameObject.Find ("Title").GetComponent<Text> ().text);
		Debug.Log ("Gold: " + PageLobby.obj.nGold);
		Debug.Log ("Popup: " + UIMgr.popupMsg.msg);

		ad.Pay ("eRemoveAds", "remove ads");
		ad.ExitGame ();
	}
}
