/*
 * Room tests: each test builds the room through Scene.Room with a delegate that sets up
 * DataManager beforehand. It then drives frames, taps and time through UnityHost and checks
 * DataManager, EventManager and the objects in the scene. The static lookups search again on every
 * access, so after an object is destroyed or spawned they show the current scene. SeedFor picks a
 * System.Random seed so that the lost-item orb's tap draw falls where a test needs it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The room (issue 8): entry, food, gauge and level-up, fever, login bonus,
	/// lost-item orbs, crash stages.</summary>
	public class RoomTests
	{
		/// <summary>
		/// Each property reads the current singleton or searches the scene anew, so none of them
		/// caches an object across frames.
		/// </summary>
		static DataManager Data { get { return DataManager.Instance; } }
		static EventManager Events { get { return EventManager.Instance; } }
		static GameObject[] Foods { get { return GameObject.FindGameObjectsWithTag("Esa"); } }
		static GameObject[] RoomButtons { get { return GameObject.FindGameObjectsWithTag("RoomBtns"); } }
		static readonly Vector3 Aside = new Vector3(-300, 300, 0);	// a point no collider covers

		/// <summary>
		/// The name of the clip on SoundManager's AudioSource shows which BGM is playing.
		/// </summary>
		static string Bgm { get { return SoundManager.Instance.GetComponent<AudioSource>().clip.name; } }

		/// <summary>The first start of the day (05:00 passed since the last).</summary>
		static void NewDay() { PlayerPrefs.SetString("FIRST", DateTime.Now.AddDays(-2).Ticks.ToString()); }

		[Fact]
		public void EnteringTheRoomSetsItUpForThePetAndStartsTheEventLoop()
		{
			// With i_level 2, the background must be As_room[1], the tag "Lv3" and the name
			// Ast_AkaName[2].
			Scene.Room(d => { d.i_level = 2; d.f_weight = 10; d.f_esaNokori = 0.5f; d.i_dispEsa = 2; d.i_esaRebirthTime = 6; });
			Assert.Same(GameObject.Find("BackGround").GetComponent<NewRoomBackCtrl>().As_room[1], GameObject.Find("BackGround").GetComponent<Image>().sprite);
			Assert.Equal("Lv3", GameObject.Find("NameTag").GetComponent<Text>().text);
			Assert.Equal(LibraryManager.Instance.Ast_AkaName[2], GameObject.Find("NameTxt").GetComponent<Text>().text);
			Assert.Equal(1, Data.Ai_Goh[0]);	// the level-3 achievement, from the quest check
			Assert.Equal(4, GameObject.Find("EsaLayer").transform.childCount);	// 2 left + 6 s away / 3
			Assert.Equal(4, PlayerPrefs.GetInt("DISPESA"));	// saved
			// On entry, 10 + 0.5 is expected to equal 10.5.
			Assert.Equal(10.5f, Data.f_weight, 4);	// the left-over weight

			// The tap count is set straight to the threshold, so the next quest check of the event
			// loop is the only thing that can set Ai_Goh[2].
			Data.i_akaTap = Settings.AkaTapCnt_1;
			Scene.RunUntil(() => Data.Ai_Goh[2] == 1);	// the event loop checks the quests
			// Four more seconds let the loop keep running, so any error it logs shows up in
			// NoErrors.
			UnityHost.Run(4f);
			Scene.NoErrors();
		}

		[Fact]
		public void EnteringAfterExerciseAddsItsWeightOverTwoSeconds()
		{
			// 0.2 + 1.5 must reach 1.7 after about two seconds. The check at one second sees a
			// value between 0.5 and 1.4, so the weight is added over time, not all at once.
			Scene.Room(d => { d.b_exercise = true; d.f_exercise = 1.5f; d.f_weight = 0.2f; });
			Assert.False(GameObject.Find("BtnExercise").GetComponent<Button>().enabled);
			UnityHost.Run(1f);
			Assert.InRange(Data.f_weight, 0.5f, 1.4f);
			UnityHost.Run(1.2f);
			Assert.Equal(1.7f, Data.f_weight, 4);
			Assert.False(Data.b_exercise);
			Assert.True(GameObject.Find("BtnExercise").GetComponent<Button>().enabled);
			Scene.NoErrors();
		}

		[Fact]
		public void FoodOfTheUnlockedKindsSpawnsUpToTheMaximumAndNoFurther()
		{
			// All six kinds are unlocked and nine are waiting, but only five may appear.
			Scene.Room(d => { for (int i = 0; i < 6; i++) d.Ab_Esa[i] = true; d.i_dispEsa = 9; d.i_level = 6; });
			Assert.Equal(5, Foods.Length);	// the respawn stops at i_MAXESA
			float start = Time.time;	// the spawner's rounds come every 2.5 s from here
			Scene.RunUntil(() => Time.time >= start + 4.8f);
			// The spawner rounds come at 2.5 s and 5 s, so a tap at 4.8 s finds the pet eating at
			// the second round.
			UnityHost.TapOn(Foods[0]);	// the pet is eating at the second round
			UnityHost.Run(0.3f);
			// After a round that finds the pet eating, the spawn interval is expected to be 6.
			Assert.Equal(6f, Events.f_esa_birth);
			int most = 0;
			// 2400 frames, at 30 per frame-second, make 80 s. During the first 1800 frames (60 s),
			// a food is tapped every 60 frames (2 s) while five are out.
			for (int f = 0; f < 80 * 30; f++)	// for 60 s one of five is eaten now and then; 20 s to refill
			{
				if (f % 60 == 0 && f < 1800 && Foods.Length == 5) UnityHost.TapOn(Foods[0]);
				UnityHost.Frame();
				most = Math.Max(most, Foods.Length);
			}
			Assert.True(Data.i_esaGet >= 3);
			Assert.Equal(5, most);
			Assert.Equal(5, Foods.Length);
			foreach (GameObject food in Foods)
			{
				Assert.Same(GameObject.Find("EsaLayer").transform, food.transform.parent);
				// The sprite's index in As_Esa gives the food's kind, and its point must be that
				// kind's Af_EsaWeight.
				int kind = Array.IndexOf(Data.As_Esa, food.GetComponent<Image>().sprite);
				Assert.InRange(kind, 0, 5);
				Assert.Equal(Data.Af_EsaWeight[kind], food.GetComponent<EsaCtrl>().f_esaPoint);
			}
			Scene.NoErrors();
		}

		[Fact]
		public void WeightPastTheSpanLevelsUpKeepingTheExcessAndTheWindowGoesToTheStory()
		{
			// NovelScene is registered so the level-up can load it. 1.9 + 0.2 on a 2 g span leaves
			// 0.1 over.
			Scene.Room(d => { Scene.On("NovelScene", Program.Common); d.f_weight = 1.9f; d.i_dispEsa = 1; d.i_PlusPoint = 1; });
			UnityHost.TapOn(Foods[0]);	// 0.2 g on 1.9 g of a 2 g span
			UnityHost.Run(0.5f);
			Assert.True(Events.b_levelup);
			Assert.Equal(0.1f, Data.f_esaNokori, 4);
			Scene.RunUntil(() => GameObject.Find("LvupWin") != null);
			// The weight is capped at the span, and the 0.1 waits in f_esaNokori.
			Assert.Equal(2f, Data.f_weight);
			Assert.Same(Data.As_Aka_c[1], GameObject.Find("Akatarou").GetComponent<Image>().sprite);
			// i_PlusPoint 1 is expected to show as rising to 4.
			Assert.Contains("1AP → 4AP", GameObject.Find("LvupWin/Intro").GetComponent<Text>().text);
			Assert.Equal("akaBG", GameObject.Find("AkaOut").transform.parent.name);

			// The button clears b_levelup, and the story must load within 2 s with the excess
			// still kept.
			GameObject.Find("LvupBtn").GetComponent<FooterButtons>().TapLvUpWinButton();
			Assert.False(Events.b_levelup);
			Scene.RunUntil(() => Application.loadedLevelName == "NovelScene", 2f);
			Assert.Equal(0.1f, Data.f_esaNokori, 4);
			Scene.NoErrors();
		}

		[Fact]
		public void AtLevels7And13TheLevelUpGoesToTheStoryDirectlyWithTheCharacterPickedAt7()
		{
			foreach (int level in new[] { 7, 13 })
			{
				Scene.Room(d =>
				{
					Scene.On("NovelScene", Program.Common);
					d.i_level = level;
					d.i_chara = level == 7 ? 0 : 1;
					d.b_answer2 = true;
					// The weight is set 0.5 short of the span between this level and the one
					// before. f_esaNokori 1 then passes the span by 0.5 on entry.
					d.f_weight = d.Af_AkaWeight[level] - d.Af_AkaWeight[level - 1] - 0.5f;
					d.f_esaNokori = 1;	// left over: on entry it passes the span
				});
				bool window = false;
				// The |= keeps window true once the level-up window has been seen, even if it is
				// gone by the time the story loads.
				Scene.RunUntil(() => (window |= GameObject.Find("LvupWin") != null) || Application.loadedLevelName == "NovelScene");
				Assert.False(window);
				// At level 7 the character, which starts at 0, is expected to become 2. At 13 it
				// stays 1.
				Assert.Equal(level == 7 ? 2 : 1, Data.i_chara);
				Assert.False(Events.b_levelup);
				Scene.NoErrors();
			}
		}

		[Fact]
		public void TheFlowingObjectStartsFeverAndTwelveSecondsOfFeverEndIt()
		{
			Scene.Room();
			Data.i_TimeFev = 3602;
			// While b_crash is set, no flowing object may appear for three seconds. Clearing it
			// lets the object come.
			Events.b_crash = true;	// no flowing object while the pet is crashing
			UnityHost.Run(3f);
			Assert.Null(GameObject.Find("HAISUIKOU"));
			Events.b_crash = false;
			Scene.RunUntil(() => GameObject.Find("HAISUIKOU") != null);
			Assert.True(Events.b_haiFlow);
			Assert.Empty(Foods);

			UnityHost.TapOn(GameObject.Find("HAISUIKOU"));
			Assert.True(Events.b_fever);
			Assert.Null(GameObject.Find("HAISUIKOU"));
			Assert.All(RoomButtons, b => Assert.False(b.GetComponent<Button>().interactable));
			Assert.Equal("BGM0", Bgm);
			Assert.NotNull(GameObject.Find("band_11"));
			UnityHost.Run(1f);
			// Five foods in one second follow from the 0.1 s fever spawn, bounded by the food
			// maximum.
			Assert.Equal(5, Foods.Length);	// fever food comes every 0.1 s

			// 13 is past the 12 seconds of fever the test name gives.
			Data.i_TimeFevd = 13;
			Scene.RunUntil(() => !Events.b_fever);
			// One more frame lets the buttons become interactable again before the check.
			UnityHost.Frame();
			Assert.All(RoomButtons, b => Assert.True(b.GetComponent<Button>().interactable));
			Assert.Equal("BGM1", Bgm);
			Assert.Null(GameObject.Find("band_11"));
			// The spawn interval returns to 2.5, and the fever timer restarts from 0.
			Assert.Equal(2.5f, Events.f_esa_birth);
			Assert.Equal(0, Data.i_TimeFev);
			Scene.NoErrors();
		}

		[Fact]
		public void TheDaysFirstEntryPutsTheCakeInAndEatingItGivesPointsAndAnEighthOfTheSpan()
		{
			// The span is 2 g here, and an eighth of it is 0.25. 0.5 ends at 0.75, while 1.9 would
			// reach 2.15 and level up.
			foreach (float weight in new[] { 0.5f, 1.9f })
			{
				Scene.Room(d => { NewDay(); d.i_point = 50; d.f_weight = weight; });
				GameObject cake = GameObject.Find("HOLLCAKE");
				Assert.True(Data.b_FirstTime);
				Events.b_crash = true;	// a tap the crash turns away leaves the cake for later
				UnityHost.TapOn(cake);
				Assert.True(cake.GetComponent<CircleCollider2D>().enabled);
				Events.b_crash = false;
				UnityHost.TapOn(GameObject.Find("Akatarou"));	// a pat while the cake waits is kept
				UnityHost.TapOn(cake);
				Scene.RunUntil(() => cake == null);
				// 50 + 100 from the cake, plus one i_PlusPoint from the pat.
				Assert.Equal(150 + Data.i_PlusPoint, Data.i_point);
				Assert.False(Data.b_FirstTime);
				// 1.75 is the span minus the cake's 0.25. Above it, the cake passes the span.
				if (weight < 1.75f)
				{
					Assert.Equal(weight + 0.25f, Data.f_weight, 4);
					Assert.All(RoomButtons, b => Assert.True(b.GetComponent<Button>().interactable));
				}
				else
				{
					Assert.True(Events.b_levelup);	// past the cap: the rest waits in f_exercise
					// From 1.9, the excess over 2 g is at most 0.15.
					Assert.InRange(Data.f_exercise, 0.0001f, 0.15f);
				}
				Scene.NoErrors();
			}
		}

		[Fact]
		public void ACrashedPetGetsNoLoginCake()
		{
			// A crash time while away leaves the pet crashed on entry, so the first entry of the
			// day puts no cake in.
			Scene.Room(d => { NewDay(); d.i_TimeCrad = 1; });
			Assert.True(Data.b_FirstTime);
			Assert.Null(GameObject.Find("HOLLCAKE"));
			Scene.NoErrors();
		}

		[Fact]
		public void TheFirstOrbTalksThenFindsTheFirstLostItem()
		{
			Scene.Room(d => { d.i_showUse = 1; d.Ai_Aka[0] = 1; });
			GameObject orb = GameObject.Find("usemono");
			// The orb is expected to be yellow and placed inside the room's bounds.
			Assert.Equal(Color.yellow, orb.GetComponent<Image>().color);
			Assert.InRange(orb.transform.localPosition.x, Scene.RoomBL.x, Scene.RoomTR.x);
			Assert.InRange(orb.transform.localPosition.y, Scene.RoomBL.y, Scene.RoomTR.y);
			UnityHost.Run(1.2f);
			// Four talk pages, each closed by a tap on Aside, where no collider catches it.
			for (int page = 0; page < 4; page++)
			{
				Assert.NotNull(GameObject.Find("RepearTalk"));
				UnityHost.Tap(Aside);
				UnityHost.Frame();
			}
			Assert.Null(GameObject.Find("RepearTalk"));

			// Tapping "Usemono" must find item 0, show its name, enable the library button,
			// disable close and clear i_showUse.
			UnityHost.TapOn(GameObject.Find("Usemono"));
			UnityHost.Run(0.5f);
			Assert.Equal(1, Data.Ai_Use[0]);
			Assert.Equal(LibraryManager.Instance.Ast_UseName[0], GameObject.Find("UseWin/Getter").GetComponent<Text>().text);
			Assert.True(GameObject.Find("LibUseBtn").GetComponent<Button>().interactable);
			Assert.False(GameObject.Find("CloseBtn").GetComponent<Button>().interactable);
			Assert.NotNull(GameObject.Find("BtnLibrary/mark"));
			Assert.Equal(0, Data.i_showUse);
			Assert.True(orb == null);
			Scene.NoErrors();
		}

		/// <summary>A seed whose first draw (what Random.Range(0, n) scales by n) lies in [lo, hi).</summary>
		static int SeedFor(double lo, double hi)
		{
			// Tries seeds from 0 upward and returns the first one whose first NextDouble lies in
			// [lo, hi).
			for (int s = 0; ; s++)
			{
				double u = new System.Random(s).NextDouble();
				if (u >= lo && u < hi) return s;
			}
		}

		[Fact]
		public void TheOrbsFindChanceFallsAsFewerItemsAreLost()
		{
			// The tap's first draw is Random.Range(0, n), and 2, 3 or 4 finds: n is 15 with 15 to
			// 19 items lost, 20 with 5 to 14, 30 with 1 to 4. A draw in [1/6, 1/4) of the range
			// finds with 15 and 20; one in [1/4, 1/3) with 15 only.
			var cases = new[] { new { lo = 1 / 6.0, hi = 0.25, finds = new[] { true, true, false } },
				new { lo = 0.25, hi = 1 / 3.0, finds = new[] { true, false, false } } };
			// 19, 10 and 2 lost pick n as 15, 20 and 30. A draw of 0.25 to 1/3 gives 3 or 4 of 15,
			// which finds, but 5 or 6 of 20, which does not.
			int[] lost = { 19, 10, 2 };
			foreach (var c in cases)
				for (int k = 0; k < lost.Length; k++)
				{
					// Items lost[k] to 19 are marked 2, so lost[k] items stay lost.
					Scene.Room(d => { d.i_showUse = 1; for (int i = lost[k]; i < 20; i++) d.Ai_Use[i] = 2; });
					Events.AkaMoveStop();	// the pet keeps out of the tap
					UnityHost.Run(0.6f);
					UnityHost.Press(GameObject.Find("usemono").transform.localPosition);	// under BackGround, at the origin
					UnityHost.Frame();
					// The seed is set between press and release, so the draw made by the release
					// uses it.
					UnityHost.Seed(SeedFor(c.lo, c.hi));
					UnityHost.Release();
					UnityHost.Frame();
					UnityHost.Run(1.5f);
					// Exactly one item at 1 means this tap found one.
					bool found = Data.Ai_Use.Count(u => u == 1) == 1;
					Assert.True(c.finds[k] == found, lost[k] + " lost, draw in " + c.lo + ".." + c.hi);
					Assert.Equal(found, GameObject.Find("UseWin") != null);
					// A miss is expected to leave i_UseAP points. A find leaves none.
					Assert.Equal(found ? 0 : Data.i_UseAP, Data.i_point);
					Assert.Equal(0, Data.i_showUse);
					Scene.NoErrors();
				}
		}

		[Fact]
		public void TheCrashStageFollowsTheTimeCrashed()
		{
			var stages = new[] { new { time = 1, taps = 30, share = 0.03f }, new { time = 3600, taps = 50, share = 0.05f },
				new { time = 21600, taps = 70, share = 0.2f } };
			for (int s = 0; s < stages.Length; s++)
			{
				Scene.Room(d => { d.i_level = 3; d.i_TimeCrad = stages[s].time; });
				Scene.RunUntil(() => Events.i_CrashTap != 0);
				AkatarouCtrl pet = GameObject.Find("Akatarou").GetComponent<AkatarouCtrl>();
				Assert.True(Events.b_crashed);
				Assert.Equal(stages[s].taps, Events.i_CrashTap);
				// For stage 0, 152 × 0.03 / 30 = 0.152 per tap, so the stage's taps add its share
				// of 152.
				Assert.Equal((228 - 76) * stages[s].share / stages[s].taps, pet.f_tap, 4);
				// The gauge sprite follows the stage index.
				Assert.Same(pet.As_CrashGauge[s], GameObject.Find("CrashGauge").GetComponent<Image>().sprite);
				Assert.All(RoomButtons, b => Assert.False(b.GetComponent<Button>().interactable));
				Scene.NoErrors();
			}
		}
	}
}
