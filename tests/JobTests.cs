using System;
using System.IO;
using System.Threading;
using Xunit;
using UnityEngine;
using UnityEngine.UI;
using com.payfunc.paysdk;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests : IDisposable {

	Adunion4Unity ad = Adunion4Unity.Instance;
	AdVedioCallBack video = AdVedioCallBack.Instance;

	public JobTests () {
		// xUnit builds a new instance for every test, but PageLobby.obj is static, so this check
		// keeps one lobby for the whole run.
		if (PageLobby.obj == null)
			new GameObject { name = "PageLobby" }.AddComponent<PageLobby> ();
	}

	/// <summary>
	/// Runs after each test, so no-ads, paid and the icon wait never carry into the next test.
	/// </summary>
	public void Dispose () {
		PlayerPrefs.SetInt ("NoAds", 0);
		PayCall.paid = false;
		AdVedioCallBack.needIcon = false;
	}

	/// <summary>
	/// The finally restores the real console even when the action throws, so later output still
	/// reaches it.
	/// </summary>
	static string Log (Action action) {
		StringWriter log = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	static Touch Tap (float x, float y, TouchPhase phase = TouchPhase.Began) {
		return new Touch { phase = phase, position = new Vector2 (x, y) };
	}

	/// <summary>
	/// Runs frames until the given wall-clock seconds pass, sleeping 10 ms between them, so 0.4
	/// gives roughly 40 frames.
	/// </summary>
	static void Frames (float seconds) {
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end) {
			Host.Frame ();
			Thread.Sleep (10);
		}
	}

	[Fact]
	public void InstanceStartsTheCallbacks () {
		Assert.Same (video, GameObject.Find ("AdVedioCallBack").GetComponent<AdVedioCallBack> ());
		Assert.Same (AdPayCallback.Instance, GameObject.Find ("PayCallback").GetComponent<AdPayCallback> ());
	}

	[Fact]
	public void PaidRemoveAdsStopsTheAds () {
		string bought = null;
		AdPayCallback.Instance.SetCallback (s => bought = s);
		// Only a paid eRemoveAds stops the ads; an unpaid one, which also never reaches the
		// callback, and a paid ruby purchase both leave them showing.
		ad.Pay ("eRemoveAds", "no ads");
		Assert.Null (bought);
		Assert.Contains ("showFullAd: 12", Log (() => ad.ShowFullScreenAd ("12")));
		PayCall.paid = true;
		ad.Pay ("eRubyF180", "ruby");
		Assert.Contains ("showFullAd: 12", Log (() => ad.ShowFullScreenAd ("12")));
		ad.Pay ("eRemoveAds", "no ads");
		Assert.Equal ("", Log (() => ad.ShowFullScreenAd ("12")));
	}

	[Fact]
	public void BannerLogsUnlessNoAds () {
		Assert.Contains ("+++ ShowBanner: 15", Log (() => ad.ShowBanner ("15")));
		Assert.Contains ("+++ CloseBanner", Log (ad.CloseBanner));
		PlayerPrefs.SetInt ("NoAds", 1);
		Assert.Equal ("", Log (() => ad.ShowBanner ("15")));
	}

	[Fact]
	public void DelayedFullScreenAdWaitsAndCanBeCancelled () {
		// Each new request is expected to replace the pending one and restart its wait: nothing
		// shows in the first 0.8 s, yet 12 appears within 0.4 s of the last request.
		string log = Log (() => {
			video.ShowDelayFullScreen ("11");
			Frames (0.4f);
			video.ShowDelayFullScreen ("12");
			Frames (0.2f);
			video.ShowDelayFullScreen ("12");
			Frames (0.2f);
		});
		Assert.DoesNotContain ("showFullAd", log);
		Assert.Contains ("showFullAd: 12", Log (() => Frames (0.2f)));
		log = Log (() => {
			video.ShowDelayFullScreen ("12");
			video.CancelPauseAd ();
			Frames (0.4f);
		});
		Assert.DoesNotContain ("showFullAd", log);
	}

	[Fact]
	public void RewardedVideoRunsItsCallbackOnceOnSuccess () {
		int calls = 0;
		video.SetCallback (() => calls++);
		// The stub answers every showVideo with 1; calls staying at 1 shows the callback is used
		// once, and a 0 result never runs it.
		video.handleResult ("0");
		Assert.Equal (0, calls);
		Assert.Contains ("UnityCall showVideo: 14", Log (() => ad.ShowVideoAd ("14")));
		ad.ShowVideoAd ("14");
		Assert.Equal (1, calls);
	}

	[Fact]
	public void TapInsideAVideoIconPlaysTheVideoForItsReward () {
		// A Began tap at (150, 150) lands inside the icon; the four rewards together are expected
		// to add 200000 gold, 20 stones and 10 rubies.
		int gold = PageLobby.obj.nGold, stones = Info.rebirth.nNewStone, rubies = Info.rebirth.nRuby;
		foreach (Adunion4Unity.IconType type in new [] { Adunion4Unity.IconType.coins, Adunion4Unity.IconType.blueGem,
				Adunion4Unity.IconType.redGem, Adunion4Unity.IconType.blueGem2 }) {
			ad.ShowVideoIcon (type);
			Assert.Contains ("+++ ShowVideoAd: 14", Log (() => Host.Frame (Tap (150, 150))));
		}
		Assert.Equal (gold + 200000, PageLobby.obj.nGold);
		Assert.Equal (stones + 20, Info.rebirth.nNewStone);
		Assert.Equal (rubies + 10, Info.rebirth.nRuby);
		ad.ShowVideoIcon (Adunion4Unity.IconType.redGem);
		// A tap left of the icon, a touch that is not Began, and a hidden icon each play nothing.
		Assert.DoesNotContain ("ShowVideoAd", Log (() => Host.Frame (Tap (50, 150))));
		Assert.DoesNotContain ("ShowVideoAd", Log (() => Host.Frame (Tap (150, 150, TouchPhase.Ended))));
		ad.HiddenVideoIcon ();
		Assert.DoesNotContain ("ShowVideoAd", Log (() => Host.Frame (Tap (150, 150))));
	}

	[Fact]
	public void VideoIconWaitsTenMinutesAfterTheCoinsReward () {
		// needIcon turns on the wait: 0.5 s after the last video 599.5 s remain, shown as 10m:00s
		// rather than 9m:59s, and 600 s back the tap goes through.
		AdVedioCallBack.needIcon = true;
		ad.ShowVideoIcon (Adunion4Unity.IconType.coins);
		video.lastVideoTime = Time.realtimeSinceStartup - 0.5f;
		Assert.DoesNotContain ("ShowVideoAd", Log (() => Host.Frame (Tap (150, 150))));
		Assert.Equal ("Sorry! You have to wait 10m:00s", UIMgr.popupMsg.msg);
		video.lastVideoTime = Time.realtimeSinceStartup - 600;
		Assert.Contains ("ShowVideoAd", Log (() => Host.Frame (Tap (150, 150))));
	}

	[Fact]
	public void RewardsAreGivenSavedAndShown () {
		int gold = PageLobby.obj.nGold;
		// Day 50 yields 300000 gold; nDay goes back to 0 at once so other tests keep the default
		// day.
		Info.currentSave.nDay = 50;
		video.VideoCoins ();
		Info.currentSave.nDay = 0;
		Assert.Equal (gold + 300000, PageLobby.obj.nGold);
		Assert.Equal ("Congratulations! Get Video reward: Gold x 300000", UIMgr.popupMsg.msg);
		Assert.True (Time.realtimeSinceStartup - video.lastVideoTime < 1);

		int stones = Info.rebirth.nNewStone, medals = Info.rebirth.nNewMedal;
		video.VideoBlueGems ();
		Assert.Equal (stones + 10, PlayerPrefs.GetInt ("nNewStone", 0));
		Assert.Equal (medals + 100, PlayerPrefs.GetInt ("nNewMedal", 0));
		int rubies = Info.rebirth.nRuby;
		video.VideoRedGems ();
		Assert.Equal (rubies + 10, PlayerPrefs.GetInt ("nRuby", 0));
		Assert.Equal ("Congratulations! Get Video reward: Ruby x 10", UIMgr.popupMsg.msg);

		// After DoubleAtk the doubleAtk icon no longer answers a tap at its place.
		ad.ShowVideoIcon (Adunion4Unity.IconType.doubleAtk);
		video.DoubleAtk ();
		Assert.True (AdVedioCallBack.isDoubleAtk);
		Assert.Contains ("double ATK", UIMgr.popupMsg.msg);
		Assert.DoesNotContain ("ShowVideoAd", Log (() => Host.Frame (Tap (150, 150))));
	}

	[Fact]
	public void GoldButtonCountsDownAndTheTitleIsSet () {
		Text title = new GameObject { name = "Title" }.AddComponent<Text> ();
		AdVedioCallBack.goldBtnText = new GameObject ().AddComponent<Text> ();
		// 0.5 s after the last video the button reads 10:00, after 600 s Free Gold!!!; the static
		// field is cleared at the end.
		video.lastVideoTime = Time.realtimeSinceStartup - 0.5f;
		Host.Frame ();
		Assert.Equal ("10:00", AdVedioCallBack.goldBtnText.text);
		Assert.False (string.IsNullOrEmpty (title.text));
		video.lastVideoTime = Time.realtimeSinceStartup - 600;
		Host.Frame ();
		Assert.Equal ("Free Gold!!!", AdVedioCallBack.goldBtnText.text);
		AdVedioCallBack.goldBtnText = null;
	}

	[Fact]
	public void PayChargesTheProductAndHandsPayStrOnceWhenPaid () {
		string bought = null;
		AdPayCallback.Instance.SetCallback (s => bought = s);
		// A paid eRubyF180 charges product id 2 and hands its payStr to the callback; a second
		// purchase reaches no callback, and an unknown product never reaches doCharge.
		PayCall.paid = true;
		Assert.Contains ("PayCall doCharge: 2 ruby", Log (() => ad.Pay ("eRubyF180", "ruby")));
		Assert.Equal ("ruby", bought);
		bought = null;
		ad.Pay ("eRubyF180", "ruby");
		Assert.Null (bought);
		Assert.DoesNotContain ("doCharge", Log (() => ad.Pay ("eUnknown", "x")));
	}

	[Fact]
	public void FakePriceIsTheProductsPrice () {
		Assert.Equal ("$0.99", ad.GetFakePrice ("eRemoveAds"));
		Assert.Equal ("Error", ad.GetFakePrice ("eUnknown"));
	}

	[Fact]
	public void ExitGameOpensTheExitDialog () {
		Assert.Contains ("showExitDialog: Are you sure exit game?", Log (ad.ExitGame));
	}

	[Fact]
	public void VideoRewardDialogToastsBothRewardsDoubled () {
		// Both amounts are doubled: 5 and 7 become 10 and 14.
		Assert.Contains ("showAlertDialog: Congratulations! Get a double rewards, Gold: 10, Cash: 14", Log (() => ad.ShowVideoRewardDlg (5, 7)));
	}

	[Fact]
	public void MoreGameLogs () {
		Assert.Contains ("+++ MoreGame: ", Log (ad.MoreGame));
	}
}
