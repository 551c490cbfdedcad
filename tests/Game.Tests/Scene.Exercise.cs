// The exercise area's part of the scenes: ExerciseScene (the talk, its result and the way back),
// the "ExerciseMenu" window that the room's footer opens, and its purchase confirm window.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	public static partial class Scene
	{
		static readonly Type[] ExBtn = { typeof(Image), typeof(Button) };

		/// <summary>Enters the room with the exercise's parts: the footer button's menu window and
		/// zero-charge watcher (BtnExerciseCtrl), and ExerciseScene.</summary>
		public static void ExerciseRoom(Action<DataManager> pet, bool network = false)
		{
			Room(pet, null, delegate
			{
				RoomScene();
				GameObject btn = GameObject.Find("BtnExercise");
				FooterButtons f = btn.GetComponent<FooterButtons>();
				f.ExerciseMenu = ExerciseMenu();
				f.s_ExeAdBtn = UnityHost.BlankSprite("s_ExeAdBtn", 64, 64);
				btn.AddComponent<BtnExerciseCtrl>();
			}, network ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
			On("ExerciseScene", ExerciseScene);
		}

		static void ExerciseScene()
		{
			Program.Common();
			GameObject canvas = GameObject.Find("Canvas");
			Obj("BackGround", canvas, null, typeof(Image), typeof(ExerciseSceneBack), typeof(ExerciseBackCtrl))
				.GetComponent<ExerciseBackCtrl>().As_Exercise = Sprites("As_Exercise", 10);
			Obj("HeaderPanel", canvas);
			Obj("ExImage", canvas, null, typeof(Image));
			Obj("TitleText", canvas, null, typeof(Image));
			GameObject talk = Obj("TalkingMask", canvas, null, typeof(Mask));
			foreach (string n in new[] { "NameBG", "BlinkMark" }) Obj(n, talk, null, typeof(Image));
			foreach (string n in new[] { "NameText", "TalkText" }) Obj(n, talk, null, typeof(Text));
			ExerciseTalkCtrl ctrl = talk.AddComponent<ExerciseTalkCtrl>();
			ctrl.As_ExNames = Sprites("As_ExNames", 10);
			ctrl.As_ExSprites = Sprites("As_ExSprites", 10);

			GameObject result = Obj("ResultMask", canvas, null, typeof(Image), typeof(Mask));
			foreach (string n in new[] { "ResultText", "RotationBG", "Akatarou" }) Obj(n, result, null, typeof(Image));
			GameObject panel = Obj("ResultPanel", result, null, typeof(Image));
			foreach (string n in new[] { "weight", "point" }) Obj(n, panel, null, typeof(Text));
			Obj("BtnClose", result, null, ExBtn).AddComponent<CloseButtons>();
		}

		/// <summary>The menu window the footer's exercise button opens (FooterButtons.ExerciseMenu):
		/// the do button with the points mark, the buy button with its layout (ExePBuyBtnCtrl),
		/// both close buttons and the time to the next point.</summary>
		static GameObject ExerciseMenu()
		{
			return Prefab("ExerciseMenu", delegate(GameObject m)
			{
				m.tag = "ZoomObj";
				m.AddComponent<Image>();
				Obj("Title", m, null, typeof(Image));
				foreach (string n in new[] { "Introduction_1", "Introduction_2", "TimeText" }) Obj(n, m, null, typeof(Text));
				m.transform.Find("TimeText").gameObject.AddComponent<ExeciseTimeCtrl>();
				GameObject exeDo = Obj("ExeDoBtn", m, null, ExBtn);
				exeDo.AddComponent<FooterButtons>().s_ExeDoBtn = UnityHost.BlankSprite("s_ExeDoBtn", 64, 64);
				GameObject mark = Obj("ExcPointMark", exeDo, null, typeof(Image));
				Obj("Num", mark, null, typeof(Image));
				mark.AddComponent<ExcPointMarkCtrl>().As_Num = Sprites("As_Num", 3);
				GameObject buy = Obj("ExeBuyBtn", m, null, ExBtn);
				buy.AddComponent<FooterButtons>().g_BuyConfirm = BuyConfirm();
				ExePBuyBtnCtrl layout = buy.AddComponent<ExePBuyBtnCtrl>();
				layout.s_cap2 = UnityHost.BlankSprite("s_cap2", 64, 64);
				layout.s_buy2 = UnityHost.BlankSprite("s_buy2", 64, 64);
				foreach (string n in new[] { "CloseBtn", "ExeCloseBtn" }) Obj(n, m, null, ExBtn).AddComponent<CloseButtons>();
			});
		}

		/// <summary>The purchase confirm inside the menu: YES opens the store, NO goes back.</summary>
		static GameObject BuyConfirm()
		{
			return Prefab("buyconfirm", delegate(GameObject c)
			{
				c.AddComponent<Image>();
				foreach (string n in new[] { "YesBtn", "NoBtn" }) Obj(n, c, null, ExBtn).AddComponent<FooterButtons>();
			});
		}
	}
}
