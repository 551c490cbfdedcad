/*
 * Checks DataManager's saving and clocks: restarts on the same PlayerPrefs, the two resets, the
 * per-second update, credit for time away and the daily first check. Tests set fields by name
 * through reflection and restart through Again, which saves and boots the same path. Tick forces a
 * new second by clearing the private last-second counter before a frame.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DataTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test boots fresh; Again hands this
		/// path back to Boot.
		/// </summary>
		string path = Scene.Boot();
		static DataManager D { get { return DataManager.Instance; } }
		static EventManager E { get { return EventManager.Instance; } }

		// Saves, sets LAST back by the gap (plus half a second, so the whole seconds are exact),
		// and starts the app again on the same PlayerPrefs.
		DataManager Again(double gap = 0)
		{
			D.SaveData();
			if (gap > 0) PlayerPrefs.SetString("LAST", DateTime.Now.AddSeconds(-gap - 0.5).Ticks.ToString());
			Scene.Boot(path);
			return D;
		}

		static void Set(object o, params object[] nv)
		{
			// nv alternates name and value; each value must already have the field's type, hence
			// 56.5f rather than 56.5.
			for (int i = 0; i < nv.Length; i += 2) o.GetType().GetField((string)nv[i]).SetValue(o, nv[i + 1]);
		}

		// One new wall-clock second for TimeUpdate: its last-second counter is cleared.
		static void Tick()
		{
			typeof(DataManager).GetField("l_LastSecond", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(D, 0L);
			UnityHost.Frame();
		}

		/// <summary>
		/// These name and value pairs both set the fields and are the values expected after the
		/// restart; most differ from the fresh defaults, such as 1 exercise point against 3.
		/// </summary>
		static readonly object[] Saved = {
			"i_chara", 2, "i_level", 9, "b_happy", true, "i_point", 1234, "i_ExcPoint", 1, "f_weight", 56.5f,
			"t_name", "Taro", "i_TimeCra", 5, "i_TimeCrad", 6, "i_TimeFev", 700, "i_TimeFevd", 8, "i_TimeExp", 900,
			"i_ESAVLV", 4, "i_MAXESA", 9, "b_answer3", true, "i_akaTap", 11, "i_esaGet", 12, "i_exeCnt", 13,
			"b_review", true, "b_tweet", true, "i_PlusPoint", 4, "i_LoginAP", 150, "i_UseAP", 20, "b_FirstTime", true,
			"b_SukaFirst", true, "b_named", true, "b_MissionFirst", false, "i_FevAD", 100, "i_TimeLvAd", 200 };

		[Fact]
		public void WhatIsSavedComesBackOnTheNextStart()
		{
			Set(D, Saved);
			D.Ab_Aka_c[7] = D.Ab_Aka_y[9] = D.Ab_Aka_x[1] = D.Ab_Aka_r[2] = D.Ab_Esa[5] = D.Ab_Exercise[6] = true;
			D.Ai_Use[19] = 2; D.Ai_Goh[20] = 3; D.Ai_Aka[37] = 1;
			E.b_LvTweet2 = true;
			D.i_ShowAD = 7;
			DataManager d = Again();
			Assert.True(d.DataCheck());
			for (int i = 0; i < Saved.Length; i += 2) Assert.Equal(Saved[i + 1], typeof(DataManager).GetField((string)Saved[i]).GetValue(d));
			Assert.True(d.Ab_Aka_c[7] && d.Ab_Aka_y[9] && d.Ab_Aka_x[1] && d.Ab_Aka_r[2] && d.Ab_Esa[5] && d.Ab_Exercise[6]);
			Assert.False(d.Ab_Aka_c[6] || d.Ab_Esa[4]);
			Assert.Equal(new[] { 2, 3, 1, -1 }, new[] { d.Ai_Use[19], d.Ai_Goh[20], d.Ai_Aka[37], d.Ai_Aka[36] });
			Assert.True(E.b_LvTweet2);
			Assert.Equal(0, d.i_ShowAD);
			UnityHost.Frame();
			Scene.NoErrors();
		}

		[Fact]
		public void ClearResetStartsThePetAgainButKeepsTheCollectionsAndPoints()
		{
			Set(D, "i_chara", 3, "i_level", 14, "b_happy", true, "f_weight", 900f, "b_answer2", true, "i_TimeFev", 50,
				"i_TimeCrad", 9, "i_TimeExp", 70, "i_point", 500, "t_name", "Taro", "i_akaTap", 40, "b_replay", true);
			// Ab_Esa[0] and Ab_Exercise[0] are cleared here and must be true again after the
			// reset.
			D.Ab_Aka_r[9] = D.Ab_Esa[4] = true; D.Ab_Esa[0] = D.Ab_Exercise[0] = false;
			D.Ai_Aka[5] = 2; D.Ai_Use[1] = 1; D.Ai_Goh[2] = 3;
			E.b_crashed = E.b_fever = true;
			D.ClearReset();
			// The pet's own state returns to zero or false; the collections, their counts, the
			// points, the name and the tap count stay.
			Assert.Equal(new object[] { 0, 0, false, 0f, false, 0, 0, 0, false },
				new object[] { D.i_chara, D.i_level, D.b_happy, D.f_weight, D.b_answer2, D.i_TimeFev, D.i_TimeCrad, D.i_TimeExp, D.b_replay });
			Assert.False(E.b_crashed || E.b_fever);
			Assert.True(D.Ab_Aka_r[9] && D.Ab_Esa[4] && D.Ab_Esa[0] && D.Ab_Exercise[0]);
			Assert.Equal(new object[] { 2, 1, 3, 500, "Taro", 40 }, new object[] { D.Ai_Aka[5], D.Ai_Use[1], D.Ai_Goh[2], D.i_point, D.t_name, D.i_akaTap });
			Scene.NoErrors();
		}

		[Fact]
		public void TheResetButtonWipesTheSaveAndSetsBackWhatInithializeLeaves()
		{
			Set(D, "i_level", 6, "t_name", "Taro", "i_point", 300);
			D.Ai_Aka[0] = 2;
			D.SaveData();
			Set(D, "i_dispEsa", 4, "i_PlusPoint", 5, "i_LoginAP", 0, "i_UseAP", 0, "b_SukaFirst", true, "b_MissionFirst", false, "b_named", true);
			Scene.Obj("Footer", null, null, typeof(FooterButtons)).GetComponent<FooterButtons>().TESTResetBtn2();
			UnityHost.Run(1.5f);
			Assert.Equal("TopScene", Application.loadedLevelName);
			Assert.False(D.DataCheck());
			Assert.Equal(new object[] { 0, "よし子", 0, -1, 0, 0, 100, 10, false, true, false },
				new object[] { D.i_level, D.t_name, D.i_point, D.Ai_Aka[0], D.i_dispEsa, D.i_PlusPoint, D.i_LoginAP, D.i_UseAP, D.b_SukaFirst, D.b_MissionFirst, D.b_named });
			Scene.NoErrors();
		}

		[Fact]
		public void EachNewSecondWinsBackExerciseAndCountsTheTimersOnce()
		{
			UnityHost.Frame();
			Set(D, "i_ExcPoint", 2, "i_TimeExp", 1, "i_TimeFev", 10, "i_TimeCrad", 20, "i_ShowAD", 0, "i_TimeLvAd", 30, "i_FevAD", 40);
			E.b_crashed = true;
			Tick();
			// With 1 second left the exercise timer runs out: 2 becomes 3 points and the timer
			// goes back to 3600. The other counters each gain one, the crash counter included
			// because b_crashed is set.
			Assert.Equal(new[] { 3, 3600, 11, 21, 1, 31, 41 }, new[] { D.i_ExcPoint, D.i_TimeExp, D.i_TimeFev, D.i_TimeCrad, D.i_ShowAD, D.i_TimeLvAd, D.i_FevAD });
			long second;
			// Each round pins the counter to the current whole second (Ticks / 10,000,000) and
			// runs two frames. If the wall clock moved on meanwhile, the round is repeated, so the
			// last round shows that frames within one second count nothing more.
			do
			{
				second = DateTime.Now.Ticks / 10000000;
				typeof(DataManager).GetField("l_LastSecond", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(D, second);
				D.i_ShowAD = 0;
				UnityHost.Frame(); UnityHost.Frame();
			} while (DateTime.Now.Ticks / 10000000 != second);
			Assert.Equal(0, D.i_ShowAD);
			Scene.NoErrors();
		}

		[Fact]
		public void TheSecondCountsFeverApartStopsWithTheClockAndFlagsTheFeverAd()
		{
			UnityHost.Frame();
			Set(D, "i_ExcPoint", 3, "i_TimeExp", 5, "i_TimeFev", 10, "i_TimeFevd", 0, "b_roomin", true, "i_esaRebirthTime", 0);
			E.b_fever = true;
			Tick();
			// Under fever, i_TimeFevd counts instead of i_TimeFev (10 stays, 0 becomes 1). At 3
			// points the expiring timer restarts at 3600 without adding a point, and
			// i_esaRebirthTime counts with b_roomin set.
			Assert.Equal(new[] { 3, 3600, 10, 1, 1 }, new[] { D.i_ExcPoint, D.i_TimeExp, D.i_TimeFev, D.i_TimeFevd, D.i_esaRebirthTime });

			Set(D, "b_timestop", true, "i_ExcPoint", 0, "i_TimeExp", 1, "i_ShowAD", 0);
			E.b_crashed = true;
			Tick();
			// With b_timestop the exercise timer and the fever and crash counters stand still,
			// even at 1 second left with b_crashed set; only i_ShowAD counts, 0 to 1.
			Assert.Equal(new[] { 0, 1, 1, 0, 1 }, new[] { D.i_ExcPoint, D.i_TimeExp, D.i_TimeFevd, D.i_TimeCrad, D.i_ShowAD });

			Set(D, "i_FevAD", 7199);
			AdfuriManager.Instance.i_status = 1;
			// From 7199, with the ad manager at status 1, the first tick raises the fever ad flag,
			// and after a second tick the counter reads 7200.
			Tick();
			Assert.True(E.b_FeverAdShow);
			Tick();
			Assert.Equal(7200, D.i_FevAD);
			Scene.NoErrors();
		}

		[Fact]
		public void TwoHoursAwayCreditExercisePointsFoodFeverAndTheAdCounters()
		{
			Set(D, "i_ExcPoint", 0, "i_TimeExp", 3600, "i_TimeFev", 100, "i_FevAD", 10, "i_TimeLvAd", 20);
			DataManager d = Again(7800);
			// 7800 seconds away from a full hour: two hours give 0 to 2 points, and the 600
			// seconds past them leave 3000. The ad counters gain the whole 7800 (7810, 7820),
			// while i_TimeFev stays at 100.
			Assert.Equal(new[] { 2, 3000, 5, 100, 7810, 7820 }, new[] { d.i_ExcPoint, d.i_TimeExp, d.i_dispEsa, d.i_TimeFev, d.i_FevAD, d.i_TimeLvAd });
			Assert.True(E.b_haisuiko);
			Scene.NoErrors();
		}

		[Fact]
		public void TimeAwayCapsExercisePointsAndAShortGapAddsToTheSavedFeverHour()
		{
			Set(D, "i_ExcPoint", 2);
			DataManager d = Again(5 * 3600);
			// Five hours away from 2 points stop at 3, with the timer at 0.
			Assert.Equal(new[] { 3, 0 }, new[] { d.i_ExcPoint, d.i_TimeExp });

			Set(d, "i_ExcPoint", 1, "i_TimeExp", 1000, "i_TimeFev", 3598);
			d = Again(7);
			// 7 seconds: 1000 becomes 993 and 3598 becomes 3605, so the fever count may pass 3600;
			// 2 foods are shown.
			Assert.Equal(new[] { 1, 993, 3605, 2 }, new[] { d.i_ExcPoint, d.i_TimeExp, d.i_TimeFev, d.i_dispEsa });
			Assert.True(E.b_haisuiko);

			Set(d, "i_ExcPoint", 1, "i_TimeExp", 100);
			d = Again(300);	// past the countdown: a point, and the next hour less what is left over
			// 300 seconds with 100 left give one point and a timer of 3600 - (300 - 100) = 3400.
			Assert.Equal(new[] { 2, 3400 }, new[] { d.i_ExcPoint, d.i_TimeExp });
			Scene.NoErrors();
		}

		[Fact]
		public void TheFirstCheckRecordsAndTheFirstCheckOfANewDaySetsTheFlag()
		{
			UnityHost.Frame();
			D.FirstTimeCheck();
			Assert.NotEqual("", PlayerPrefs.GetString("FIRST"));
			D.FirstTimeCheck();
			Assert.False(D.b_FirstTime);
			D.SaveData();
			// A FIRST a day old, after a restart, makes the next check the first of a new day.
			PlayerPrefs.SetString("FIRST", DateTime.Now.AddDays(-1).Ticks.ToString());
			Scene.Boot(path);
			UnityHost.Frame();
			D.FirstTimeCheck();
			Assert.True(D.b_FirstTime);
			Assert.Equal(DateTime.Today.AddHours(5).Ticks.ToString(), PlayerPrefs.GetString("FIRST"));
			Scene.NoErrors();
		}

		static bool Rolls(DateTime first, DateTime now)
		{
			// FIRST and NowDateTime are fixed; clearing b_FirstTime means a true result comes from
			// this call.
			PlayerPrefs.SetString("FIRST", first.Ticks.ToString());
			D.b_FirstTime = false;
			D.NowDateTime = now;
			D.FirstTimeCheck();
			return D.b_FirstTime;
		}

		[Fact]
		public void TheDayRollsOverAtTheNextFiveOClock()
		{
			DateTime day = new DateTime(2020, 1, 10);
			// First check at 10:00: 04:59:59 the next day does not roll over and FIRST is kept,
			// while 05:00 does.
			Assert.False(Rolls(day.AddHours(10), day.AddDays(1).AddHours(5).AddSeconds(-1)));
			Assert.Equal(day.AddHours(10).Ticks.ToString(), PlayerPrefs.GetString("FIRST"));
			Assert.True(Rolls(day.AddHours(10), day.AddDays(1).AddHours(5)));
			// First check at 03:00: 05:00 the same day does not yet roll over, and one second
			// later it does.
			Assert.False(Rolls(day.AddHours(3), day.AddHours(5)));
			Assert.True(Rolls(day.AddHours(3), day.AddHours(5).AddSeconds(1)));
		}

		[Fact]
		public void WithNoSaveTheStartIsAFreshPet()
		{
			Assert.False(D.DataCheck());
			// No save: 3 exercise points, i_MAXESA 5, i_ESAVLV 1, i_PlusPoint 1, -1 as the empty
			// list value and Ab_Esa[0] true.
			Assert.Equal(new object[] { 0, 0, 3, 5, 1, 1, "よし子", -1, -1, -1, true, false },
				new object[] { D.i_level, D.i_point, D.i_ExcPoint, D.i_MAXESA, D.i_ESAVLV, D.i_PlusPoint, D.t_name, D.Ai_Use[0], D.Ai_Goh[0], D.Ai_Aka[0], D.Ab_Esa[0], D.b_named });
			UnityHost.Frame();
			Scene.NoErrors();
		}

		[Fact]
		public void ASavedListOfAnotherLengthOrAnEmptyEntryLeavesTheDefaults()
		{
			D.i_level = 3;
			D.SaveData();
			// Two entries for LibAka and ten for Akatarou do not fit their lists, so both lists
			// keep their defaults.
			PlayerPrefs.SetString("LibAka", "2,2,");
			PlayerPrefs.SetString("Akatarou", string.Concat(System.Linq.Enumerable.Repeat("True,", 10)));
			// Split on commas, this gives an empty entry, then 2, then 19 more empties: the empty
			// entries keep -1 while the 2 is read.
			PlayerPrefs.SetString("Usemono", ",2" + new string(',', 19));
			Scene.Boot(path);
			Assert.Equal(3, D.i_level);
			Assert.All(D.Ai_Aka, v => Assert.Equal(-1, v));
			Assert.All(D.Ab_Aka_c, v => Assert.False(v));
			Assert.Equal(new[] { -1, 2, -1 }, new[] { D.Ai_Use[0], D.Ai_Use[1], D.Ai_Use[2] });
			Scene.NoErrors();
		}
	}
}
