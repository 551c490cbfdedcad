/*
 * Drives the game's ad, push-notice, purchase, sharing and inbox code through the test host, then
 * checks what the plugin objects record: show counts, loaded spots, scheduled notices, logged
 * posts and status fields. Each test starts from Scene.BootSdk or Scene.SdkRoom, calls the game's
 * button handlers and pause callbacks directly, and advances time with UnityHost.Frame,
 * UnityHost.Run or Scene.RunUntil. Before counting random ad decisions, tests call
 * UnityHost.Seed(1) so the counts repeat from run to run. Platform and reachability are switched
 * on the host partway through a test to reach the iOS and offline branches. Every test calls
 * Scene.NoErrors after its main checks, so an exception inside a message or coroutine fails it.
 */
using System;
using System.IO;
using System.Linq;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using NendUnityPlugin.Layout;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test boots its own engine, and the assembly turns off parallel runs, so tests share no
	/// state. Their order does not matter.
	/// </summary>
	public class SdkTests
	{
		/// <summary>
		/// These are getters, not cached fields, so each use reads the instance made by the current
		/// boot.
		/// </summary>
		static DataManager Data { get { return DataManager.Instance; } }
		static EventManager Events { get { return EventManager.Instance; } }
		static AdfuriManager Adfuri { get { return AdfuriManager.Instance; } }
		static NendAdBanner Banner { get { return Scene.SdkGet<NendAdBanner>("NendAdBanner"); } }
		/// <summary>
		/// The cast throws if the banner was given any other layout builder. The layout tests rely
		/// on the default builder's gravity, unit and margin fields.
		/// </summary>
		static NendAdDefaultLayoutBuilder Layout { get { return (NendAdDefaultLayoutBuilder)Banner.CurrentLayout; } }
		static AudioSource Bgm { get { return SoundManager.Instance.GetComponent<AudioSource>(); } }
		static int Shown { get { return NendAdInterstitial.Instance.ShowCount; } }
		/// <summary>
		/// Matches any captured log line containing the fragment, so a line logged earlier in the
		/// same test also counts.
		/// </summary>
		static bool Logged(string part) { return UnityHost.Logs.Any(l => l.Contains(part)); }
		static string Text(string path) { return Scene.SdkGet<Text>(path).text; }
		/// <summary>
		/// Reads the unread label on the inbox launcher button. The tests compare only its ending,
		/// e.g. " (未読 2 件)".
		/// </summary>
		static string Unread(MessageController inbox) { return inbox.MessageLauncherTransform.Find("Container/Button/Text").GetComponent<Text>().text; }

		/// <summary>DataManager counts real seconds: frames until the condition holds or 1.5 s pass.</summary>
		static void RealSecond(Func<bool> done)
		{
			// Wall-clock deadline: the loop stops when the condition holds or 1.5 s pass,
			// whichever comes first. It asserts nothing itself, so the caller's next assert
			// catches a timeout.
			DateTime end = DateTime.Now.AddSeconds(1.5);
			while (!done() && DateTime.Now < end) UnityHost.Frame();
		}

		[Fact]
		public void RewardVideoMapsTheSdkReportsToItsStatusAndTheReachabilityToItsNetwork()
		{
			Scene.BootSdk();
			// Right after boot, the test expects the video status field at 1 and the network field
			// at 2, the value under the host's starting reachability.
			Assert.Equal(1, Adfuri.i_status);
			Assert.Equal(2, Adfuri.i_network);
			SoundManager.Instance.PlayBGM(0);
			// BGM 0 is started first so the test can see the video stop it and then start "BGM1"
			// again when the status moves from 3 to 4.
			AdfurikunMovieRewardUtility.instance.playMovieReward();
			UnityHost.Frame();
			Assert.Equal(3, Adfuri.i_status);
			Assert.False(Bgm.isPlaying);
			Scene.RunUntil(() => Adfuri.i_status != 3);
			Assert.Equal(4, Adfuri.i_status);
			Assert.Equal("BGM1", Bgm.clip.name);

			// Switching to carrier data changes the network field to 1 within one frame. The next
			// prepared video then moves the status from 4 to 6.
			UnityHost.SetReachability(NetworkReachability.ReachableViaCarrierDataNetwork);
			UnityHost.Frame();
			Assert.Equal(1, Adfuri.i_network);
			Scene.RunUntil(() => Adfuri.i_status != 4);
			Assert.Equal(6, Adfuri.i_status);
			UnityHost.SetReachability(NetworkReachability.NotReachable);
			UnityHost.Frame();	// the next video fails to prepare
			Assert.Equal(0, Adfuri.i_network);
			// With no network, the status goes to 5 in that same frame.
			Assert.Equal(5, Adfuri.i_status);
			Scene.NoErrors();
		}

		[Fact]
		public void TheBannerShowsHidesAndMovesAndTheInterstitialLoadsAndShows()
		{
			Scene.BootSdk();
			// At boot the host is not on iOS, so only the Android interstitial spot has been
			// loaded.
			Assert.Equal(new[] { "YOUR_NEND_ANDROID_SPOT_ID" }, NendAdInterstitial.Instance.LoadedSpots);
			UIManager ui = UIManager.Instance;
			ui.BannerHide();
			Assert.True(!Banner.IsShown && Banner.IsPaused);
			ui.BannerShow();
			Assert.True(Banner.IsShown && !Banner.IsPaused);
			ui.BannerHide();
			// BannerPosRoom both moves the banner and shows it again after BannerHide: centred
			// vertically at the right, in DIP units, 165 above the bottom. BannerPosDefault sets
			// the bottom margin back to 0.
			ui.BannerPosRoom();
			Assert.True(Banner.IsShown && !Banner.IsPaused);
			Assert.Equal((int)(Gravity.CENTER_VERTICAL | Gravity.RIGHT), Layout.gravity);
			Assert.Equal(ComplexUnit.DIP, Layout.unit);
			Assert.Equal(165f, Layout.marginBottom);
			ui.BannerPosDefault();
			Assert.Equal(0f, Layout.marginBottom);

			// GoodAdShow_PIC shows one interstitial, so the later counts subtract that one.
			Data.GoodAdShow_PIC();
			Assert.Equal(1, Shown);
			UnityHost.Seed(1);
			// With seed 1, forty ShowInter calls show nothing. Forty ShowInter_lib calls must show
			// between 1 and 39, i.e. some but not all.
			for (int i = 0; i < 40; i++) Data.ShowInter();
			Assert.Equal(1, Shown);
			for (int i = 0; i < 40; i++) Data.ShowInter_lib();
			int android = Shown - 1;
			Assert.InRange(android, 1, 39);

			// On iOS the room banner uses a top margin of 426. With the same seed, the iOS count
			// must be at least 1 and below the Android count, so iOS shows less often for the same
			// random draws.
			UnityHost.SetPlatform(RuntimePlatform.IPhonePlayer);
			ui.BannerPosRoom();
			Assert.Equal(426f, Layout.marginTop);
			Data.GoodAdShow_PIC();
			UnityHost.Seed(1);
			for (int i = 0; i < 40; i++) Data.ShowInter_lib();
			Assert.InRange(Shown - 1 - android, 1, android - 1);
			Scene.NoErrors();
		}

		[Fact]
		public void TheBannerTestButtonsMoveAndShowTheBanner()
		{
			Scene.BootSdk();
			GameObject screen = Scene.SdkTestScreen();
			UnityHost.Frame();
			// Building the test screen creates no "testBANNER" object.
			Assert.Null(GameObject.Find("testBANNER"));
			GoodADBtnCtrl pos = screen.GetComponent<GoodADBtnCtrl>();
			pos.BannerPosDOWN();
			pos.BannerPosDOWN2();
			// The gravity values are checked as raw ints (32 after the down moves, 40 after
			// BannerPosUP). The margins are fractions of 1136: 0.06 × 1136 = 68.16 and 0.374 ×
			// 1136 = 424.864, compared to 2 decimals.
			Assert.Equal(32, Layout.gravity);
			Assert.Equal(1136 * 0.06f, Layout.marginTop, 2);
			pos.BannerPosUP2();
			Assert.Equal(1136 * 0.374f, Layout.marginTop, 2);
			pos.BannerPosUP();
			Assert.Equal(40, Layout.gravity);
			pos.VideoAd();
			Assert.Equal("0倍", Text("disptext"));
			// The banner is both hidden and paused first, so showBtn must undo both for the assert
			// to pass.
			Banner.Hide();
			Banner.Pause();
			screen.GetComponent<BanShowCtrl>().showBtn();
			Assert.True(Banner.IsShown && !Banner.IsPaused);
			Scene.NoErrors();
		}

		[Fact]
		public void PausingShortOfFullExercisePointsSchedulesTheNoticeForWhenTheyAreFull()
		{
			Scene.BootSdk();
			FelloPush push = Scene.SdkGet<FelloPush>("FelloPush");
			UnityHost.Pause(true);
			// Pausing with the starting data schedules nothing.
			Assert.Empty(push.Scheduled);
			UnityHost.Pause(false);
			Data.i_ExcPoint = 1;
			Data.i_TimeExp = 600;
			UnityHost.Pause(true);
			// With exercise points at 1 and i_TimeExp at 600, pausing schedules exactly one
			// notice, "excp_max". Its fire time must fall 4190 to 4200 s from now; the 10 s span
			// absorbs the time the test itself takes.
			FelloPush.Notification n = Assert.Single(push.Scheduled);
			Assert.Equal("excp_max", n.identifier);
			Assert.InRange((n.fireDate - DateTime.Now).TotalSeconds, 4190, 4200);
			Scene.NoErrors();
		}

		[Fact]
		public void AfterTwoHoursTheFeverOfferPlaysTheVideoAndSendsTheFlowingObject()
		{
			Scene.SdkRoom(d =>
			{
				// 7199 is one second short of 7200 (two hours). RealSecond lets DataManager's own
				// real-second count reach it and raise the offer.
				d.i_FevAD = 7199;
				RealSecond(() => Events.b_FeverAdShow);
			});
			Image offer = Scene.SdkGet<Image>("BtnFevAd");
			Assert.True(offer.enabled);
			offer.GetComponent<BtnFevAdCtrl>().FevAdStartBtn();
			UnityHost.Run(0.2f);
			Assert.True(Logged("MOVIE:movie_reward:再生開始"));
			Assert.NotNull(GameObject.Find("BackGround/HAISUIKOU"));
			// Pressing the offer resets the counter to 0, clears the offer flag, hides the button
			// and puts HAISUIKOU under BackGround within 0.2 s.
			Assert.True(!Events.b_FeverAdShow && Data.i_FevAD == 0 && !offer.enabled);
			Scene.NoErrors();
		}

		[Fact]
		public void AFailedVideoGrantsNoFever()
		{
			// With no network on iOS, the video status is 5. Pressing the offer then leaves the
			// flag, the 7200 counter and the room unchanged, and shows the banner again after the
			// test hid it.
			Scene.SdkRoom(d => { Events.b_FeverAdShow = true; d.i_FevAD = 7200; }, NetworkReachability.NotReachable, RuntimePlatform.IPhonePlayer);
			Assert.Equal(5, Adfuri.i_status);
			Banner.Hide();
			Scene.SdkGet<BtnFevAdCtrl>("BtnFevAd").FevAdStartBtn();
			UnityHost.Run(0.5f);
			Assert.True(Events.b_FeverAdShow);
			Assert.Equal(7200, Data.i_FevAD);
			Assert.Null(GameObject.Find("HAISUIKOU"));
			Assert.True(Banner.IsShown);
			Scene.NoErrors();
		}

		[Fact]
		public void OnIosTheFeverOfferWaitsForTheVideoToEndBeforeTheFlowingObjectAndTheNextVideoPlays()
		{
			Scene.SdkRoom(d => { Events.b_FeverAdShow = true; d.i_FevAD = 7200; }, platform: RuntimePlatform.IPhonePlayer);
			BtnFevAdCtrl offer = Scene.SdkGet<BtnFevAdCtrl>("BtnFevAd");
			offer.FevAdStartBtn();
			// On iOS the banner stays hidden and nothing is granted while the video is still
			// playing after 1 s. The grant and the banner come only after the completion and close
			// logs.
			UnityHost.Run(1f);
			Assert.False(Banner.IsShown);
			Assert.True(Events.b_FeverAdShow);
			Assert.Null(GameObject.Find("HAISUIKOU"));
			Scene.RunUntil(() => GameObject.Find("HAISUIKOU") != null);
			Assert.True(Logged("fev::完了") && Logged("fev::閉じる"));
			Assert.True(!Events.b_FeverAdShow && Data.i_FevAD == 0);
			Assert.True(Banner.IsShown);

			// A second play is possible only once the status is back at 1. By the end, the
			// completion line must appear twice, once for each play.
			Scene.RunUntil(() => Adfuri.i_status == 1, 1f);	// the next video is ready
			offer.FevAdStartBtn();
			Scene.RunUntil(() => Adfuri.i_status == 6);
			Assert.Equal(2, UnityHost.Logs.Count(l => l.Contains("MOVIE:movie_reward:再生完了")));
			Scene.NoErrors();
		}

		[Fact]
		public void InTheRoomTheInterstitialShowsOnResumeAndEveryFewMinutesButNotAfterSharing()
		{
			Scene.SdkRoom();
			int shown = Shown;
			UnityHost.Seed(1);
			// With seed 1, four pause/resume cycles show at least one interstitial.
			for (int i = 0; i < 4; i++) { UnityHost.Pause(true); UnityHost.Pause(false); }
			Assert.True(Shown > shown);
			shown = Shown;
			// A resume with b_share set shows nothing and clears the flag, so only that one resume
			// is skipped.
			Events.b_share = true;
			UnityHost.Pause(true);
			UnityHost.Pause(false);
			Assert.Equal(shown, Shown);
			Assert.False(Events.b_share);
			// With the counter at 211, the test waits up to 2 s for it to fall. That timer path
			// must show exactly one more interstitial.
			Data.i_ShowAD = 211;
			Scene.RunUntil(() => Data.i_ShowAD < 211, 2f);
			Assert.Equal(shown + 1, Shown);
			Scene.NoErrors();
		}

		static Transform OpenShop()
		{
			Scene.PointShop().ShowBuyMenuBack();
			return GameObject.Find("Canvas/BuyMenuBack").transform;
		}

		/// <summary>
		/// Throws NullReferenceException if the path does not exist under t.
		/// </summary>
		static T In<T>(Transform t, string path) { return t.Find(path).GetComponent<T>(); }

		[Fact]
		public void BoughtPacksAreCreditedOnLeavingForTheStoreOrClosingTheMenuAndSaved()
		{
			Scene.SdkRoom();
			string path = Application.persistentDataPath;
			Transform menu = OpenShop();
			In<BuyPointButtons>(menu, "Btn2").buyBtnCtrl();
			// Btn2 picks the 70,000 AP pack and fills the confirm text before any store step.
			Assert.Equal(70000, Data.i_BuyPoint);
			Assert.Equal("70,000APを\n360円で購入しますか？", Text("BuyMenuBack/buyconfirm/intro"));
			In<BuyPointButtons>(menu, "StoreBtn").buyBtnAndCtrl();
			Assert.True(Logged("purchase view opened"));
			// The store reports two packs bought. The pause that follows credits 2 × 70,000 =
			// 140,000 and consumes the store count to 0. The resume after that store trip shows no
			// interstitial, even with seed 1.
			AppC.SetItemCount(Settings.STORE_ID.E360, 2);
			int shown = Shown;
			UnityHost.Seed(1);
			UnityHost.Pause(true);
			Assert.Equal(140000, Data.i_point);
			Assert.Equal(0, AppC.GetConsumableItemCount(Settings.STORE_ID.E360));
			UnityHost.Pause(false);
			Assert.Equal(shown, Shown);

			// Closing the menu credits the remaining packs: points go from 140,000 to 640,000
			// (500,000 for the added pack), exercise points go from 0 to 3, and the pack counts
			// are consumed. The menu object is gone one frame later.
			AppC.AddItemCount(Settings.STORE_ID.E2400, 1);
			AppC.SetItemCount(Settings.STORE_ID.E120E, 1);
			Data.i_ExcPoint = 0;
			In<CloseButtons>(menu, "CloseBtn").CloseBuyConfirm();
			Assert.Equal(640000, Data.i_point);
			Assert.Equal(3, Data.i_ExcPoint);
			Assert.Equal(0, AppC.GetConsumableItemCount(Settings.STORE_ID.E2400));
			UnityHost.Frame();
			Assert.Null(GameObject.Find("BuyMenuBack"));
			Scene.NoErrors();

			// Booting again on the same PlayerPrefs folder proves the 640,000 points were saved,
			// not only held in memory.
			Scene.Boot(path);
			Assert.Equal(640000, Data.i_point);
		}

		[Fact]
		public void UnpaidLeavingForTheStoreOrClosingTheMenuCreditsNothing()
		{
			Scene.SdkRoom(d => d.i_ExcPoint = 1);
			Transform menu = OpenShop();
			In<BuyPointButtons>(menu, "Btn1").buyBtnCtrl();
			// Confirming a pack and going to the store without any store count credits nothing on
			// pause or on close. Points stay at 0 and exercise points at 1.
			In<BuyPointButtons>(menu, "buyconfirm/YesBtn").BuyYESBtn();
			In<BuyPointButtons>(menu, "StoreBtn").buyBtnAndCtrl();
			UnityHost.Pause(true);
			UnityHost.Pause(false);
			In<CloseButtons>(menu, "CloseBtn").CloseBuyConfirm();
			Assert.Equal(0, Data.i_point);
			Assert.Equal(1, Data.i_ExcPoint);
			Scene.NoErrors();
		}

		/// <summary>
		/// Last captured line from the sharing plugin. Throws if nothing was posted.
		/// </summary>
		static string LastPost() { return UnityHost.Logs.Last(l => l.StartsWith("SocialConnector")); }

		[Fact]
		public void TheLevelUpShareWindowPostsThePetAndLineClosesItIntoTheBonusFlow()
		{
			Scene.SdkRoom(d => d.i_level = 3);
			Events.b_LvTweet = true;
			Scene.RunUntil(() => GameObject.Find("LvupWin") != null, 1f);
			GameObject.Find("LvupWin/ShareBtn").GetComponent<CloseButtons>().CloseLvTweetWin();
			// The share button is disabled as soon as it is pressed.
			Assert.False(Scene.SdkGet<Button>("LvupWin/ShareBtn").interactable);
			Transform select = GameObject.Find("LvupWin/ConfirmMenu").transform;
			In<CloseButtons>(select, "TwiBtn").SharePrepare(true);
			// The Twitter post waits until b_share is set. It writes tweet.png to the data path
			// and names the pet for level 3.
			Scene.RunUntil(() => Events.b_share, 2f);
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "tweet.png")));
			Assert.StartsWith("SocialConnector: Twitter post", LastPost());
			Assert.Contains("「" + LibraryManager.Instance.Ast_AkaName[3] + "」", LastPost());
			Assert.True(Data.b_tweet);

			// LINE closes the level-up window and sets Ai_Goh[1] to 1 and b_LvTweet2. The flowing
			// object then appears within 1 s.
			In<CloseButtons>(select, "LINEBtn").SharePrepare(false);
			UnityHost.Run(0.1f);
			Assert.StartsWith("SocialConnector: Line post", LastPost());
			Assert.Null(GameObject.Find("LvupWin"));
			Assert.Equal(1, Data.Ai_Goh[1]);
			Assert.True(Events.b_LvTweet2);
			Scene.RunUntil(() => GameObject.Find("HAISUIKOU") != null, 1f);
			Scene.NoErrors();
		}

		[Fact]
		public void TheRoomsShareWindowPostsTheRoomsPetAndTheReviewOpensTheStore()
		{
			Scene.SdkRoom(d => d.i_level = 5);
			// The library level is set differently from the room's 5, so the name check proves the
			// post uses the room's level.
			LibraryManager.Instance.i_level = 1;
			FooterButtons footer = Scene.SdkGet<FooterButtons>("BtnCopyRight");
			footer.RevShaConfirmShow(true);
			Transform win = GameObject.Find("FadeBlack/ConfirmMenu").transform;
			In<LibraryButtons>(win, "TwiBtn").ShareBtn(true);
			Scene.RunUntil(() => Events.b_share, 2f);
			Assert.Contains("「" + LibraryManager.Instance.Ast_AkaName[5] + "」", LastPost());
			In<CloseButtons>(win, "NOBtn").CloseSubWindow();
			UnityHost.Frame();

			footer.RevShaConfirmShow(false);
			Scene.SdkGet<LibraryButtons>("ConfirmMenu/REVIEW").ShareBtn(true);
			// The review button's URL call is the last log line, and b_review is set.
			Assert.StartsWith("Application.OpenURL: ", UnityHost.Logs.Last());
			Assert.True(Data.b_review);
			// After a pause and resume, the NO button shows the "s_BtnRevClose" sprite.
			UnityHost.Pause(true);
			UnityHost.Run(0.1f);
			UnityHost.Pause(false);
			UnityHost.Run(0.1f);
			Assert.Equal("s_BtnRevClose", Scene.SdkGet<Image>("ConfirmMenu/NOBtn").sprite.name);
			Scene.NoErrors();
		}

		/// <summary>
		/// Builds a message with title "T" plus the id, a URL ending in the id, and a delivery time
		/// in Unix seconds.
		/// </summary>
		static void Deliver(string id, long at) { Scene.SdkGet<FelloPush>("FelloPush").Deliver(new Message { message_id = id, title = "T" + id, url = "http://x/" + id, delivered_at = at }); }

		[Fact]
		public void TheInboxListsMessagesOpensOneAsReadAndStepsBack()
		{
			Scene.BootSdk();
			MessageController inbox = Scene.Inbox();
			Deliver("m1", 86400);
			Deliver("m2", 0);
			UnityHost.Frame();
			inbox.OpenView(1);
			UnityHost.Frame();
			Transform content = inbox.MessageListContentTransform;
			Assert.False(inbox.MessageLauncherTransform.gameObject.activeSelf);
			Assert.Equal(2, content.childCount);
			Transform row = content.GetChild(0);
			Assert.Equal("Tm1", row.Find("Button/Title").GetComponent<Text>().text);
			// The date is the delivery time in local time, formatted "yyyy/M/d H:mm:ss", so the
			// check holds in any time zone.
			Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(86400).LocalDateTime.ToString("yyyy/M/d H:mm:ss"), row.Find("Button/Date").GetComponent<Text>().text);
			// The "Read" child is active while a message is unread. Opening m1 hides it and takes
			// the count from 2 to 1.
			Assert.True(row.Find("Button/Read").gameObject.activeSelf);
			Assert.EndsWith(" (未読 2 件)", Unread(inbox));

			row.Find("Button").GetComponent<Button>().onClick.Invoke();
			UnityHost.Frame();
			WebViewObject web = inbox.MessageDetailTransform.GetComponentInChildren<WebViewObject>();
			Assert.False(inbox.MessageListTransform.gameObject.activeSelf);
			Assert.True(web.Visible);
			Assert.Equal("http://x/m1", web.Url);

			inbox.CloseView();
			UnityHost.Frame();
			Assert.False(web.Visible);
			Assert.Equal(2, content.childCount);
			Assert.False(content.GetChild(0).Find("Button/Read").gameObject.activeSelf);
			Assert.EndsWith(" (未読 1 件)", Unread(inbox));

			// m3 raises the unread count to 2. Launching from m2's JSON opens and reads m2,
			// bringing it back to 1. A launch while a detail is open swaps the URL in place.
			Deliver("m3", 0);
			inbox.onUpdateMessages();
			UnityHost.Frame();
			Assert.Equal(3, content.childCount);
			inbox.CloseView();
			inbox.onLaunchFromMessage("{\"id\":\"m2\"}");
			UnityHost.Frame();
			Assert.Equal("http://x/m2", web.Url);
			Assert.True(web.Visible);
			Assert.EndsWith(" (未読 1 件)", Unread(inbox));
			inbox.onLaunchFromMessage("{\"id\":\"m3\"}");	// while m2 is open
			UnityHost.Frame();
			Assert.Equal("http://x/m3", web.Url);
			Assert.True(web.Visible);
			// Opening the list view again hides the web view.
			inbox.OpenView(1);
			UnityHost.Frame();
			Assert.False(web.Visible);
			Assert.True(inbox.MessageListTransform.gameObject.activeSelf);
			Scene.NoErrors();
		}

		[Fact]
		public void TheInboxRejectsViewsOutsideItsThreeAndStaysWhereItWas()
		{
			Scene.BootSdk();
			MessageController inbox = Scene.Inbox();
			UnityHost.Frame();
			// Views 0 and 3 throw ArgumentException. The frame after shows the launcher still
			// active and the list and detail still hidden.
			Assert.Throws<ArgumentException>(() => inbox.OpenView(0));
			Assert.Throws<ArgumentException>(() => inbox.OpenView(3));
			UnityHost.Frame();
			Assert.True(inbox.MessageLauncherTransform.gameObject.activeSelf);
			Assert.False(inbox.MessageListTransform.gameObject.activeSelf);
			Assert.False(inbox.MessageDetailTransform.gameObject.activeSelf);
			Scene.NoErrors();
		}

		[Fact]
		public void InstallTrackingStartsAndTheSdkTestScreensReachTheirSdks()
		{
			Scene.BootSdk();
			Assert.True(Logged("Partytrack: start"));
			GameObject screen = Scene.SdkTestScreen();
			UnityHost.Frame();
			// On the test screen, the status and reachability texts are filled in on the first
			// frame.
			Assert.Equal("movie_reward:準備完了()", Text("status"));
			Assert.Equal("Wifiまたはケーブル経由で到達可能", Text("denpa"));
			screen.GetComponent<ADFPrepareBtnCtrl>().PrepareBtnCtrl();
			UnityHost.Run(0.2f);
			// The prep text must stay the same over a further 0.2 s.
			string prep = Text("prep");
			UnityHost.Run(0.2f);
			Assert.Equal(prep, Text("prep"));

			screen.GetComponent<ADFPlayBtnCtrl>().PlayBtnCtrl();
			Scene.RunUntil(() => Adfuri.i_status == 4);
			UnityHost.Run(0.1f);
			Assert.Equal("3", Text("proc"));
			Assert.Contains("再生完了", UnityHost.Logs);

			SDKTestBtnCtrl sdk = screen.GetComponent<SDKTestBtnCtrl>();
			sdk.FelloBtnCtrl();
			// The test push notice is scheduled 19 to 20 s out.
			Assert.InRange((Assert.Single(screen.GetComponent<FelloPush>().Scheduled).fireDate - DateTime.Now).TotalSeconds, 19, 20);
			sdk.NendBtnCtrl();
			UnityHost.Frame();
			// Nend's test button loads its own spot and shows the one interstitial counted here.
			// The movie button then moves the status to 5.
			Assert.Equal("YOUR_NEND_SPOT_ID", NendAdInterstitial.Instance.LoadedSpots.Last());
			Assert.Equal(1, Shown);
			sdk.AppCBtnCtrl();
			Assert.True(Logged("purchase view opened"));
			sdk.MovieBtnCtrl();
			UnityHost.Frame();
			Assert.Equal(5, Adfuri.i_status);

			screen.GetComponent<TwitterBTNCTRL>().tweet3();
			Assert.Equal("SocialConnector: Twitter post \"test\" url \"test\" image \"test\"", UnityHost.Logs.Last());
			screen.GetComponent<LINEBTNCTRL>().line6();
			Assert.StartsWith("SocialConnector: Line post", UnityHost.Logs.Last());
			Scene.NoErrors();
		}

		[Fact]
		public void SharingFromTheLibraryPostsThePetsPictureAndNameOrTheLineText()
		{
			string path = Scene.BootSdk();
			LibraryManager.Instance.i_level = 3;
			LibraryButtons share = Scene.LibraryShareZoom();
			share.LibShareBtn();
			GameObject win = GameObject.Find("FadeBlack/ConfirmMenu");
			// While the share window is open, the zoomed pet is greyed. Closing the window through
			// LINE sets it back to white.
			Assert.Equal(Color.gray, Scene.SdkGet<Image>("ZoomAka").color);
			win.transform.Find("TwiBtn").GetComponent<LibraryButtons>().ShareBtn(true);
			UnityHost.Run(1.5f);
			Assert.True(File.Exists(Path.Combine(path, "tweet.png")));
			string post = UnityHost.Logs.Last(l => l.StartsWith("SocialConnector"));
			Assert.StartsWith("SocialConnector: Twitter post", post);
			Assert.Contains("「" + LibraryManager.Instance.Ast_AkaName[3] + "」", post);
			Assert.True(Data.b_tweet && Events.b_share);

			Data.b_tweet = Events.b_share = false;
			LibraryManager.Instance.i_chara = 1; LibraryManager.Instance.b_happy = true;
			LibraryManager.Instance.i_level = 12;	// the happy ending's picture, after the seven of levels 8-14
			Image aka = Scene.SdkGet<Image>("ZoomAka");
			win.transform.Find("LINEBtn").GetComponent<LibraryButtons>().ShareBtn(false);
			UnityHost.Run(0.2f);
			Assert.StartsWith("SocialConnector: Line post", UnityHost.Logs.Last(l => l.StartsWith("SocialConnector")));
			// The happy-ending picture's sprite name is logged for the LINE post.
			Assert.Contains("As_Twe_y7 (UnityEngine.Sprite)", UnityHost.Logs);
			Assert.True(Data.b_tweet && Events.b_share);
			Assert.Null(GameObject.Find("ConfirmMenu"));
			Assert.Equal(Color.white, aka.color);
			Scene.NoErrors();
		}
	}
}
