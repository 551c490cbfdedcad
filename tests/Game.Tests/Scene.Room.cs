// The room (RoomScene): the objects that NewRoomBackCtrl, the pet and the room's events look up
// by name and tag, and the prefabs that the first scene's managers hold for the room (set on them
// when the room is first built, as their inspector would have them). Scene.Room() boots with a
// saved pet and enters the room; a test that reaches the room by the game's own way registers
// Scene.On("RoomScene", Scene.RoomScene).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	public static partial class Scene
	{
		/// <summary>The play area between the "BL" and "TR" markers, local to "BackGround" (at the
		/// origin, so also world and screen points): the pet wanders and food and orbs land here.</summary>
		public static readonly Vector3 RoomBL = new Vector3(-200, -250, 0), RoomTR = new Vector3(200, 150, 0);

		/// <summary>Boots, names the pet, lets the test set the pet's saved state, saves it and
		/// enters the room (built by RoomScene, or by the given builder); NewRoomBackCtrl.Start has
		/// run when this returns. The host's network and platform are set before the managers
		/// start (AdfuriManager readies a reward video only then).</summary>
		public static void Room(Action<DataManager> pet = null, string dataPath = null, Action room = null,
			NetworkReachability net = NetworkReachability.NotReachable, RuntimePlatform platform = RuntimePlatform.Android)
		{
			Boot(dataPath);
			UnityHost.SetReachability(net);
			UnityHost.SetPlatform(platform);
			UnityHost.Frame();	// the managers start: the library names load, the clock runs
			DataManager d = DataManager.Instance;
			d.t_name = "Aka";
			d.b_named = true;
			if (pet != null) pet(d);
			d.SaveData();
			On("RoomScene", room ?? RoomScene);
			UnityHost.LoadScene("RoomScene");
			UnityHost.Frame();
		}

		/// <summary>Runs frames until the condition holds, at most the given seconds of game time.</summary>
		public static void RunUntil(Func<bool> condition, float seconds = 10f)
		{
			for (float t = 0; !condition(); t += UnityHost.FrameStep)
			{
				Xunit.Assert.True(t < seconds, "still waiting after " + seconds + " s");
				UnityHost.Frame();
			}
		}

		/// <summary>The room scene's objects.</summary>
		public static void RoomScene()
		{
			RoomPrefabs();
			Program.Common();
			Obj("ADFURI", null, null, typeof(Text));
			GameObject canvas = GameObject.Find("Canvas");

			GameObject back = Obj("BackGround", canvas, "BackGround", typeof(Image), typeof(NewRoomBackCtrl));
			NewRoomBackCtrl room = back.GetComponent<NewRoomBackCtrl>();
			room.As_room = Sprites("As_room", 7);
			room.g_usemono = EventManager.Instance.g_use;
			room.g_fadeimage = FadeManager.Instance.g_fadeImage;
			At(Obj("BL", back), RoomBL.x, RoomBL.y);
			At(Obj("TR", back), RoomTR.x, RoomTR.y);
			Obj("EsaLayer", back);
			Obj("FadeBack", back);
			GameObject aka = Obj("Akatarou", At(Obj("AkaOut", back), 0, -100), "Aka", typeof(Image), typeof(Animator));
			Trigger(aka, 100, false);
			AkatarouCtrl pet = aka.AddComponent<AkatarouCtrl>();
			pet.As_CrashGauge = Sprites("As_CrashGauge", 3);
			pet.g_CrashGauge = Prefab("CrashGauge", g => At(g, 0, 220).AddComponent<Image>());
			Obj("LogBLayer", canvas);

			GameObject header = At(Obj("Header", canvas), 0, 450);
			GameObject status = Obj("Bg_Status", header);
			Obj("GaugeIn", Obj("WeightGaugeOut", status, null, typeof(Image), typeof(WeightSpriteCtrl)), null, typeof(Image));
			foreach (string t in new[] { "WeightTxt", "Percentage", "NameTag", "NameTxt" }) Obj(t, status, null, typeof(Text));
			Obj("Point", Obj("Bg_Point", header), null, typeof(Text), typeof(PointDisp));
			GameObject footer = At(Obj("Footer", canvas), 0, -480);
			string[] buttons = { "BtnExercise", "BtnLevelUp", "BtnLibrary", "BtnCopyRight" };
			for (int i = 0; i < buttons.Length; i++)
				At(Obj(buttons[i], footer, "RoomBtns", typeof(Image), typeof(Button), typeof(BoxCollider2D), typeof(FooterButtons)), i * 160 - 240, 0);
		}

		/// <summary>A button of a window, with the script its onClick calls.</summary>
		static void WinButton(GameObject window, string name, Type script)
		{
			Obj(name, window, null, typeof(Image), typeof(Button), script);
		}

		/// <summary>The managers' prefabs for the room: the food, the flowing fever object, the
		/// login cake, the lost-item orb, the windows, stars and sparkles, the quest popup.</summary>
		static void RoomPrefabs()
		{
			EventManager ev = EventManager.Instance;
			if (ev.g_esa != null) return;
			GameObject krkr = Prefab("kira", g => Obj("kirakira", g, null, typeof(Image), typeof(KirakiraCtrl)));
			ev.g_krkr = krkr;
			ev.g_esa = Prefab("Esa", g => { g.tag = "Esa"; g.AddComponent<Image>(); Trigger(g, 50, true); g.AddComponent<EsaCtrl>(); });
			ev.g_hai = Prefab("Haisuikou", g => { At(g, 280, 0).tag = "haisuikou"; g.AddComponent<Image>(); Trigger(g, 100, false); g.AddComponent<HaisuikouCtrl>(); });
			ev.g_logBonus = Prefab("HollCake", g => { g.tag = "hollcake"; g.AddComponent<Image>(); Trigger(g, 1, true); g.AddComponent<LoginBonusCtrl>(); });
			ev.g_LoginTalk = Prefab("LoginTalk", g => At(g, 0, 100).AddComponent<Image>());
			ev.g_star = Prefab("Star", g => { g.AddComponent<Image>(); g.AddComponent<Rigidbody2D>(); g.AddComponent<StarCtrl>(); Obj("Color", g, null, typeof(Image)); });
			ev.g_yellow = Prefab("band", g => g.AddComponent<Image>().sprite = UnityHost.BlankSprite("band", 640, 40));
			ev.g_feverTitle = Prefab("fever", g => g.AddComponent<Image>());
			ev.g_mark = Prefab("mark", g => g.AddComponent<Image>());
			ev.g_dummy = Prefab("dummy", g => { });
			ev.g_LvupWin = Prefab("LvupWin", g =>
			{
				Window(g);
				Obj("akaBG", g);
				Obj("Intro", g, null, typeof(Text));
				Obj("LvupBtn", g, null, typeof(Image), typeof(Button), typeof(FooterButtons));
			});
			ev.g_LvupTweetWin = Prefab("LvupTweetWin", Window);
			ev.g_UsemonoWin = Prefab("UseWin", g =>
			{
				Window(g);
				Obj("Getter", g, null, typeof(Text));
				Obj("Image", Obj("bg_image", g, null, typeof(Image)), null, typeof(Image));
				WinButton(g, "LibUseBtn", typeof(LibraryButtons));
				WinButton(g, "CloseBtn", typeof(CloseButtons));
			});
			ev.g_use = Prefab("usemono", g =>
			{
				g.AddComponent<Image>();
				GameObject o = Obj("Usemono", g, null, typeof(Image));
				Trigger(o, 80, false);
				UsemonoCtrl orb = o.AddComponent<UsemonoCtrl>();
				orb.talk = Prefab("RepearTalk", t => Obj("TalkText", At(t, 0, -300), null, typeof(Text)));
				orb.g_krkr = krkr;
				orb.eff_back = Prefab("effback", e => { });
				orb.eff_in = Prefab("effin", e => { e.AddComponent<Image>(); e.AddComponent<LayoutElement>(); });
				orb.As_points = Sprites("As_points", 13);	// 0-9, "+", "A", "P"
			});

			// The achievement popup holds a card per achievement, "1".."21", each with its stamp.
			QuestManager q = QuestManager.Instance;
			q.newPopUp1 = Prefab("popup", g =>
			{
				g.AddComponent<Image>();
				for (int i = 1; i <= 21; i++) Obj("stamp", Obj(i.ToString(), g), null, typeof(Image));
			});
			q.g_Stamp = Prefab("Stamp", g => g.AddComponent<Image>());
		}

		/// <summary>A window: its Image, tagged ZoomObj (the room's event loop waits while one is up).</summary>
		static void Window(GameObject g)
		{
			g.tag = "ZoomObj";
			g.AddComponent<Image>();
		}

		/// <summary>A trigger collider that a tap can hit: a circle of the given radius or a square
		/// of the given side.</summary>
		static void Trigger(GameObject g, float size, bool circle)
		{
			if (circle) g.AddComponent<CircleCollider2D>().radius = size;
			else g.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
			g.GetComponent<Collider2D>().isTrigger = true;
		}

		static GameObject At(GameObject g, float x, float y)
		{
			g.transform.localPosition = new Vector3(x, y, 0);
			return g;
		}
	}
}
