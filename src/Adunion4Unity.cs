/*
 * Wraps calls into Android Java plugins for ads, payments, dialogs and a floating video icon. The
 * lazily created singleton's Init loads the plugin classes and the current Unity activity,
 * initialises both plugins, then creates the two callback GameObjects and passes their names to
 * the plugins so results can reach AdVedioCallBack and AdPayCallback. Full-screen and banner ads
 * respect the NoAds preference set after a remove-ads purchase. ShowVideoIcon picks an icon layout
 * and registers the matching reward, and purchases map product names to pay ids by array index.
 */
using UnityEngine;

public class Adunion4Unity {

	private readonly string AndroidAdClassName = "com.sdkcall.UnityCall";

	private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";

	private readonly string AndroidPayClassName = "com.payfunc.paysdk.PayCall";

	private static Adunion4Unity mInstance = null;

	private AndroidJavaClass mAndroidAdClass = null;

	private AndroidJavaClass mAndroidPayClass = null;

	private AndroidJavaObject mActivity = null;

	/// <summary>
	/// Mirrors icon visibility so CheckInVideoIconArea can skip the plugin call while no icon is
	/// shown.
	/// </summary>
	private bool isShowVideoIcon = false;

	/// <summary>
	/// doubleReward has no case in ShowVideoIcon, so passing it does nothing.
	/// </summary>
	public enum IconType{
		doubleReward,
		doubleAtk,
		coins,
		blueGem,
		redGem,
		doubleLevelUp,
		blueGem2

	}

    public static bool needDoubleAtkIcon = false;

    /// <summary>
    /// A product's index here is the pay id sent to the plugin, and priceArr holds its price at the
    /// same index; both hold 41 entries and must stay aligned, e.g. index 27 "eRemoveAds" with
    /// "$0.99".
    /// </summary>
    private string [] productArr = { "eAutoPackage" ,"eRingPackage", "eRubyF180", "eRubyF300", "eRubyF660", "eRubyF2160", "eRubyF4200", "eRubyR90", "eRubyR150", "eRubyR330", "eRubyR1080", "eRubyR2100", "eAwakenPackage", "eRubyF12000", "eFeaturePackage", "eMagicalPackage", "eTotalPackage", "eFirst660", "eFirst1100", "eFirst2400", "eFirst8400", "eFirst18000", "eRepeat330", "eRepeat550", "eRepeat1200", "eRepeat4200", "eRepeat9000", "eRemoveAds", "eElementalPackage", "eFirst50000", "eElementalExp", "eRebirthPackage", "eRebirthExp", "eHellPackage", "eSuccubusPackage", "eHellF60", "eHellF240", "eHellF500", "eHellR30", "eHellR120", "eHellR250"};
    private string[] priceArr = { "$16.99", "$25.99", "$2.49", "$4.49", "$8.99", "$25.99", "$43.99", "$2.49", "$4.49", "$8.99", "$25.99", "$43.99", "$43.99", "$84.99", "$4.49", "$8.99", "$16.99", "$2.49", "$4.49", "$8.99", "$25.99", "$43.99", "$2.49", "$4.49", "$8.99", "$25.99", "$43.99", "$0.99", "$16.99", "$84.99", "$8.99", "$43.99 ", "$8.99", "$25.99", "$43.99", "$8.99", "$25.99", "$43.99", "$8.99", "$25.99", "$43.99" };

    #region singleton

    /// <summary>
    /// The first access runs Init, which creates GameObjects, so it must happen on Unity's main
    /// thread.
    /// </summary>
    public static Adunion4Unity Instance {
		get {
			if(mInstance==null)
			{
				mInstance = new Adunion4Unity();
				mInstance.Init();
			}
			return mInstance;
		}
	}
	
	private void Init(){
		if (null == mAndroidAdClass) {
			mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
		}
		if (null == mAndroidPayClass) {
			mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
		}		
		if (null == mActivity) {
			// The using block releases the UnityPlayer class handle once currentActivity has been
			// read.
			using(AndroidJavaClass unityPlayer = new AndroidJavaClass(UnityPlayerName))
				mActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		if (null != mAndroidAdClass && null != mActivity) {
			mAndroidAdClass.CallStatic ("init", mActivity);
		}

		if (null != mAndroidPayClass && null != mActivity) {
			mAndroidPayClass.CallStatic ("onCreate", mActivity);
		}

		// The plugin receives only the object's name, so these GameObject names must not change;
		// both callback components keep their objects alive across scenes in Awake.
		GameObject videoCallBack = new GameObject ();
		videoCallBack.name = "AdVedioCallBack";
		SetHandleName(videoCallBack.name);
		videoCallBack.AddComponent<AdVedioCallBack> ();

		GameObject payCallback = new GameObject ();
		payCallback.name = "PayCallback";
		if (null != mAndroidPayClass) {
			mAndroidPayClass.CallStatic ("setHandleName", payCallback.name);
		}
		payCallback.AddComponent<AdPayCallback> ();
	}	

	/**
	 * need call this handleName before call loadAd
	 */
	private	void SetHandleName(string name){
		mAndroidAdClass.CallStatic ("setHandleName", mActivity, name);
	}

	#endregion

	#region "show ad method"
		
	/**
	 * position :Banner position
	 * 1： Top left corner
	 * 2:  Top Center
	 * 3:  Top right corner
	 * 14:  Bottom left corner
	 * 15:  Bottom center
	 * 16:  Bottom right corner
	 */
	public void ShowBanner( string position){
		if (PlayerPrefs.GetInt ("NoAds", 0) != 0)
			return;
		Debug.Log ("+++ ShowBanner: " + position);
	}

    public void CloseBanner()
    {
		Debug.Log ("+++ CloseBanner: ");
	}

	 public void ShowFullScreenAd(string type){
		// ShowVideoAd has no such check, so rewarded videos still play after ads are removed.
		if (PlayerPrefs.GetInt ("NoAds", 0) != 0)
			return;
		Debug.Log ("+++ ShowFullScreenAd: " + type);
		mAndroidAdClass.CallStatic ("showFullAd", mActivity , type);
	}

    public void ShowVideoAd(string type)
    {
		Debug.Log ("+++ ShowVideoAd: " + type);
		mAndroidAdClass.CallStatic ("showVideo", mActivity , type);
	}

	public void MoreGame ()
	{
		Debug.Log ("+++ MoreGame: ");

	}

	public void ExitGame ()
	{
		if (null != mAndroidAdClass) {
			Debug.Log ("+++ ExitGame: ");
			mAndroidAdClass.CallStatic ("showExitDialog", mActivity,"Are you sure exit game?");
		}		
	}

	public void Toast(string msg)
	{
		Debug.Log ("+++ Show Toast:" + msg);
		mAndroidAdClass.CallStatic("showAlertDialog", msg );
	}

	#endregion

	#region pay
	
   /// <summary>
   /// 付费点击
   /// </summary>
   /// <param name="payid">Payid.</param>
   /// <param name="payStr">Pay string.</param>
	public void Pay(int payid,string payStr){
		Debug.Log ("+++ pay id: " + payid);
		Debug.Log ("+++ pay Str: " + payStr);
		if (null != mAndroidPayClass) {
			// AdPayCallback.handleResult expects the reply as "1,payid,payStr", carrying back the
			// same id and string passed here.
			mAndroidPayClass.CallStatic ("doCharge", payid,payStr);
		}
	}

    public void Pay(string productId, string payStr)
    {
        // A linear scan by product name: "eRemoveAds" sends pay id 27, and an unknown name sends
        // nothing.
        for (int i = 0; i < productArr.Length; i++)
        {
            if (productId.Equals(productArr[i]))
            {
                Pay(i, payStr);
            }
        }
    }

    public void ShowVideoRewardDlg(int gold, int coin)
    {
        // Only the message doubles the amounts, nothing is credited here: gold 150 and coin 20
        // show "Gold: 300, Cash: 40".
        string msg = string.Format("Congratulations! Get a double rewards, Gold: {0}, Cash: {1}", gold*2, coin*2);
        Toast(msg);
    }

	#endregion

	#region Video Icon

	public void ShowVideoIcon(string imgName,string position,int x, int y, int w, int h, bool animation){
		// Set before the plugin call so touch checks start with the icon.
		isShowVideoIcon = true;
		mAndroidAdClass.CallStatic ("showVideoIcon", imgName, position, x, y, w, h, animation);
	}

	public void HiddenVideoIcon(){
		isShowVideoIcon = false;
		mAndroidAdClass.CallStatic ("hiddenVideoIcon");
	}

	public void ShowVideoIcon(IconType type){
		switch (type) {
		// doubleAtk and doubleLevelUp register no callback, so a later success runs whatever
		// callback is still pending.
		case IconType.doubleAtk:
			ShowVideoIcon ("doubleatkicon", "14", 95, 95, 226, 165, true);
			break;
		case IconType.coins:
			ShowVideoIcon ("coinsicon", "14", 98, 15, 226, 165, true);
			AdVedioCallBack.Instance.SetCallback (AdVedioCallBack.Instance.VideoCoins);
			break;
		case IconType.blueGem:
			ShowVideoIcon ("bluegemicon", "14", 65, 97, 226, 165, true);
			AdVedioCallBack.Instance.SetCallback (AdVedioCallBack.Instance.VideoBlueGems);
			break;
		case IconType.redGem:
			ShowVideoIcon ("redgemicon", "14", 65, 97, 226, 165, true);
			AdVedioCallBack.Instance.SetCallback (AdVedioCallBack.Instance.VideoRedGems);
			break;
		case IconType.doubleLevelUp:
			ShowVideoIcon ("doublelevelupicon", "14", 75, 102, 226, 165, true);
			break;
		case IconType.blueGem2:
			ShowVideoIcon ("bluegemicon", "14", 62, 105, 226, 165, true);
			AdVedioCallBack.Instance.SetCallback (AdVedioCallBack.Instance.VideoBlueGems);
			break;

		}
			
	}

	public bool CheckInVideoIconArea(){
		if (!isShowVideoIcon)
			return false;
		// Only touch 0 in its Began phase counts, so a held finger is checked once. The plugin
		// decides the hit from Unity's screen coordinates.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)   
		{  
				float x = Input.GetTouch(0).position.x;
				float y = Input.GetTouch(0).position.y;
				bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick",x,y);
				Debug.Log ("+++ CheckInVideoIconArea : x: " + x + " y: " + y+ "flag: " + flag);
				return flag;
		}
		return false;
	}

	#endregion

	/// <summary>
	/// Same index as productArr; an unknown id returns "Error".
	/// </summary>
	public string GetFakePrice(string productId){
		for (int i = 0; i < productArr.Length; i++) {
			if (productId.Equals (productArr [i])) {
				return priceArr[i];
			}
		}
		return "Error";
	}

}
