// Stand-in for the Android ad SDK com.sdkcall.UnityCall: an ad service, not rebuilt. It prints what it
// would show and answers a played video with "1" through UnityPlayer.UnitySendMessage.
using System;
using UnityEngine;
using com.unity3d.player;

namespace com.sdkcall {

	public class UnityCall {
		private static string handleName;
		private static bool iconShown = false;
		private static int iconX, iconY, iconW, iconH;

		public static void init (AndroidJavaObject activity) {
			Console.WriteLine ("UnityCall init");
		}

		public static void setHandleName (AndroidJavaObject activity, string name) {
			handleName = name;
		}

		public static void showFullAd (AndroidJavaObject activity, string type) {
			Console.WriteLine ("UnityCall showFullAd: " + type);
		}

		public static void showVideo (AndroidJavaObject activity, string type) {
			Console.WriteLine ("UnityCall showVideo: " + type);
			UnityPlayer.UnitySendMessage (handleName, "handleResult", "1");
		}

		public static void showExitDialog (AndroidJavaObject activity, string msg) {
			Console.WriteLine ("UnityCall showExitDialog: " + msg);
		}

		public static void showAlertDialog (string msg) {
			Console.WriteLine ("UnityCall showAlertDialog: " + msg);
		}

		// x, y, w, h from the screen's bottom-left corner (position "14")
		public static void showVideoIcon (string imgName, string position, int x, int y, int w, int h, bool animation) {
			Console.WriteLine ("UnityCall showVideoIcon: " + imgName);
			iconShown = true;
			iconX = x;
			iconY = y;
			iconW = w;
			iconH = h;
		}

		public static void hiddenVideoIcon () {
			Console.WriteLine ("UnityCall hiddenVideoIcon");
			iconShown = false;
		}

		public static bool checkVideoIconClick (float x, float y) {
			return iconShown && x >= iconX && x < iconX + iconW && y >= iconY && y < iconY + iconH;
		}
	}
}
