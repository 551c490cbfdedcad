/*
 * Drives the exercise feature through the room menu, ExerciseScene's talk and result roll, the
 * point countdown, and the two ways back from zero points, a video and a purchase. Room builds the
 * room with a setup applied to DataManager, and OpenMenu and EnterExercise chain the menu steps.
 * ResultShown waits out the result panel. Scene timing uses simulated seconds, while NextSecond
 * waits on the real clock, which DataManager's per-second update follows.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class ExerciseTests
	{
		static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
		static DataManager Data { get { return DataManager.Instance; } }
		/// <summary>
		/// Indexed like As_Results: the expected weight is the base times the entry for the result
		/// art shown.
		/// </summary>
		static readonly float[] Multiplier = { 0.5f, 1f, 1.3f };

		/// <summary>The room with the given exercise points (and only the given exercise unlocked).</summary>
		static void Room(int points, int kind = 0, bool network = false)
		{
			Scene.ExerciseRoom(delegate(DataManager d)
			{
				d.i_ExcPoint = points;
				d.Ab_Exercise = new bool[10];
				d.Ab_Exercise[kind] = true;
			}, network);
		}

		/// <summary>The footer's exercise button opens the menu; its Start and Update run.</summary>
		static void OpenMenu()
		{
			Get<FooterButtons>("BtnExercise").TapExerciseButton();
			UnityHost.Frame();
			UnityHost.Frame();
		}

		/// <summary>ExerciseScene entered from the room's menu, its talk begun.</summary>
		static void EnterExercise(int kind)
		{
			Room(3, kind);
			OpenMenu();
			Get<FooterButtons>("ExeDoBtn").ExeDoBtn();
			// 1.7 seconds cover the scene load and the start of the talk.
			UnityHost.Run(1.7f);
		}

		/// <summary>The result's art index, once the panel is up and the white flash gone.</summary>
		static int ResultShown()
		{
			UnityHost.Run(1.1f);
			Assert.True(Get<Button>("BtnClose").interactable);
			return Array.IndexOf(EventManager.Instance.As_Results, Get<Image>("ResultText").sprite);
		}

		/// <summary>One frame just after the wall clock's next second: DataManager's clock ticks once.</summary>
		static void NextSecond()
		{
			// Sleeps to about 20 ms past the next whole second: at 300 ms it sleeps 720.
			Thread.Sleep(1020 - DateTime.Now.Millisecond);
			UnityHost.Frame();
		}

		[Fact]
		public void TheMenuSpendsAPointKeepsTheFoodCountAndLoadsTheExerciseScene()
		{
			Room(3);
			// 8.5 seconds, so the food count is above zero and its keeping can be checked.
			UnityHost.Run(8.5f);   // the first foods come
			int foods = GameObject.FindGameObjectsWithTag("Esa").Length;
			Assert.True(foods > 0);
			OpenMenu();
			// With 3 points the menu dims the room, disables the library button and offers only
			// the do button.
			Assert.NotNull(GameObject.Find("FadeBlack"));
			Assert.False(Get<Button>("BtnLibrary").interactable);
			Assert.Null(GameObject.Find("ExeBuyBtn"));
			Assert.Null(GameObject.Find("CloseBtn"));
			Assert.True(Get<Button>("ExeDoBtn").interactable);

			Get<FooterButtons>("ExeDoBtn").ExeDoBtn();
			// The point is spent and the food count stored at once; the scene follows 0.6 seconds
			// later.
			Assert.Equal(2, Data.i_ExcPoint);
			Assert.Equal(foods, Data.i_dispEsa);
			UnityHost.Run(0.6f);
			Assert.Equal("ExerciseScene", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find("TalkingMask").GetComponent<ExerciseTalkCtrl>());
			Scene.NoErrors();
		}

		[Fact]
		public void TheExerciseAddsItsPointsPlaysItsTalkRollsTheResultAndTheRoomAddsTheWeight()
		{
			EnterExercise(0);
			Assert.True(Data.b_exercise);
			Assert.Equal(300, Data.i_point);
			Assert.Equal(1.5f, Data.f_exercise);
			Assert.Same(Get<ExerciseTalkCtrl>("TalkingMask").As_ExSprites[0], Get<Image>("ExImage").sprite);

			// Indexed by the number before '_' in each line: 0 is the pet's own name, and 7 is
			// blank with NameBG hidden.
			string[] names = { Data.t_name, "排水溝さん", "垢太郎", "ユート", "カイ", "ロウ", "猿", "", "街の人" };
			// Each line ends in ^ and a newline, so the last split piece is not a line and the
			// loop stops before it.
			string[] lines = (Resources.Load("Exercise/ExTalk0") as TextAsset).text.Split(new[] { "^\n" }, StringSplitOptions.None);
			for (int i = 0; i < lines.Length - 1; i++)
			{
				string[] line = lines[i].Split('_');
				UnityHost.Tap(Vector3.zero);   // the whole line at once
				Assert.Equal(line[1], Get<Text>("TalkText").text);
				Assert.Equal(names[int.Parse(line[0])], Get<Text>("NameText").text);
				Assert.Equal(line[0] != "7", Get<Image>("NameBG").enabled);
				Assert.Equal(0, Data.i_exeCnt);
				UnityHost.Tap(Vector3.zero);   // the next line, or the result after the last
			}
			// Only the last line's second tap, the one that opens the result, counts the exercise.
			Assert.Equal(1, Data.i_exeCnt);
			float weight = 1.5f * Multiplier[ResultShown()];
			Assert.Equal(weight, Data.f_exercise, 3);
			Assert.Equal("体重：+" + weight.ToString("F1") + "g", Get<Text>("weight").text);
			Assert.Equal("AP：+300AP", Get<Text>("point").text);

			Get<CloseButtons>("BtnClose").CloseBackRoom();
			// 3.5 seconds take the game back to the room, which moves f_exercise onto f_weight and
			// clears the exercise flag.
			UnityHost.Run(3.5f);
			Assert.Equal("RoomScene", Application.loadedLevelName);
			Assert.Equal(weight, Data.f_weight, 3);
			Assert.Equal(0f, Data.f_exercise);
			Assert.False(Data.b_exercise);
			Assert.True(Get<Button>("BtnExercise").enabled);
			Scene.NoErrors();
		}

		[Fact]
		public void TheRollIsHalfForTwoInTenSingleForSixAndOnePointThreeForTwo()
		{
			EnterExercise(0);
			for (int roll = 0; roll < 10; roll++)
			{
				// Finds the smallest seed whose first Next(0, 10) equals roll. Rolls 0 and 1
				// expect the half art, 2 to 7 the single one, and 8 and 9 the 1.3 one.
				int seed = 0;
				while (new System.Random(seed).Next(0, 10) != roll) seed++;
				// Base 10 and no sprite in each round, so every result is read fresh: roll 9
				// expects 13.
				Data.f_exercise = 10f;
				Get<Image>("ResultText").sprite = null;
				UnityHost.Seed(seed);
				EventManager.Instance.ExResultShow();
				int k = ResultShown();
				Assert.Equal(roll < 2 ? 0 : roll < 8 ? 1 : 2, k);
				Assert.Equal(10f * Multiplier[k], Data.f_exercise, 3);
			}
			Scene.NoErrors();
		}

		[Fact]
		public void TheMenuShowsThePointsAndCountsDownToTheNextOne()
		{
			Room(1);
			NextSecond();
			// 3725 seconds are 1 h 2 min 5 s, shown at once and one second less after the next
			// second.
			Data.i_TimeExp = 3725;
			OpenMenu();
			Image num = GameObject.Find("ExcPointMark").transform.GetChild(0).GetComponent<Image>();
			ExcPointMarkCtrl mark = GameObject.Find("ExcPointMark").GetComponent<ExcPointMarkCtrl>();
			Assert.Same(mark.As_Num[0], num.sprite);
			Assert.True(num.enabled);
			Text time = Get<Text>("TimeText");
			Assert.Equal("回復まで：01:02:05", time.text);
			NextSecond();
			Assert.Equal("回復まで：01:02:04", time.text);

			Data.i_TimeExp = 1;
			NextSecond();
			// The timer runs out: 1 becomes 2 points, the digit sprite moves to As_Num[1], and the
			// countdown restarts at one hour.
			Assert.Equal(2, Data.i_ExcPoint);
			Assert.Same(mark.As_Num[1], num.sprite);
			Assert.Equal("回復まで：01:00:00", time.text);
			Scene.NoErrors();
		}

		[Fact]
		public void TheZeroChargeWaitsAnHourFromTheLastVideoAndOnlyAtZeroPoints()
		{
			Room(1);
			// 59 minutes since the last video is too soon; after 61 minutes the charge is allowed
			// only at 0 points.
			PlayerPrefs.SetString("ADMOVE", (DateTime.Now - new TimeSpan(0, 59, 0)).Ticks.ToString());
			Data.i_ExcPoint = 0;
			UnityHost.Frame();
			Assert.False(EventManager.Instance.b_AdGet);
			PlayerPrefs.SetString("ADMOVE", (DateTime.Now - new TimeSpan(1, 1, 0)).Ticks.ToString());
			Data.i_ExcPoint = 1;
			UnityHost.Frame();
			Assert.False(EventManager.Instance.b_AdGet);
			Data.i_ExcPoint = 0;
			UnityHost.Frame();
			Assert.True(EventManager.Instance.b_AdGet);
			Scene.NoErrors();
		}

		[Fact]
		public void AVideoAtZeroPointsGivesOnePointAndReopensTheMenu()
		{
			Room(0, network: true);
			PlayerPrefs.SetString("ADMOVE", (DateTime.Now - new TimeSpan(2, 0, 0)).Ticks.ToString());
			UnityHost.Frame();
			Assert.Equal(1, AdfuriManager.Instance.i_status);
			OpenMenu();
			FooterButtons footer = Get<FooterButtons>("BtnExercise");
			// At zero points with a video ready, the do button wears the ad sprite, the title
			// shows s_cap2 and the point mark is hidden.
			Assert.Same(footer.s_ExeAdBtn, Get<Image>("ExeDoBtn").sprite);
			Assert.Same(Get<ExePBuyBtnCtrl>("ExeBuyBtn").s_cap2, Get<Image>("Title").sprite);
			Assert.False(Get<Image>("ExcPointMark").enabled);

			GameObject menu = GameObject.Find("ExerciseMenu");
			Get<FooterButtons>("ExeDoBtn").ExeDoBtn();
			Assert.False(Get<Button>("ExeCloseBtn").interactable);
			Scene.RunUntil(() => AdfuriManager.Instance.i_status == 6);
			// Status 6 ends the video: one point, b_AdGet cleared and ADMOVE rewritten within the
			// last minute.
			Assert.Equal(1, Data.i_ExcPoint);
			Assert.False(EventManager.Instance.b_AdGet);
			Assert.True(DateTime.Now.Ticks - Convert.ToInt64(PlayerPrefs.GetString("ADMOVE")) < TimeSpan.TicksPerMinute);
			// Unity's == reports a destroyed object as null, which Assert.Null on the held
			// reference would not; the menu then reopens in its normal form.
			Assert.True(menu == null);
			Assert.Null(GameObject.Find("ExeBuyBtn"));
			Assert.NotSame(footer.s_ExeAdBtn, Get<Image>("ExeDoBtn").sprite);
			Assert.True(Get<Image>("ExcPointMark").enabled);
			Scene.NoErrors();
		}

		[Fact]
		public void ABoughtRefillGivesThreePointsWhenTheMenuClosesOrTheShopPauses()
		{
			Room(0);
			OpenMenu();
			Get<FooterButtons>("ExeBuyBtn").ExeBuyBtn();
			Assert.False(Get<Button>("ExeCloseBtn").interactable);
			// Yes opens the store's purchase view; the pause pair is the app leaving for the store
			// and coming back, and No closes the confirm without crediting.
			Get<FooterButtons>("YesBtn").BuyYESBtn();
			Assert.Contains(UnityHost.Logs, l => l.Contains("purchase view opened"));
			UnityHost.Pause(true);
			AppC.SetItemCount(Settings.STORE_ID.E120E, 1);   // the store sold one
			UnityHost.Pause(false);
			Get<FooterButtons>("NoBtn").BuyNOBtn();
			UnityHost.Frame();
			Assert.Null(GameObject.Find("buyconfirm"));
			Assert.True(Get<Button>("ExeCloseBtn").interactable);
			Assert.Equal(Color.white, Get<Image>("ExerciseMenu").color);
			Assert.Equal(0, Data.i_ExcPoint);

			// Closing the menu consumes the sold item: 3 points, saved under ExePoint, the store
			// count back to 0 and the footer button enabled.
			Get<CloseButtons>("ExeCloseBtn").CloseBuyConfirm();
			UnityHost.Frame();
			Assert.Equal(3, Data.i_ExcPoint);
			Assert.Equal(3, PlayerPrefs.GetInt("ExePoint"));
			Assert.Equal(0, AppC.GetConsumableItemCount(Settings.STORE_ID.E120E));
			Assert.Null(GameObject.Find("ExerciseMenu"));
			Assert.True(Get<Button>("BtnExercise").interactable);

			// Bought from the point shop's window: credited when the app pauses for the store.
			Data.i_ExcPoint = 0;
			// With the point shop window under Canvas, the pause itself credits the purchase.
			Scene.Obj("BuyMenuBack", GameObject.Find("Canvas"));
			AppC.SetItemCount(Settings.STORE_ID.E120E, 1);
			UnityHost.Pause(true);
			Assert.Equal(3, Data.i_ExcPoint);
			Assert.Equal(0, AppC.GetConsumableItemCount(Settings.STORE_ID.E120E));
			Scene.NoErrors();
		}

		[Fact]
		public void AtZeroPointsWithNoVideoTheMenuOffersOnlyBuyingAndAnUnpaidCloseGivesNothing()
		{
			Room(0);
			PlayerPrefs.SetString("ADMOVE", (DateTime.Now - new TimeSpan(2, 0, 0)).Ticks.ToString());
			UnityHost.Frame();
			Assert.True(EventManager.Instance.b_AdGet);   // allowed, but no video is ready (no network)
			OpenMenu();
			Assert.Null(GameObject.Find("ExeDoBtn"));
			Assert.Null(GameObject.Find("CloseBtn"));
			Data.i_ExcPoint = 1;	// a point won back while the menu is open
			UnityHost.Frame();
			Scene.NoErrors();
			Data.i_ExcPoint = 0;
			GameObject buy = GameObject.Find("ExeBuyBtn");
			// With no do button, the buy button moves to (-85, -208) and shows s_buy2.
			Assert.Equal(new Vector3(-85, -208, 0), buy.transform.localPosition);
			Assert.Same(buy.GetComponent<ExePBuyBtnCtrl>().s_buy2, buy.GetComponent<Image>().sprite);

			// The whole buy path with no item sold: closing gives nothing, and the menu goes.
			buy.GetComponent<FooterButtons>().ExeBuyBtn();
			Get<FooterButtons>("YesBtn").BuyYESBtn();
			Get<FooterButtons>("NoBtn").BuyNOBtn();
			Get<CloseButtons>("ExeCloseBtn").CloseBuyConfirm();
			UnityHost.Frame();
			Assert.Equal(0, Data.i_ExcPoint);
			Assert.Null(GameObject.Find("ExerciseMenu"));
			Scene.NoErrors();
		}
	}
}
