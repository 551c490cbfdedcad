/*
 * Checks the library books, reward grants, mission card, level menu shops and help viewer, by
 * seeding DataManager before a scene builds and then tapping objects or calling button handlers
 * directly. Scene.LibBoot and LibInRoom return the DataManager to seed, LibLoad and LibGo change
 * scenes, and LibText reads a Text by path. The seeded arrays hold small state codes whose steps
 * the facts trace: in Ai_Goh, 1 means granted, 2 means stamped by its popup and 3 means its card
 * was opened. Ai_Aka and Ai_Use entries move from 1 to 2 when their card is opened.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class LibraryTests
	{
		/// <summary>
		/// The path may be slash-separated, such as stampwin/4/stamp, so a child is matched under
		/// its named parents.
		/// </summary>
		static T Of<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
		/// <summary>
		/// The tap lands far off-screen, so it hits no object; the facts use it to advance a talk
		/// or close a card.
		/// </summary>
		static void Away() { UnityHost.Tap(new Vector3(-5000, -5000, 0)); }

		[Fact]
		public void TheRoomMarksTheLibraryWhoseMenuMarksTheBooksWithNewsAndLoadsThem()
		{
			// Ai_Aka[3] and Ai_Goh[4] hold unseen entries and mark their book buttons. Ai_Use[2] =
			// 2 is already seen, so BtnLibUse stays unmarked.
			Scene.LibInRoom(d => { d.t_name = "花子"; d.Ai_Aka[3] = 1; d.Ai_Use[2] = 2; d.Ai_Goh[4] = 2; });
			UnityHost.Run(0.4f);
			Assert.NotNull(GameObject.Find("BtnLibrary/mark"));
			Scene.LibGo(() => Of<FooterButtons>("BtnLibrary").TapLibraryButton(), "LibMenuScene");
			Assert.Equal("花子の部屋", Scene.LibText("LibUseIntro"));
			Assert.NotNull(GameObject.Find("BtnLibAka/mark"));
			Assert.Null(GameObject.Find("BtnLibUse/mark"));
			Assert.NotNull(GameObject.Find("BtnLibGoh/mark"));
			// Each book is opened and then left through the back button, which must return to
			// LibMenuScene.
			Action back = () => Scene.LibGo(() => Scene.LibButton("LibMenuBackButton").LibMenuBackBtn(), "LibMenuScene");
			Scene.LibGo(() => Scene.LibButton("BtnLibAka").LibAkaBtn(), "LibAkatarou"); back();
			Scene.LibGo(() => Scene.LibButton("BtnLibGoh").LibGohBtn(), "LibGohoubi"); back();
			Scene.LibGo(() => Scene.LibButton("BtnLibUse").LibUseBtn(), "LibUsemono"); back();
			Scene.NoErrors();
		}

		[Fact]
		public void ReachedThresholdsGrantTheirRewardsThatPopUpOneAtATimeGetStampedAndSaved()
		{
			DataManager d = Scene.LibInRoom(p =>
			{
				p.i_level = 2; p.b_tweet = true; p.i_akaTap = Settings.AkaTapCnt_2;
				p.i_esaGet = Settings.EsaTapCnt_2; p.i_exeCnt = Settings.ExerciseCnt_1;
				for (int i = 0; i < 10; i++) p.Ab_Aka_x[i] = true;
			});
			// Level 2, a pending tweet, counters set to their thresholds and ten Ab_Aka_x flags
			// grant exactly rewards 0, 1, 3, 7, 8, 12 and 18 as the room loads. The tweet flag is
			// consumed in the same pass.
			Assert.Equal(new[] { 0, 1, 3, 7, 8, 12, 18 }, Enumerable.Range(0, 21).Where(i => d.Ai_Goh[i] == 1));
			Assert.False(d.b_tweet);
			// Popups come one at a time. Reward 0 is stamped within 5 s and saved as
			// comma-separated states beginning 2,1,-1,1, while reward 1 still waits at state 1
			// three seconds later.
			Scene.RunUntil(() => d.Ai_Goh[0] == 2, 5);
			Assert.NotNull(GameObject.Find("popup/STAMP"));
			Assert.StartsWith("2,1,-1,1,", PlayerPrefs.GetString("Gohoubi"));
			UnityHost.Run(3);
			Assert.Equal(1, d.Ai_Goh[1]);
			Scene.NoErrors();
		}

		[Fact]
		public void AnAchievementGrantedOnceIsNotGrantedAgain()
		{
			DataManager d = Scene.LibInRoom(p => p.i_level = 2);
			QuestManager.Instance.checkQuest();
			Scene.RunUntil(() => d.Ai_Goh[0] == 2, 5);
			// A second checkQuest after the stamp leaves reward 0 at 2, and only one popup is
			// logged in all.
			QuestManager.Instance.checkQuest();
			Assert.Equal(2, d.Ai_Goh[0]);
			Assert.Single(UnityHost.Logs, l => l.StartsWith("pop up is ready"));
			Scene.NoErrors();
		}

		[Fact]
		public void TheMissionCardShowsTheStampsAndItsHelpTalksThroughOnce()
		{
			DataManager d = Scene.LibInRoom(p => p.Ai_Goh[3] = 2);
			// Reward index 3 shows in card cell 4, so cells count from 1, and cell 5 stays blank.
			// Opening the card sets b_timestop.
			Scene.LibButton("BtnQuest").QuestShowBtn();
			UnityHost.Frame();
			Assert.True(Of<Image>("stampwin/4/stamp").enabled);
			Assert.False(Of<Image>("stampwin/5/stamp").enabled);
			Assert.True(d.b_timestop);
			// Help clears the first-mission flag, starts the talk, disables HelpBtn and greys the
			// stamp. Eight off-screen taps reach the last line, and one more closes the talk and
			// restores both the button and the white stamp.
			Scene.LibButton("HelpBtn").QuestHelpBtn();
			Assert.False(d.b_MissionFirst);
			Assert.StartsWith("Akaよ", Scene.LibText("TalkText"));
			Assert.False(Of<Button>("HelpBtn").interactable);
			Assert.Equal(Color.gray, Of<Image>("stampwin/4/stamp").color);
			for (int i = 0; i < 8; i++) Away();
			Assert.StartsWith("部屋を", Scene.LibText("TalkText"));
			Away();
			UnityHost.Frame();
			Assert.Null(GameObject.Find("QuestTalk"));
			Assert.True(Of<Button>("HelpBtn").interactable);
			Assert.Equal(Color.white, Of<Image>("stampwin/4/stamp").color);
			Scene.NoErrors();
		}

		[Fact]
		public void EachBookCountsWhatItsRuleCounts()
		{
			DataManager d = Scene.LibBoot();
			d.Ai_Aka[0] = 2; d.Ai_Aka[5] = 1; d.Ai_Aka[9] = -1;
			d.Ai_Goh[0] = 1; d.Ai_Goh[1] = 2; d.Ai_Goh[2] = 3;
			d.Ai_Use[0] = 1; d.Ai_Use[1] = 2;
			d.Ab_Aka_c[1] = d.Ab_Aka_x[0] = d.Ab_Aka_r[9] = true;
			// The two layouts count differently. The first view's 2/38 matches the two positive
			// Ai_Aka entries, while the list's 3/38 matches the three Ab_Aka flags.
			Scene.LibLoad("LibAkatarou");
			Assert.Equal("2 / 38", Scene.LibText("Complete_"));
			// Rewards read 2/20 first, counting states 2 and 3, then 3/21 in the list, counting
			// states 1 to 3. Items read 2/20 in both layouts.
			Scene.LibLoad("LibGohoubi");
			Assert.Equal("2／20", Scene.LibText("Complete"));
			Scene.LibLoad("LibUsemono");
			Assert.Equal("2 / 20", Scene.LibText("Complete"));
			Scene.LibListViews();
			Scene.LibLoad("LibAkatarou");
			Assert.Equal("収集率：3/38", Scene.LibText("Complete"));
			Scene.LibLoad("LibGohoubi");
			Assert.Equal("収集率：3/21", Scene.LibText("Complete"));
			// In the list, seen reward 2 has no New badge, while ungranted reward 3 and item 2
			// hide their names behind question marks.
			Assert.Null(GameObject.Find("2/New"));
			Assert.Equal("?????", Scene.LibText("3/Name"));
			Scene.LibLoad("LibUsemono");
			Assert.Equal("収集率：2/20", Scene.LibText("Complete"));
			Assert.Equal("????", Scene.LibText("2/Name"));
			Scene.NoErrors();
		}

		[Fact]
		public void TheCharacterListOpensAnUnlockedCellsCardMarksItSeenAndReplaysItsStory()
		{
			DataManager d = Scene.LibBoot();
			Scene.LibListViews();
			// Ab_Aka_y[7] unlocks cell 15 and Ai_Aka[15] = 1 badges it New. Cell 16 stays
			// untappable.
			d.Ab_Aka_y[7] = true; d.Ai_Aka[15] = 1;
			Scene.LibLoad("LibAkatarou");
			Scene.LibSpread();
			GameObject cell = GameObject.Find("15");
			Assert.False(Of<BoxCollider2D>("16").enabled);
			Assert.NotNull(cell.transform.Find("New"));
			UnityHost.TapOn(cell);
			UnityHost.Frame();
			LibraryManager lib = LibraryManager.Instance;
			// The card reads index 15's name and intro but shows the y sprite at index 7. Opening
			// it removes the badge and sets the state to 2.
			Assert.Equal(lib.Ast_AkaName[15], Scene.LibText("NameText"));
			Assert.Equal(lib.Ast_AkaIntro[15], Scene.LibText("IntroText"));
			Assert.Same(lib.As_Aka_y[7], Of<Image>("ZoomAka").sprite);
			Assert.Null(cell.transform.Find("New"));
			Assert.Equal(2, d.Ai_Aka[15]);
			Scene.LibButton("ReplayBtn").ReplayBtn();
			Scene.NoErrors();
			UnityHost.Run(0.5f);
			// Cell 15 replays the non-happy story of level 12.
			Assert.Equal("NovelScene", Application.loadedLevelName);
			Assert.True(d.b_replay);
			Assert.Equal(new[] { 12, 1 }, new[] { lib.i_level, lib.i_chara });
			Assert.False(lib.b_happy);
		}

		[Fact]
		public void TheCharacterChartRevealsANewCharacterThenOpensItsCard()
		{
			DataManager d = Scene.LibBoot();
			d.Ai_Aka[3] = 1;
			Scene.LibLoad("LibAkatarou");
			UnityHost.Frame();
			// With only Ai_Aka[3] = 1 seeded, c3 is black and c4 has no collider at all.
			Assert.Null(GameObject.Find("c4").GetComponent<BoxCollider2D>());
			Assert.Equal(Color.black, Of<Image>("c3/aka").color);
			// A tap while the chart scrolls is no tap.
			LibAkaScrollCtrl scroll = Of<LibAkaScrollCtrl>("ScrollView");
			scroll.OnBeginDrag(new PointerEventData());
			UnityHost.TapOn(GameObject.Find("c3"));
			// The state stays 1 after 2 s because the drag was still running. After OnEndDrag and
			// a short pause, the same tap reveals the character and opens its card from index 3,
			// setting LibraryManager's index, level and chara to 3, 3 and 0.
			UnityHost.Run(2f);
			Assert.Equal(1, d.Ai_Aka[3]);
			scroll.OnEndDrag(new PointerEventData());
			UnityHost.Run(0.2f);
			UnityHost.TapOn(GameObject.Find("c3"));
			UnityHost.Run(2f);
			LibraryManager lib = LibraryManager.Instance;
			Assert.Equal(2, d.Ai_Aka[3]);
			Assert.Null(GameObject.Find("c3/NEW"));
			Assert.Equal(Color.white, Of<Image>("c3/aka").color);
			Assert.Equal(lib.Ast_AkaIntro[3], Scene.LibText("zoom/IntroText"));
			Assert.Same(lib.As_AkaName[3], Of<Image>("zoom/NameImage").sprite);
			Assert.Equal(new[] { 3, 3, 0 }, new[] { lib.i_index, lib.i_level, lib.i_chara });
			Scene.NoErrors();
		}

		[Fact]
		public void TheRewardBookBadgesStampedRewardsAndTheirCardsMarkThemSeen()
		{
			DataManager d = Scene.LibBoot();
			d.Ai_Goh[4] = 2; d.Ai_Goh[5] = 3; d.Ai_Goh[7] = 1;
			Scene.LibLoad("LibGohoubi");
			UnityHost.Frame();
			// In the first layout, reward 7 at state 1 has no cell 8, and seen reward 5 shows in
			// cell 6 without New. Tapping cell 5 opens reward 4's card with its quest text plus
			// "！" and moves it from 2 to 3.
			Assert.Null(GameObject.Find("8"));
			Assert.Null(GameObject.Find("6/New"));
			UnityHost.TapOn(GameObject.Find("5"));
			UnityHost.Frame();
			LibraryManager lib = LibraryManager.Instance;
			Assert.Equal(lib.Ast_GohIntro[4], Scene.LibText("zoom/IntroBack/Introduction"));
			Assert.Equal(lib.Ast_GohQuest[4] + "！", Scene.LibText("condition"));
			Assert.Same(lib.As_GohName[4], Of<Image>("zoom/Name").sprite);
			Assert.Same(lib.As_Gohoubi[4], Of<Image>("ZoomGoh").sprite);
			Assert.Equal(3, d.Ai_Goh[4]);
			Assert.Null(GameObject.Find("5/New"));
			Away();
			Assert.Null(GameObject.Find("zoom"));
			// The list layout does show reward 7 with New, and opening its card moves it to 3.
			Scene.LibListViews();
			Scene.LibLoad("LibGohoubi");
			Scene.LibSpread();
			Assert.NotNull(GameObject.Find("7/New"));
			UnityHost.TapOn(GameObject.Find("7"));
			UnityHost.Frame();
			Assert.Equal(lib.Ast_GohIntro[7], Scene.LibText("zoom/IntroBack/Introduction"));
			Assert.Equal(3, d.Ai_Goh[7]);
			Scene.NoErrors();
		}

		[Fact]
		public void TheLostItemBookTalksOnTheFirstVisitThenItsItemsOpenTheirCards()
		{
			DataManager d = Scene.LibBoot();
			d.Ai_Use[0] = 1; d.Ai_Use[2] = 1;
			// b_first makes the first visit talk and locks LibUseCloseBtn, and item 0 is already
			// at 2 by 0.2 s. Four off-screen taps end the talk, clear b_first, free the back
			// button and leave item 0's card open.
			EventManager.Instance.b_first = true;
			Scene.LibLoad("LibUsemono");
			UnityHost.Run(0.2f);
			Assert.StartsWith("ややっ", Scene.LibText("TalkText"));
			Assert.False(Of<Button>("LibUseCloseBtn").interactable);
			Assert.Equal(2, d.Ai_Use[0]);
			for (int i = 0; i < 4; i++) Away();
			UnityHost.Frame();
			Assert.False(EventManager.Instance.b_first);
			Assert.Null(GameObject.Find("useTalk"));
			Assert.True(Of<Button>("LibMenuBackButton").interactable);
			LibraryManager lib = LibraryManager.Instance;
			Assert.Equal(lib.Ast_UseIntro[0], Scene.LibText("Introduction"));
			Away();
			Assert.Null(GameObject.Find("zoom"));
			// Item 2 sits in cell 3, which counts from 1 as the reward cells do; opening it moves
			// the item to 2.
			Assert.NotNull(GameObject.Find("3/New"));
			UnityHost.TapOn(GameObject.Find("3"));
			UnityHost.Frame();
			Assert.Equal(lib.Ast_UseIntro[2], Scene.LibText("Introduction"));
			Assert.Same(lib.As_UseName[2], Of<Image>("zoom/Name").sprite);
			Assert.Equal(2, d.Ai_Use[2]);
			Scene.NoErrors();
		}
	
		[Fact]
		public void TheLevelMenuInTheTutorialLocksItsButtonsAndShowsTheGuide()
		{
			Scene.LibBoot().b_tutrial = true;
			Scene.LibLoad("LvMenuScene");
			// In the tutorial every button tagged RoomBtns is disabled. The guide talk sits under
			// FadeBlack at (0, −480) over a 0.35-alpha shade.
			Assert.All(GameObject.FindGameObjectsWithTag("RoomBtns"), b => Assert.False(b.GetComponent<Button>().enabled));
			Transform talk = GameObject.Find("TutrialTalkBack").transform;
			Assert.Equal("FadeBlack", talk.parent.name);
			Assert.True(talk.localPosition == new Vector3(0, -480, 0));
			Assert.Equal(0.35f, Of<Image>("FadeBlack").color.a);
			Scene.NoErrors();
		}

		[Fact]
		public void AfterTheFourthVisitTheLevelMenusCharacterPlaysAVideoAndItsWindowGivesThePoints()
		{
			DataManager d = Scene.LibBoot(true);
			// With i_tapLvBtn at 4 and i_TimeLvAd seeded, a tap on the character waits until
			// AdfuriManager reports status 6. After that the character is removed, the counter
			// resets to 0, and closing the point window adds 10 points.
			EventManager.Instance.i_tapLvBtn = 4;
			d.i_TimeLvAd = 18000;
			Scene.LibLoad("LvMenuScene");
			UnityHost.TapOn(GameObject.Find("tap"));
			Scene.RunUntil(() => AdfuriManager.Instance.i_status == 6);
			Assert.Null(GameObject.Find("akatarou"));
			Assert.Equal(0, EventManager.Instance.i_tapLvBtn);
			Assert.Equal("pt1 pt0 pt11 pt12", string.Join(" ", GameObject.Find("GetPointWin/pointBack").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name)));
			Of<LvGetAPCloseCtrl>("CloseBtn").CloseProc();
			UnityHost.Frame();
			Assert.Equal(10, d.i_point);
			Assert.Null(GameObject.Find("GetPointWin"));
			Scene.NoErrors();
		}

		[Fact]
		public void TheFoodKindShopSellsAKindForItsPrice()
		{
			DataManager d = Scene.LibBoot();
			d.i_point = 1500;
			Scene.LibLoad("LvMenuScene");
			Scene.LibGo(() => Scene.LibButton("BtnEsaK").LvEsaKBtn(), "LvFoodKind");
			// Worked numbers: 1500 AP against a 1,000 AP price leaves 500. The tap plays SE 0,
			// buying sets Ab_Esa[1], and the list and point readout update without reloading the
			// scene.
			Assert.Equal("1,000AP", Scene.LibText("1/Price"));
			Assert.Equal("購入済み", Scene.LibText("0/Price"));
			UnityHost.TapOn(GameObject.Find("1/Btn"));
			Assert.True(Scene.LibSE(0));
			UnityHost.Frame();
			Assert.Equal("「チョコレート」購入", Scene.LibText("confirm/Name"));
			Assert.Equal("1,500 AP → 500 AP", Scene.LibText("confirm/Price"));
			Scene.LibButton("BuyBtn").LvEsaKBuyBtn();
			UnityHost.Frame();
			Assert.Null(GameObject.Find("confirm"));
			Assert.True(d.Ab_Esa[1]);
			Assert.Equal("購入済み", Scene.LibText("1/Price"));
			Assert.Equal("500AP", Scene.LibText("AiPoint"));
			Scene.LibGo(() => Scene.LibButton("LvMenuBackButton").LvMenuBackBtn(), "LvMenuScene");
			Scene.NoErrors();
		}

		[Fact]
		public void TheFoodSizeShopSellsTheNextLevelOnly()
		{
			DataManager d = Scene.LibBoot();
			d.i_point = 1000;
			Scene.LibLoad("LvMenuScene");
			Scene.LibGo(() => Scene.LibButton("BtnEsaS").LvEsaSBtn(), "LvFoodSize");
			Scene.LibSpread();
			Assert.Equal("購入済み", Scene.LibText("0/Price"));
			// Only the next level is priced; the one after shows ???AP. Buying takes 1000 to 200
			// and sets i_ESAVLV to 2 and i_MAXESA to 6, which unlocks entry 2 offering 7. This
			// confirm price is written without thousands separators.
			Assert.Equal("800AP", Scene.LibText("1/Price"));
			Assert.Equal("???AP", Scene.LibText("2/Price"));
			UnityHost.TapOn(GameObject.Find("1/Btn"));
			UnityHost.Frame();
			Assert.Equal("餌の最大表示数を6にしますか？", Scene.LibText("confirm/Name"));
			Assert.Equal("1000 AP → 200 AP", Scene.LibText("confirm/Price"));
			Scene.LibButton("BuyBtn").LvEsaVBuyBtn();
			UnityHost.Frame();
			Assert.Equal(new[] { 200, 2, 6 }, new[] { d.i_point, d.i_ESAVLV, d.i_MAXESA });
			Assert.Equal("購入済み", Scene.LibText("1/Price"));
			Assert.Equal("餌の最大表示数を\n【7】にする。", Scene.LibText("2/Main"));
			Assert.True(Of<BoxCollider2D>("2/Btn").enabled);
			Scene.NoErrors();
		}

		[Fact]
		public void TheExerciseShopSellsAKindAndSaysSoUntilTheNextTap()
		{
			DataManager d = Scene.LibBoot();
			d.i_point = 3000;
			Scene.LibLoad("LvMenuScene");
			Scene.LibGo(() => Scene.LibButton("BtnExeK").LvExeKBtn(), "LvExercise");
			Scene.LibSpread();
			UnityHost.TapOn(GameObject.Find("1/Btn"));
			UnityHost.Frame();
			Assert.Equal("「ストレッチ」購入", Scene.LibText("confirm/Name"));
			// 3000 AP buys exactly, leaving 0. The confirm then switches to a purchased message
			// and drops its Price line, and it closes only on the next tap.
			Assert.Equal("3,000 AP → 0 AP", Scene.LibText("confirm/Price"));
			Scene.LibButton("ExeKBuyBtn").LvExeKBuyBtn();
			UnityHost.Frame();
			Assert.Equal(0, d.i_point);
			Assert.True(d.Ab_Exercise[1]);
			Assert.Equal("「ストレッチ」を購入しました！", Scene.LibText("confirm/Name"));
			Assert.Null(GameObject.Find("confirm/Price"));
			Away();
			Assert.Null(GameObject.Find("confirm"));
			Assert.Equal("購入済み", Scene.LibText("1/Price"));
			Assert.Equal("0AP", Scene.LibText("AiPoint"));
			Scene.NoErrors();
		}

		[Fact]
		public void AShopTapWithTooFewPointsPlaysTheRefusalAndOpensNothing()
		{
			Scene.LibBoot().i_point = 500;
			foreach (string shop in new[] { "LvFoodKind", "LvFoodSize", "LvExercise" })
			{
				// 500 AP is below entry 1's price in every shop. The tap plays SE 28 instead of 0
				// and opens no FadeBlack, and StopSE resets the sound before the next shop is
				// checked.
				Scene.LibLoad(shop);
				Scene.LibSpread();
				UnityHost.TapOn(GameObject.Find("1/Btn"));
				Assert.True(Scene.LibSE(28), shop);
				Assert.False(Scene.LibSE(0), shop);
				Assert.Null(GameObject.Find("FadeBlack"));
				SoundManager.Instance.StopSE();
			}
			Scene.NoErrors();
		}
	
		[Fact]
		public void TheHelpViewerPagesToItsLastPageAndTheStoreBannerOpensTheStore()
		{
			Scene.LibInRoom(d => { });
			// The banner is placed at y 350 so a tap on it can find its collider.
			UnityHost.Build(() => Scene.Obj("BtnBanner", null, null, typeof(BoxCollider2D), typeof(BtnBannerCtrl)).transform.localPosition = new Vector3(0, 350, 0));
			Of<FooterButtons>("BtnCopyRight").TapCopyRightButton();
			UnityHost.Frame();
			Assert.False(Of<Image>("Left").enabled);
			// On the first page Left is hidden. Seven Right taps reach the last page, where the
			// Button image shows and Right's collider turns off; one Left tap then puts Panel7 at
			// (0, −50) and shows both arrows.
			for (int i = 0; i < 7; i++) UnityHost.TapOn(GameObject.Find("Right"));
			Assert.True(Of<Image>("CopyRightMenu/Button").enabled);
			Assert.False(Of<BoxCollider2D>("Right").enabled);
			UnityHost.TapOn(GameObject.Find("Left"));
			Assert.True(GameObject.Find("Panel7").transform.localPosition == new Vector3(0, -50, 0));
			Assert.True(Of<Image>("Left").enabled && Of<Image>("Right").enabled);
			// The banner tap is checked by the OpenURL line that UnityHost logs.
			UnityHost.TapOn(GameObject.Find("BtnBanner"));
			Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.app", UnityHost.Logs);
			Scene.NoErrors();
		}
	}
}
