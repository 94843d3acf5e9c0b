// Stand-in for Unity's Android player class com.unity3d.player.UnityPlayer: the activity, and
// UnitySendMessage, through which the ad and pay SDKs answer the game.
using UnityEngine;

namespace com.unity3d.player {

	public class UnityPlayer {
		public static AndroidJavaObject currentActivity = new AndroidJavaObject ("android.app.Activity");

		public static void UnitySendMessage (string objectName, string methodName, string message) {
			GameObject.Find (objectName).SendMessage (methodName, message);
		}
	}
}
