/*
 * Receives purchase results from the Android pay plugin, which Adunion4Unity gives this object's
 * name. It records ad removal and passes the purchase string to a one-shot callback registered
 * through SetCallback. Awake stores the singleton and keeps the object across scene loads.
 */
using UnityEngine;
using System;

 
public class AdPayCallback : MonoBehaviour {	
 
	public static AdPayCallback Instance{get{return mInstance;}}

    private Action<string> callback_Str ;

	private static AdPayCallback mInstance = null;

	void Awake(){		 
		Debug.Log("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The result is comma-separated as status, pay id, pay string, and only status "1" acts:
	/// "1,27,abc" sets NoAds and passes "abc" to the callback.
	/// </summary>
	public void handleResult(string result){
		Debug.Log("+++AdPayCallback handleResult: " + result );
		if(!string.IsNullOrEmpty(result)){
			string[]sResults = result.Split(',');
			if(sResults[0].Equals("1")){ //success
				Debug.Log("+++AdPayCallback payid : " + sResults[1]);      
				Debug.Log("+++AdPayCallback payStr : " + sResults[2]); 

                CheckADFree(int.Parse(sResults[1]));

                if (callback_Str != null)
                {
                    callback_Str(sResults[2]);
                    // Cleared after one use so a later success cannot run the same handler again.
                    callback_Str = null;
                }

            }
		}
	}

    public void SetCallback(Action<string> action)
    {
        callback_Str = action;
    }

    public void CheckADFree(int payID)
    {
        // 27 is the index of "eRemoveAds" in Adunion4Unity's productArr, which Pay(string, string)
        // sends as the pay id. ShowBanner and ShowFullScreenAd return early once NoAds is nonzero.
        if (payID == 27) // eRemoveAds
            PlayerPrefs.SetInt("NoAds", 1);
    }
}
