// Stand-in for the Android pay SDK com.payfunc.paysdk.PayCall: a billing service, not rebuilt. It charges
// nothing and answers unpaid, "0,payid,payStr", through UnityPlayer.UnitySendMessage; only a test's own
// call sets paid, which makes it answer "1,payid,payStr".
using System;
using UnityEngine;
using com.unity3d.player;

namespace com.payfunc.paysdk {

	public class PayCall {
		public static bool paid = false;
		private static string handleName;

		public static void onCreate (AndroidJavaObject activity) {
			Console.WriteLine ("PayCall onCreate");
		}

		public static void setHandleName (string name) {
			handleName = name;
		}

		public static void doCharge (int payid, string payStr) {
			Console.WriteLine ("PayCall doCharge: " + payid + " " + payStr + (paid ? ", paid" : ", unpaid"));
			UnityPlayer.UnitySendMessage (handleName, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
		}
	}
}
