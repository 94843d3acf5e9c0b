/*
 * Links rewarded-video results to in-game rewards and runs the timers and touch checks around the
 * floating video icon. Adunion4Unity creates this component on an object named "AdVedioCallBack"
 * and registers a reward method through SetCallback when it shows an icon. handleResult runs that
 * method once when the plugin reports success. LateUpdate turns a touch on the icon into a video
 * request, blocking it for 600 seconds after the last coin reward when needIcon is set. Update
 * shows the same countdown on goldBtnText.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

 
public class AdVedioCallBack : MonoBehaviour {
	
	public static AdVedioCallBack Instance{get{return mInstance;}}

	private Action callback;

	private static AdVedioCallBack mInstance = null;

    /// <summary>
    /// Set by DoubleAtk; nothing in this class resets it.
    /// </summary>
    public  static bool isDoubleAtk = false;
    /// <summary>
    /// Starts at -600 so the 600-second cooldown has already passed at launch, and the first coin
    /// video is open at once.
    /// </summary>
    public float lastVideoTime = - 600;
    public static bool canShowCoinsIcon = true;
    /// <summary>
    /// When true, LateUpdate applies the 600-second cooldown before a touch on the icon may request
    /// a video.
    /// </summary>
    public static bool needIcon = false;

	void Awake(){		 
		Debug.Log("+++AdVedioCallBack Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            int resultCode = int.Parse(result);
            // Only code 1 runs the callback; any other code leaves it registered for the next
            // success.
            if (resultCode == 1)
            { //success						
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
            }
            
        }
    }

    public void SetCallback(Action action)
    {
        callback = action;
    }

    /// <summary>
    /// Waits on realtimeSinceStartup, not scaled time, so the delay still runs while Time.timeScale
    /// is 0. Ad "11" waits 5 seconds, any other number 0.3.
    /// </summary>
    IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");
        float showDelayDuration;
        if (adNumber == "11") // 全屏广告
        {
            showDelayDuration = 5f;
        }
        else
        {
            showDelayDuration = 0.3f;  // 不是全屏广告
        }
        float nextTime = Time.realtimeSinceStartup + showDelayDuration;
        while (Time.realtimeSinceStartup < nextTime)
        {
            yield return 0;     
        }
        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after " + showDelayDuration + " seconds");
    }

    public void ShowDelayFullScreen(string adNumber)
    {
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        // Started by name so that StopCoroutine with the same name in CancelPauseAd can stop it.
        // Cancelling first keeps at most one delayed ad pending.
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }    

    public static Text goldBtnText;

    public GameObject title;
    public void LateUpdate()
    {
        // True only on the first frame of a touch that the plugin reports inside a shown icon.
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            if (needIcon)
            {
                float dtime = (Time.realtimeSinceStartup - lastVideoTime);
                if(dtime < 600f)
                {
                    // With dtime 125.7, (int)dtime is 125 and 475 seconds remain, so mm is 7, ss
                    // is 55, and the text reads "07m:55s".
                    int mm = (600 - (int)dtime) / 60;
                    int ss = 600 - (int)dtime - mm * 60;
                    string remainTime = string.Format("{0:D2}m:{1:D2}s", mm, ss);
                    string info = "Sorry! You have to wait " + remainTime;
                    UIMgr.popupMsg.SetMsg(info, true, false, string.Empty);
                    // Returning here skips the video request while the cooldown runs.
                    return;
                }               

            }
            Adunion4Unity.Instance.ShowVideoAd("14"); // 激励视频
        }
    }

    public void Update()
    {  
        // Static and set from elsewhere; it shows mm:ss until 600 seconds have passed since the
        // last coin reward, then the free-gold label.
        if (goldBtnText != null)
        {
            float dtime = (Time.realtimeSinceStartup - lastVideoTime);
            if (dtime < 600f)
            {
                int mm = (600 - (int)dtime) / 60;
                int ss = 600 - (int)dtime - mm * 60;
                goldBtnText.text = string.Format("{0:D2}:{1:D2}", mm, ss);
            }
            else
            {
                goldBtnText.text = "Free Gold!!!";
            }
        }

        // 更换标题 
        if (title == null)
        {
            // Searched each frame until found, then left alone, so the title text is replaced once
            // per Title object.
            title = GameObject.Find("Title");
            if (title != null)
            {
                title.GetComponent<Text>().text = "Retro Pixel Defense";
            }
        }        
    }

    #region 激励视频按钮

    public void DoubleAtk()
    {
        // 使用一次立即生效
        string msg = "Congratulations! You have double ATK,Fight Now!!!";
        UIMgr.popupMsg.SetMsg(msg, true, false, string.Empty);

        // Hides the icon so the same reward cannot be claimed again from it.
        Adunion4Unity.Instance.HiddenVideoIcon();
        isDoubleAtk = true;
    }

    public void VideoCoins()
    {        
        // Gold scales by 1% per day: with nDay 50, 200000 × 1.5 gives 300000.
        int nGoldGain = Mathf.FloorToInt(200000 * (1 + Info.currentSave.nDay * 0.01f));
        PageLobby.obj.nGold += nGoldGain;
        PageLobby.obj.nGold = PageLobby.obj.nGold;

        string msg = string.Format("Congratulations! Get Video reward: Gold x {0}", nGoldGain);
        UIMgr.popupMsg.SetMsg(msg, true, false, string.Empty);  

        // Restarts the 600-second cooldown read by Update and LateUpdate.
        lastVideoTime = Time.realtimeSinceStartup;
    }

    public void VideoBlueGems()
    {
        Info.rebirth.nNewStone += 10;
        Info.rebirth.nNewMedal += 100;
        // Saved right after the change so the reward is stored before the popup shows.
        SaveManager.SaveRebirth();
        string msg = string.Format("Congratulations! Get Video reward: Rebirth Stone x {0}, Medal of Trial x {1}", 10, 100);
        UIMgr.popupMsg.SetMsg(msg, true, false, string.Empty);     
    }

    public void VideoRedGems()
    {
        Info.rebirth.nRuby += 10;
        SaveManager.SaveRebirth();
        string msg = string.Format("Congratulations! Get Video reward: Ruby x {0}", 10);
        UIMgr.popupMsg.SetMsg(msg, true, false, string.Empty);
    }

    #endregion  
}
