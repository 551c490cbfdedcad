/*
 * Boots the story setup, then loads each text the scripts read and checks it with Check:
 * LibraryManager's seven lists, every story NovelScene loads for each character, level and ending,
 * the ten exercise talks, and the tutorial. Check only needs a name, the loaded entries, the index
 * that ends them and a minimum, so every kind of text goes through the same rules.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class ResourceTests
	{
		// The fewest lines each story needs for its own code: a TalkSwitcher case n shows line n
		// (n + 1 lines), a TalkEndGimic case n follows line n - 1 (n lines), an answer's i_EndNo = n
		// needs n lines and its touchCounter = n needs n + 1.
		const string StoryMinimum = "PrologueText 17 aka_1 10 aka_2 14 aka_3 13 aka_4 20 aka_5 18 aka_6 15 aka_7 27 " +
			"uto_8 13 uto_9 23 uto_10 20 uto_11 27 uto_12_h 12 uto_12_b 19 uto_13_h 11 uto_13_b 17 uto_14_h 17 uto_14_b 28 " +
			"kai_8 12 kai_9 19 kai_10 21 kai_11 35 kai_12_h 20 kai_12_b 19 kai_13_h 21 kai_13_b 4 kai_14_h 6 kai_14_b 22 " +
			"law_8 2 law_9 20 law_10 20 law_11 26 law_12_h 11 law_12_b 17 law_13_h 17 law_13_b 23 law_14_h 1 law_14_b 20";

		/// <summary>Lines "speaker_text" (speaker below the given count; 0 for pages with no
		/// speaker), at least the minimum, the file ended by the separator.</summary>
		static void Check(string file, string[] entries, int endNo, int min, int speakers)
		{
			// endNo is the count the loader reports, so a text shorter than its code's highest
			// index fails here.
			Assert.True(endNo >= min, file + ": " + endNo + " entries, its code reaches " + min);
			// The last element must be an empty string right after the final real entry, so the
			// array has exactly endNo + 1 elements.
			Assert.True(entries.Length == endNo + 1 && entries[endNo] == "", file + " does not end with its separator");
			for (int i = 0; i < endNo; i++)
			{
				string[] s = entries[i].Split('_');
				int who;
				// With speakers 10, "3_text" passes, while "12_text", "3_" and "3_a_b" fail,
				// because the entry must split into exactly two parts. With speakers 0 only
				// emptiness is checked.
				Assert.True(speakers == 0 ? entries[i].Length > 0 : s.Length == 2 && int.TryParse(s[0], out who) && who >= 0 && who < speakers && s[1].Length > 0, file + " entry " + i + ": " + entries[i]);
			}
		}

		[Fact]
		public void EveryTextTheScriptsLoadIsThereWithTheEntriesTheirCodeIndexes()
		{
			Scene.StoryBoot();
			UnityHost.Frame();
			LibraryManager lib = LibraryManager.Instance;
			string[][] lists = { lib.Ast_AkaName, lib.Ast_AkaIntro, lib.Ast_UseName, lib.Ast_UseIntro, lib.Ast_GohName, lib.Ast_GohIntro, lib.Ast_GohQuest };
			// Each count is both endNo and the minimum, so every list must have exactly that many
			// entries plus the empty separator.
			int[] counts = { 38, 38, 20, 20, 21, 21, 21 };
			for (int i = 0; i < lists.Length; i++) Check("library list " + i, lists[i], counts[i], counts[i], 0);

			Dictionary<string, int> minimum = new Dictionary<string, int>();
			string[] words = StoryMinimum.Split(' ');
			// The string alternates name and count, so even indexes are names and odd indexes
			// their minimums.
			for (int i = 0; i < words.Length; i += 2) minimum[words[i]] = int.Parse(words[i + 1]);
			DataManager.Instance.b_replay = true;
			// Character 0 covers levels 0 to 7 (8 stories), and each of the other three covers 8
			// to 14, with levels 12 to 14 loaded twice (10 stories). That makes 38 loads, one per
			// StoryMinimum entry.
			foreach (int chara in new[] { 0, 1, 2, 3 })
				for (int level = chara == 0 ? 0 : 8; level <= (chara == 0 ? 7 : 14); level++)
					foreach (bool happy in level >= 12 ? new[] { true, false } : new[] { false })
					{
						lib.i_chara = chara; lib.i_level = level; lib.b_happy = happy;
						UnityHost.LoadScene("NovelScene");
						UnityHost.Frame();
						NovelTextCtrl novel = GameObject.Find("TalkBack").GetComponent<NovelTextCtrl>();
						Assert.True(novel.TextDate != null, "no story for character " + chara + " level " + level);
						Check(novel.TextDate.name, novel.OneTalks, novel.i_EndNo, minimum[novel.TextDate.name], 10);
						// A story loaded twice would fail on the lookup above. The Assert.Empty
						// below proves every listed story was reached.
						minimum.Remove(novel.TextDate.name);
					}
			Assert.Empty(minimum);

			for (int k = 0; k < 10; k++)
			{
				// Only exercise k is flagged, so the talk loaded must be ExTalk plus k.
				for (int i = 0; i < 10; i++) DataManager.Instance.Ab_Exercise[i] = i == k;
				UnityHost.LoadScene("ExTalk");
				UnityHost.Build(delegate
				{
					foreach (string n in new[] { "TalkText", "NameText" }) Scene.Obj(n, null, null, typeof(Text));
					foreach (string n in new[] { "TitleText", "ExImage", "NameBG", "BlinkMark" }) Scene.Obj(n, null, null, typeof(Image));
					ExerciseTalkCtrl ex = Scene.Obj("ExerciseTalk").AddComponent<ExerciseTalkCtrl>();
					ex.As_ExNames = ex.As_ExSprites = Scene.Sprites("Ex", 10);
				});
				UnityHost.Frame();
				ExerciseTalkCtrl talk = GameObject.Find("ExerciseTalk").GetComponent<ExerciseTalkCtrl>();
				Assert.True(talk.TextDate != null && talk.TextDate.name == "ExTalk" + k, "no exercise talk " + k);
				// Exercise talks need at least 2 entries and speakers 0 to 8.
				Check(talk.TextDate.name, talk.OneTalks, talk.i_EndNo, 2, 9);
			}

			UnityHost.LoadScene("TutrialScene");
			UnityHost.Frame();
			TutrialManager tm = GameObject.FindWithTag("Tutrial").GetComponent<TutrialManager>();
			// Tutorial entries have no speaker prefix, so only emptiness is checked.
			Check("TutrialText", tm.OneTalks, tm.i_EndNo, 37, 0);
			Scene.NoErrors();
		}
	}
}
