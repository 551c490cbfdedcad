// The story's scenes: the title's after-ending window, the story scene (NovelScene) with its
// question, name-window and ending prefabs, the tutorial (TutrialScene) with the pet and the food
// its scripted stops wait on, and the credits (EndingScene, which no script loads by name: the
// host loads it); plus the taps and waits the story tests drive them with.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	public static partial class Scene
	{
		/// <summary>A far point: a tap there hits no collider.</summary>
		public static readonly Vector3 StoryFar = new Vector3(-3000, -3000, 0);

		/// <summary>A fresh start with the story's scenes registered.</summary>
		public static string StoryBoot(string dataPath = null)
		{
			dataPath = Boot(dataPath);
			On("TopScene", StoryTop);
			On("NovelScene", StoryNovel);
			On("TutrialScene", StoryTutrial);
			On("EndingScene", StoryEnding);
			return dataPath;
		}

		public static void StoryTop()
		{
			Program.TopScene();
			GameObject.Find("TopBack").GetComponent<TopBackCtrl>().g_EndAfter = Prefab("EndAfter", r => r.AddComponent<Image>());
		}

		/// <summary>The story: background, portrait, and the talk panel with the story driver, the five
		/// characters' staging (each enabled by the driver when its story loads), the text, name
		/// plate, blink mark, the panel's button that advances a line, and the skip button.</summary>
		public static void StoryNovel()
		{
			Program.Common();
			GameObject back = Obj("BackGround", GameObject.Find("Canvas"), "BackGround", typeof(Image));
			Obj("Akatarou", back, null, typeof(Image));
			GameObject talk = Obj("TalkBack", back, null, typeof(Image), typeof(TalkBackCtrl), typeof(NovelTextCtrl));
			NovelTextCtrl novel = talk.GetComponent<NovelTextCtrl>();
			GameObject black = Prefab("Black", r => r.AddComponent<Image>()), q = StoryQuestion(false), q2 = StoryQuestion(true);
			foreach (Type t in new[] { typeof(PrologueTalkCtrl), typeof(AkatarouTalkCtrl), typeof(YutoTalkCtrl), typeof(KaiTalkCtrl), typeof(LawTalkCtrl) })
			{
				MonoBehaviour ctrl = (MonoBehaviour)talk.AddComponent(t);
				ctrl.enabled = false;
				StoryFill(ctrl, 10);
				Set(ctrl, "black", black);
				Set(ctrl, "question", q);
				Set(ctrl, "question2", q2);
			}
			Obj("TalkText", talk, null, typeof(Text));
			Obj("NameText", Obj("NameBG", talk, null, typeof(Image)), null, typeof(Text));
			Obj("BlinkMark", talk, null, typeof(Image));
			Obj("TalkBtn", talk, null, typeof(Button)).GetComponent<Button>().onClick.AddListener(novel.TriggerAction);
			Obj("SkipBtn", talk, null, typeof(Button), typeof(Image), typeof(LibraryButtons));
			novel.as_ED = Sprites("ED", 6);
			novel.endText = Prefab("endText", r => r.AddComponent<Image>());
			novel.g_NameWind = Prefab("NameWin", r =>
			{
				GameObject input = Obj("NameInputBack", r, null, typeof(Image));
				Obj("InputField", input, null, typeof(InputField), typeof(testInputField));
				Obj("DecisionBtn", input, null, typeof(Button), typeof(CloseButtons));
				GameObject confirm = Obj("NameConfirmBack", r, null, typeof(Image), typeof(NameConfirmBackCtrl));
				Obj("Name", confirm, null, typeof(Text));
				Obj("OKBtn", confirm, null, typeof(Button), typeof(CloseButtons));
				Obj("NGBtn", confirm, null, typeof(Button), typeof(CloseButtons));
			});
		}

		/// <summary>The question window: A and B (and C for the three-answer one) with their texts
		/// and answer buttons.</summary>
		static GameObject StoryQuestion(bool three)
		{
			return Prefab("question", r =>
			{
				foreach (string k in three ? new[] { "A", "B", "C" } : new[] { "A", "B" })
				{
					Obj(k + "Text", r, null, typeof(Text));
					Obj(k + "Btn", r, null, typeof(Button), typeof(LibraryButtons));
				}
			});
		}

		/// <summary>The tutorial: the room's pet and food, the gauge the arrow points at, the name
		/// plate, and the tutorial window that UIManager slides in.</summary>
		public static void StoryTutrial()
		{
			Program.Common();
			GameObject back = Obj("BackGround", GameObject.Find("Canvas"), "BackGround", typeof(Image));
			StoryPet(back);
			GameObject esa = Obj("Esa", back, "Esa", typeof(Image), typeof(CircleCollider2D), typeof(EsaCtrl));
			esa.GetComponent<CircleCollider2D>().radius = 64;
			esa.transform.localPosition = new Vector3(150, -150, 0);
			Obj("WeightGaugeOut", back);
			Obj("NameTag", back, null, typeof(Text));
			Obj("NameTxt", back, null, typeof(Text));
			Obj("TutrialBack", back, null, typeof(TutrialBack));
			GameObject arrow = Prefab("arrow", r => r.AddComponent<Image>());
			GameObject.Find("UIManager").GetComponent<UIManager>().g_tutrial = Prefab("TutrialTalkBack", r =>
			{
				r.tag = "Tutrial";
				r.AddComponent<TutrialManager>().g_Arrow = arrow;
				Obj("TalkText", r, null, typeof(Text));
				Obj("BlinkMark", r, null, typeof(Image), typeof(BlinkMarkCtrl));
			});
		}

		/// <summary>The pet ("Akatarou" in "AkaOut") and the corners it wanders between.</summary>
		public static GameObject StoryPet(GameObject parent)
		{
			Obj("BL", parent).transform.localPosition = new Vector3(-250, -300, 0);
			Obj("TR", parent).transform.localPosition = new Vector3(250, 300, 0);
			GameObject aka = Obj("Akatarou", Obj("AkaOut", parent), "Aka", typeof(Image), typeof(Animator), typeof(BoxCollider2D), typeof(AkatarouCtrl));
			aka.GetComponent<BoxCollider2D>().size = new Vector2(160, 160);
			StoryFill(aka.GetComponent<AkatarouCtrl>(), 4);
			aka.GetComponent<AkatarouCtrl>().g_CrashGauge = Prefab("CrashGauge", r => r.AddComponent<Image>());
			return aka;
		}

		/// <summary>A level-up where the game has just loaded the room: the pet put in, then
		/// EventManager's level-up, as the room's full gauge starts it.</summary>
		public static void StoryLevelUp()
		{
			UnityHost.Build(delegate { Program.Common(); StoryPet(GameObject.Find("Canvas")); });
			EventManager.Instance.g_dummy = Prefab("dummy", r => { });
			EventManager.Instance.LevelUp();
		}

		public static void StoryEnding()
		{
			Program.Common();
			Obj("Text", Obj("EndBack", GameObject.Find("Canvas"), null, typeof(EndingCtrl)));
		}

		/// <summary>Blank sprites in every sprite field of an inspector.</summary>
		static void StoryFill(Component c, int count)
		{
			foreach (FieldInfo f in c.GetType().GetFields())
			{
				if (f.FieldType == typeof(Sprite)) f.SetValue(c, UnityHost.BlankSprite(f.Name, 64, 64));
				if (f.FieldType == typeof(Sprite[])) f.SetValue(c, Sprites(f.Name, count));
			}
		}

		static void Set(Component c, string field, object value)
		{
			FieldInfo f = c.GetType().GetField(field);
			if (f != null) f.SetValue(c, value);
		}

		/// <summary>A tap where nothing is, as on the talk window: press, release, and the click of
		/// the story's talk button when it is there to take it.</summary>
		public static void StoryTap()
		{
			UnityHost.Press(StoryFar);
			UnityHost.Frame();
			UnityHost.Release();
			GameObject btn = GameObject.Find("TalkBtn");
			if (btn != null) btn.GetComponent<Button>().onClick.Invoke();
			UnityHost.Frame();
		}

		/// <summary>Taps until the condition holds (at most the given taps).</summary>
		public static bool StoryTapUntil(Func<bool> done, int taps = 400)
		{
			for (int i = 0; i < taps && !done(); i++) StoryTap();
			return done();
		}

		/// <summary>Frames until the game has loaded the scene; checks nothing threw on the way.</summary>
		public static void StoryReach(string scene, float seconds = 5)
		{
			RunUntil(() => Application.loadedLevelName == scene, seconds);
			NoErrors();
		}
	}
}
