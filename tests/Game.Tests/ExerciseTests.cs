using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class ExerciseTests
	{
		static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
		static DataManager Data { get { return DataManager.Instance; } }

		/// <summary>ExerciseScene loaded with only the given exercise unlocked, its talk begun.</summary>
		static void EnterExercise(int kind)
		{
			Scene.BootExercise();
			Data.Ab_Exercise = new bool[10];
			Data.Ab_Exercise[kind] = true;
			UnityHost.LoadScene("ExerciseScene");
			UnityHost.Run(1.1f);
		}

		/// <summary>The result's art index and the weight it leaves, once the panel is up.</summary>
		static int ResultShown()
		{
			UnityHost.Run(1.1f);   // the panel, and the white flash gone
			Assert.True(Get<Button>("BtnClose").interactable);
			return Array.IndexOf(EventManager.Instance.As_Results, Get<Image>("ResultText").sprite);
		}

		static readonly float[] Multiplier = { 0.5f, 1f, 1.3f };

		[Fact]
		public void TheExercisePicksTheUnlockedKindAddsItsPointsPlaysItsTalkAndRollsTheResult()
		{
			EnterExercise(3);
			Assert.True(Data.b_exercise);
			Assert.Equal(800, Data.i_point);
			Assert.Equal(40f, Data.f_exercise);
			Assert.Same(Get<ExerciseTalkCtrl>("TalkingMask").As_ExSprites[3], Get<Image>("ExImage").sprite);

			string[] lines = (Resources.Load("Exercise/ExTalk3") as TextAsset).text.Split(new[] { "^\n" }, StringSplitOptions.None);
			string[] names = { Data.t_name, "", "垢太郎" };
			for (int i = 0; i < lines.Length - 1; i++)
			{
				string[] line = lines[i].Split('_');
				UnityHost.Tap(Vector3.zero);   // the whole line at once
				Assert.Equal(line[1], Get<Text>("TalkText").text);
				Assert.Equal(line[0] != "7", Get<Image>("NameBG").enabled);
				if (line[0] != "7") Assert.Equal(names[int.Parse(line[0])], Get<Text>("NameText").text);
				Assert.Equal(0, Data.i_exeCnt);
				UnityHost.Tap(Vector3.zero);   // the next line, or the result after the last
			}
			Assert.Equal(1, Data.i_exeCnt);
			int k = ResultShown();
			Assert.Equal(40f * Multiplier[k], Data.f_exercise, 3);
			Assert.Equal("体重：+" + Data.f_exercise.ToString("F1") + "g", Get<Text>("weight").text);
			Assert.Equal("AP：+800AP", Get<Text>("point").text);
			Scene.NoErrors();
		}

		[Fact]
		public void TheRollIsHalfForTwoInTenSingleForSixAndOnePointThreeForTwo()
		{
			EnterExercise(0);
			for (int roll = 0; roll < 10; roll++)
			{
				int seed = 0;
				while (new System.Random(seed).Next(0, 10) != roll) seed++;
				Data.f_exercise = 10f;
				UnityHost.Seed(seed);
				EventManager.Instance.ExResultShow();
				int k = ResultShown();
				Assert.Equal(roll < 2 ? 0 : roll < 8 ? 1 : 2, k);
				Assert.Equal(10f * Multiplier[k], Data.f_exercise, 3);
			}
			Scene.NoErrors();
		}
	}
}
