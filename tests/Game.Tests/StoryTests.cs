/*
 * Drives the game's story flow across its scenes: the title tap, novel scenes opened by level-ups,
 * answers, replays, the prologue's naming, the tutorial and the ending. Helpers set fields on the
 * shared DataManager and then load a scene and run a frame, so the scene's start reads those
 * fields. Every test begins through Scene.StoryBoot, either directly or through TitleTap. Saved
 * writes a save and returns its path, and TitleTap restarts onto that path. Line reads the story
 * text files, so on-screen text is compared with its source line.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class StoryTests
	{
		static DataManager Data { get { return DataManager.Instance; } }
		/// <summary>
		/// Looked up on each access, so after a scene load these find the new scene's objects
		/// rather than stale ones.
		/// </summary>
		static NovelTextCtrl Novel { get { return GameObject.Find("TalkBack").GetComponent<NovelTextCtrl>(); } }
		static string Talk { get { return GameObject.Find("TalkText").GetComponent<Text>().text; } }
		static Sprite SpriteOf(string name) { return GameObject.Find(name).GetComponent<Image>().sprite; }

		/// <summary>The text of a story line as the file has it.</summary>
		static string Line(string file, int i)
		{
			string all = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Novel", file + ".txt"));
			// Entries are separated by "^\n", and the text between the first and second '_' of
			// entry i is kept; an entry "a_b_c" gives "b".
			return all.Split(new[] { "^\n" }, StringSplitOptions.None)[i].Split('_')[1];
		}

		/// <summary>The story of the character for the level after the given one, as a level-up opens it.</summary>
		static void Story(int chara, int levelBefore, bool happy = false)
		{
			// Set before the load because the novel scene reads them on start; levelBefore is the
			// level before the level-up, so Story(0, 5) opens aka_6.
			Data.i_chara = chara; Data.i_level = levelBefore; Data.b_happy = happy;
			UnityHost.LoadScene("NovelScene");
			UnityHost.Frame();
		}

		/// <summary>A start (a second one when the path has a save) at the title, then its tap.</summary>
		static void TitleTap(string path = null)
		{
			// A null path starts fresh; a path from Saved restarts onto that save.
			Scene.StoryBoot(path);
			UnityHost.LoadScene("TopScene");
			UnityHost.Frame();
			UnityHost.TapOn(GameObject.Find("TopBack"));
		}

		static string Saved(int chara, int level, bool answer1 = false)
		{
			// Boots fresh, then writes only these three fields before saving; the returned path is
			// what TitleTap needs to start again on this save.
			string path = Scene.StoryBoot();
			Data.i_chara = chara; Data.i_level = level; Data.b_answer1 = answer1;
			Data.SaveData();
			return path;
		}

		[Fact]
		public void TheTitleTapStartsThePrologueWithoutASaveAndWithOneTheRoomOrTheStoryLeftUnanswered()
		{
			TitleTap();
			Scene.StoryReach("NovelScene");
			UnityHost.Frame();
			// With no save, the tap opens the prologue: no character is set yet and the name
			// window is shown.
			Assert.Equal(-1, Data.i_chara);
			Assert.NotNull(GameObject.Find("NameWin"));

			// Level 5 has no question pending and level 7 with answer1 set is answered, so both go
			// to the room. Level 7 without an answer reopens aka_7 at level 7.
			TitleTap(Saved(0, 5));
			Scene.StoryReach("RoomScene");
			TitleTap(Saved(0, 7, true));
			Scene.StoryReach("RoomScene");

			TitleTap(Saved(0, 7));
			Scene.StoryReach("NovelScene");
			UnityHost.Frame();
			Assert.Equal("aka_7", Novel.TextDate.name);
			Assert.Equal(7, Data.i_level);

			TitleTap(Saved(1, 11));
			Scene.StoryReach("NovelScene");
			UnityHost.Frame();
			Assert.Equal("uto_11", Novel.TextDate.name);
			Scene.NoErrors();
		}

		[Fact]
		public void TheTitleRecordsAnEndingLeftBeforeItsWindowAndGrantsTheLastRewardOnceEverySlotIsOpen()
		{
			string path = Scene.StoryBoot();
			// Every slot is opened except 27, which is the one this ending must record.
			for (int i = 0; i < Data.Ai_Aka.Length; i++) Data.Ai_Aka[i] = i == 27 ? -1 : 2;
			Data.i_chara = 2; Data.i_level = 14; Data.b_happy = true;
			Data.SaveData();
			Scene.StoryBoot(path);
			UnityHost.LoadScene("TopScene");
			UnityHost.Frame();
			// Loading the title with a happy level-14 save records the ending, resets level and
			// character to 0, and, now that all slots are open, sets reward slot 20 to 2.
			Assert.True(Data.Ab_Aka_x[9]);
			Assert.Equal(1, Data.Ai_Aka[27]);
			Assert.Equal(0, Data.i_level);
			Assert.Equal(0, Data.i_chara);
			Assert.Equal(2, Data.Ai_Goh[20]);

			// A reward slot already past 2 is left alone on the next load.
			Data.Ai_Goh[20] = 3;
			UnityHost.LoadScene("TopScene");
			UnityHost.Frame();
			Assert.Equal(3, Data.Ai_Goh[20]);

			// With slot 0 closed again, not every slot is open, so the reward slot is not granted.
			Data.Ai_Goh[20] = -1; Data.Ai_Aka[0] = -1;
			UnityHost.LoadScene("TopScene");
			UnityHost.Frame();
			Assert.Equal(-1, Data.Ai_Goh[20]);
			Scene.NoErrors();
		}

		[Fact]
		public void AStoryTypesAndAdvancesItsLinesStagesThemUnlocksAndSavesThenGoesToTheRoom()
		{
			Scene.StoryBoot();
			// A level-up story clears the weight, so a nonzero start shows the reset.
			Data.f_weight = 30;
			Story(0, 5);
			AkatarouTalkCtrl aka = Novel.GetComponent<AkatarouTalkCtrl>();
			Assert.Equal("aka_6", Novel.TextDate.name);
			Assert.Equal(6, Data.i_level);
			Assert.Equal(0f, Data.f_weight);
			// The story marks both its own slot and the one before it, and PlayerPrefs shows the
			// level was saved.
			Assert.True(Data.Ab_Aka_c[6] && Data.Ai_Aka[6] == 1 && Data.Ai_Aka[5] == 1);
			Assert.Equal(6, PlayerPrefs.GetInt("Level"));
			Assert.Same(aka.As_room[3], SpriteOf("BackGround"));
			Assert.False(GameObject.Find("Akatarou").GetComponent<Image>().enabled);

			Scene.RunUntil(() => Talk == Line("aka_6", 0), 3);
			Scene.StoryTap();
			Assert.Equal(2, Novel.touchCounter);
			Assert.True(Talk.Length < Line("aka_6", 1).Length && Line("aka_6", 1).StartsWith(Talk));
			Scene.StoryTap();
			Assert.Equal(Line("aka_6", 1), Talk);

			// line 2's end fades the background over on the next tap, then moves on by itself
			Assert.True(Scene.StoryTapUntil(() => Novel.touchCounter == 3, 60));
			Assert.Same(aka.As_room[4], SpriteOf("BackGround"));
			Assert.True(Scene.StoryTapUntil(() => Novel.touchCounter == 6));
			Assert.Same(GameObject.Find("Canvas").transform, GameObject.Find("TalkBack").transform.parent);
			Assert.Equal(1.7f, GameObject.Find("BackGround").transform.localScale.x);
			Assert.True(Scene.StoryTapUntil(() => Novel.touchCounter == 13));
			Assert.Same(aka.As_aka06[1], SpriteOf("Akatarou"));
			Assert.Same(GameObject.Find("BackGround").transform, GameObject.Find("TalkBack").transform.parent);

			Scene.StoryTapUntil(() => Application.loadedLevelName != "NovelScene");
			Scene.StoryReach("RoomScene");
		}

		[Fact]
		public void AStoryIgnoresTapsInItsFirstSecondAndItsSkipButtonIsOffOnTheLevelsThatCannotBeSkipped()
		{
			Scene.StoryBoot();
			Story(0, 2);
			// Both waits fall inside the first second, so the tap is dropped: the counter stays at
			// 1 and nothing is typed yet.
			UnityHost.Run(0.3f);
			Scene.StoryTap();
			UnityHost.Run(0.3f);
			Assert.Equal(1, Novel.touchCounter);
			Assert.Equal("", Talk);
			Scene.RunUntil(() => Talk == Line("aka_3", 0), 1);

			// Each pair is a character and the level whose story opens; only the level-3 story has
			// its skip button enabled.
			foreach (int[] c in new[] { new[] { 0, 2 }, new[] { 0, 4 }, new[] { 0, 7 }, new[] { 1, 9 }, new[] { 2, 11 }, new[] { 3, 14 }, new[] { 0, 3 } })
			{
				Story(c[0], c[1] - 1);
				GameObject skip = GameObject.Find("SkipBtn");
				bool on = c[1] == 3;
				Assert.Equal(on, skip.GetComponent<Button>().enabled);
				Assert.Equal(on, skip.GetComponent<Image>().enabled);
			}
			// Set first so the assertion below shows that skipping clears it.
			Data.b_novelStop = true;
			GameObject.Find("SkipBtn").GetComponent<LibraryButtons>().SkipBtn();
			Scene.StoryReach("RoomScene");
			Assert.False(Data.b_novelStop);
		}

		[Fact]
		public void AnswersSetTheirFlagsAndJumpsAndTheNextLevelUpPicksTheCharacterOrTheRoute()
		{
			Scene.StoryBoot();
			Story(0, 6);
			Assert.True(Scene.StoryTapUntil(() => GameObject.Find("question") != null));
			Assert.Equal(12, Novel.touchCounter);
			Assert.Equal("C.「腹筋すごいね」", GameObject.Find("CText").GetComponent<Text>().text);
			// Taps while the question is up do not advance the counter.
			Scene.StoryTap(); Scene.StoryTap();
			Assert.Equal(12, Novel.touchCounter);
			// The answer is given only once the line has finished, which b_onetalkend marks.
			Scene.RunUntil(() => EventManager.Instance.b_onetalkend, 2);
			GameObject.Find("CBtn").GetComponent<LibraryButtons>().AnswerC();
			Assert.True(Data.b_answer3 && !Data.b_answer1 && !Data.b_answer2);
			Assert.Equal(24, Novel.touchCounter);
			Assert.Equal(27, Novel.i_EndNo);
			Scene.StoryTapUntil(() => Application.loadedLevelName != "NovelScene");
			Scene.StoryReach("RoomScene");

			// That answer decides the next level-up: character 3's law_8 opens, and route flag 0
			// and slot 28 are set.
			Scene.StoryLevelUp();
			Scene.StoryReach("NovelScene", 8);
			UnityHost.Frame();
			Assert.Equal(3, Data.i_chara);
			Assert.Equal("law_8", Novel.TextDate.name);
			Assert.True(Data.Ab_Aka_r[0]);
			Assert.Equal(1, Data.Ai_Aka[28]);

			Story(3, 10);
			Assert.True(Scene.StoryTapUntil(() => GameObject.Find("question") != null));
			Scene.RunUntil(() => EventManager.Instance.b_onetalkend, 2);
			GameObject.Find("ABtn").GetComponent<LibraryButtons>().AnswerA();
			// On law_11, answer A sets b_answer5 and leads to ending 21; the level-up after it
			// sets b_happy.
			Assert.True(Data.b_answer5 && !Data.b_answer4);
			Assert.Equal(21, Novel.i_EndNo);
			Scene.StoryTapUntil(() => Application.loadedLevelName != "NovelScene");
			Scene.StoryReach("RoomScene");
			Scene.StoryLevelUp();
			Scene.RunUntil(() => Data.b_happy, 8);
			Scene.NoErrors();
		}

		[Fact]
		public void AReplayKeepsTheSavedAnswersAndLevelAndGoesBackToTheLibrary()
		{
			Scene.StoryBoot();
			// A replay takes its level and character from LibraryManager, not from the Story
			// arguments, so law_11 opens while Data.i_level stays 12.
			LibraryManager.Instance.i_level = 11;
			LibraryManager.Instance.i_chara = 3;
			Data.b_replay = true;
			Story(1, 12);
			Assert.Equal("law_11", Novel.TextDate.name);
			Assert.Equal(12, Data.i_level);
			Assert.True(Scene.StoryTapUntil(() => GameObject.Find("question") != null));
			Scene.RunUntil(() => EventManager.Instance.b_onetalkend, 2);
			GameObject.Find("ABtn").GetComponent<LibraryButtons>().AnswerA();
			// In a replay the answer does not set b_answer5, though it still jumps to ending 21.
			Assert.False(Data.b_answer5);
			Assert.Equal(21, Novel.i_EndNo);
			Scene.StoryTapUntil(() => Application.loadedLevelName != "NovelScene");
			// The replay returns to the library, clears its flag and LibraryManager's level, and
			// leaves the saved level alone.
			Scene.StoryReach("LibAkatarou");
			Assert.False(Data.b_replay);
			Assert.Equal(0, LibraryManager.Instance.i_level);
			Assert.Equal(12, Data.i_level);
		}

		[Fact]
		public void ThePrologueTakesTheTypedNameOrKeepsTheDefaultForAnEmptyOneAndEndsInTheTutorialUnsaved()
		{
			TitleTap();
			Scene.StoryReach("NovelScene");
			UnityHost.Run(0.5f);
			Assert.False(GameObject.Find("TalkBack").transform.GetChild(0).gameObject.activeSelf);
			InputField field = GameObject.Find("InputField").GetComponent<InputField>();
			// An empty name falls back to the default in both the field and t_name.
			field.text = "";
			field.GetComponent<testInputField>().ChangeName();
			Assert.Equal("よし子", field.text);
			Assert.Equal("よし子", Data.t_name);
			field.text = "ミナ";
			field.GetComponent<testInputField>().ChangeName();
			GameObject.Find("DecisionBtn").GetComponent<CloseButtons>().NameDecisionBtnCtrl();
			Assert.Null(GameObject.Find("InputField"));
			Assert.Equal("ミナ", GameObject.Find("Name").GetComponent<Text>().text);
			// NG backs out of the confirm step without an OK button; deciding again and pressing
			// OK sets b_named.
			GameObject.Find("NGBtn").GetComponent<CloseButtons>().NameNGBtnCtrl();
			Assert.Null(GameObject.Find("OKBtn"));
			GameObject.Find("DecisionBtn").GetComponent<CloseButtons>().NameDecisionBtnCtrl();
			GameObject.Find("OKBtn").GetComponent<CloseButtons>().NameOKBtnCtrl();
			Assert.True(Data.b_named);

			// The prologue's first line is typed with the chosen name in place of the default.
			string first = Line("PrologueText", 0).Replace("よし子", "ミナ");
			Scene.RunUntil(() => GameObject.Find("TalkText") != null && Talk == first, 4);
			Assert.Null(GameObject.Find("NameWin"));
			Scene.StoryTap();
			Assert.Equal("ミナ", GameObject.Find("NameText").GetComponent<Text>().text);

			Scene.StoryTapUntil(() => Application.loadedLevelName != "NovelScene");
			Scene.StoryReach("TutrialScene");
			// The prologue ends with nothing saved.
			Assert.False(Data.DataCheck());
		}

		[Fact]
		public void TheTutorialTypesItsPagesWaitsForTheFoodAndThePetResumesWhereItStoppedAndEndsInTheRoom()
		{
			Scene.StoryBoot();
			// Seeds the random source so the tutorial runs the same way each time.
			UnityHost.Seed(1);
			Data.i_ExcPoint = 0;
			UnityHost.LoadScene("TutrialScene");
			UnityHost.Frame();
			TutrialManager tm = GameObject.FindWithTag("Tutrial").GetComponent<TutrialManager>();
			Text text = tm.transform.Find("TalkText").GetComponent<Text>();
			Scene.RunUntil(() => text.text.Length > 3, 2);
			Assert.StartsWith(text.text, tm.OneTalks[0]);
			Assert.True(Scene.StoryTapUntil(() => tm.b_Stop, 30));
			Assert.Equal(5, tm.touchCounter);
			Scene.StoryTap(); Scene.StoryTap();
			Assert.Equal(5, tm.touchCounter);
			Assert.False(GameObject.Find("BlinkMark").GetComponent<Image>().enabled);

			UnityHost.TapOn(GameObject.Find("Esa"));
			Scene.RunUntil(() => tm.touchCounter == 6, 2);
			Assert.Equal(1, Data.i_esaGet);
			Assert.True(Scene.StoryTapUntil(() => tm.b_Stop, 40));
			Assert.Equal(12, tm.touchCounter);
			Scene.StoryTap();
			Assert.Equal(12, tm.touchCounter);
			UnityHost.TapOn(GameObject.Find("Akatarou"));
			Scene.RunUntil(() => tm.touchCounter == 13, 1);
			Assert.True(Data.i_point > 0);
			Assert.Null(GameObject.Find("arrow"));
			Assert.Equal(13, Data.i_select);
			Scene.NoErrors();

			Data.i_select = 36;
			UnityHost.LoadScene("TutrialScene");
			UnityHost.Frame();
			tm = GameObject.FindWithTag("Tutrial").GetComponent<TutrialManager>();
			Scene.RunUntil(() => tm.touchCounter == 37, 5);
			Scene.StoryTap();	// types the page out: that starts the wait for a tap, and is not its tap
			UnityHost.Run(1.5f);
			Assert.True(tm != null && tm.b_Stop);
			Scene.StoryTap();
			// The tap after the wait replaces the manager, so a fresh one is looked up, and its
			// name tag shows level 2.
			Scene.RunUntil(() => tm == null, 2);
			UnityHost.Frame();
			tm = GameObject.FindWithTag("Tutrial").GetComponent<TutrialManager>();
			Assert.Equal("Lv2", GameObject.Find("NameTag").GetComponent<Text>().text);
			Assert.True(Scene.StoryTapUntil(() => tm.touchCounter == 38, 60));
			Scene.StoryTapUntil(() => Application.loadedLevelName != "TutrialScene");
			Scene.StoryReach("RoomScene");
			// The finished tutorial leaves three exchange points and b_timestop cleared.
			Assert.Equal(3, Data.i_ExcPoint);
			Assert.False(Data.b_timestop);
		}

		[Fact]
		public void TheLastStoryEndsOnItsPictureThenTheTitleShowsTheAfterEndingWindowAndTheCreditsRollToTheTitle()
		{
			Scene.StoryBoot();
			// A happy save at level 13 opens character 3's law_14_h.
			Story(3, 13, true);
			Assert.Equal("law_14_h", Novel.TextDate.name);
			NovelTextCtrl novel = Novel;
			// Reaching the end picture resets the level to 0 and sets route flag 9.
			Assert.True(Scene.StoryTapUntil(() => GameObject.Find("endText") != null));
			Assert.Equal(0, Data.i_level);
			Assert.True(Data.Ab_Aka_r[9]);
			Assert.Same(novel.as_ED[4], SpriteOf("endText"));
			Scene.StoryTapUntil(() => Application.loadedLevelName != "NovelScene", 60);
			Scene.StoryReach("TopScene");
			UnityHost.Run(0.5f);
			// Back at the title, the after-ending window sits under FadeBlack and b_endingAfter is
			// already cleared.
			Assert.Same(GameObject.Find("FadeBlack").transform, GameObject.Find("EndAfter").transform.parent);
			Assert.False(EventManager.Instance.b_endingAfter);
			Scene.NoErrors();

			UnityHost.LoadScene("EndingScene");
			// The credits text scrolls up to y 1200 within 30 seconds, after which the scene
			// returns to the title.
			Scene.RunUntil(() => GameObject.Find("Text").transform.localPosition.y >= 1200, 30);
			Assert.Equal(new Vector2(550, 700), GameObject.Find("EndBack").GetComponent<RectTransform>().sizeDelta);
			Scene.StoryReach("TopScene", 5);
		}
	}
}
