// The library's scenes as their scene files would hold them: the library menu, the three
// collection books (their current views, or their older list views after LibListViews), the
// level menu and its three point shops; plus the managers' prefab fields these scenes use.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	public static partial class Scene
	{
		/// <summary>A fresh start with the library's scenes; a network (for the reward video)
		/// if asked; one frame so the managers have started. Returns the save data.</summary>
		public static DataManager LibBoot(bool net = false)
		{
			Boot();
			if (net) UnityHost.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
			LibScenes();
			UnityHost.Frame();
			return DataManager.Instance;
		}

		/// <summary>The library's scenes, and the managers' prefabs they use where the room has not
		/// put its own.</summary>
		static void LibScenes()
		{
			EventManager ev = EventManager.Instance;
			if (ev.g_mark == null) ev.g_mark = LibImg("mark");
			if (ev.g_krkr == null) ev.g_krkr = Prefab("kira", r => Obj("k", r));
			On("LibMenuScene", LibMenu);
			On("LibAkatarou", () => LibAka(false));
			On("LibGohoubi", () => LibGoh(false));
			On("LibUsemono", () => LibUse(false));
			On("LvMenuScene", LvMenu);
			On("LvFoodKind", () => LvShop(typeof(LvEsaKindBack), typeof(LvEsaKindListBtn), typeof(LvEsaKindCofirmBack),
				"Name:i Price:t Esa:i", "Name:t Weight:t Price:t Esa:i", "BuyBtn"));
			On("LvFoodSize", () => LvShop(typeof(LvEsaSizeBack), typeof(LvEsaSizeListBtn), typeof(LvEsaSizeCofirmBack),
				"Btn/lock:i Main:t Level:t Price:t", "Name:t Price:t", "BuyBtn"));
			On("LvExercise", () => LvShop(typeof(LvExeKindBack), typeof(LvExeKindListBtn), typeof(LvExeKindConfirmBack),
				"Name:i Price:t Weight:t Esa_mask/Esa:i", "Name:t Weight:t Price:t ExeBG/Esa:i WinCloseBtn:i", "ExeKBuyBtn"));
		}

		/// <summary>Boots with a named pet, lets the test set the saved state, saves it and
		/// enters the room with the library's parts (LibRoom).</summary>
		public static DataManager LibInRoom(Action<DataManager> pet)
		{
			Room(pet, null, LibRoom);
			LibScenes();
			return DataManager.Instance;
		}

		/// <summary>The room (Scene.Room.cs) and what it holds for the library: the library
		/// button's mark check, the copyright button's help viewer, and the mission card's button with the card (the achievements
		/// "1".."20" with their stamps, the help button with the guide's talk).</summary>
		public static void LibRoom()
		{
			RoomScene();
			GameObject.Find("BtnLibrary").AddComponent<BtnLibraryCtrl>();
			LibOf<FooterButtons>(GameObject.Find("BtnCopyRight")).CopyRightMenu = LibHelp();
			LibOf<LibraryButtons>(At(LibBtn("BtnQuest"), 240, 450)).g_stampcard = Prefab("stampcard", r =>
			{
				r.AddComponent<Image>(); r.AddComponent<GohGetWinBackCtrl>();
				for (int i = 1; i <= 20; i++) Obj("stamp", LibUi("" + i, r, typeof(Image)), "stamps", typeof(Image)).GetComponent<Image>().enabled = false;
				LibOf<LibraryButtons>(LibBtn("HelpBtn", r)).g_questTalk = Prefab("QuestTalk", t => LibParts(t, "TalkText:t"));
			});
		}

		/// <summary>The books as their list views.</summary>
		public static void LibListViews()
		{
			On("LibAkatarou", () => LibAka(true));
			On("LibGohoubi", () => LibGoh(true));
			On("LibUsemono", () => LibUse(true));
		}

		/// <summary>Loads the scene and starts it.</summary>
		public static void LibLoad(string scene)
		{
			UnityHost.LoadScene(scene);
			UnityHost.Frame();
		}

		/// <summary>What a layout group does: Content's rows or pages side by side.</summary>
		public static void LibSpread()
		{
			int i = 0;
			foreach (Transform t in GameObject.Find("Content").transform) t.localPosition = new Vector3(1000 * i++, -1000, 0);
		}

		/// <summary>Presses a button that fades to another scene, and waits for it.</summary>
		public static void LibGo(Action press, string scene)
		{
			press();
			UnityHost.Run(0.7f);
			Xunit.Assert.Equal(scene, Application.loadedLevelName);
		}

		public static LibraryButtons LibButton(string name) { return GameObject.Find(name).GetComponent<LibraryButtons>(); }

		public static string LibText(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

		/// <summary>The sound effect is playing.</summary>
		public static bool LibSE(int n)
		{
			foreach (AudioSource a in (AudioSource[])typeof(SoundManager).GetField("seSources", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SoundManager.Instance))
				if (a.isPlaying && a.clip.name == "SE" + n) return true;
			return false;
		}

		/// <summary>The help viewer's prefab (the room footer's CopyRightMenu): eight pages, one
		/// 610 below the other, under "Scrollbar", the two arrows and the last page's button.</summary>
		static GameObject LibHelp()
		{
			return Prefab("CopyRightMenu", r =>
			{
				LibOf<Image>(LibParts(r, "Scrollbar Button:i").transform.Find("Button").gameObject).enabled = false;
				for (int i = 1; i <= 8; i++) At(LibUi("Panel" + i, r.transform.Find("Scrollbar").gameObject), 0, -50 - 610 * (i - 1));
				foreach (string a in new[] { "Left", "Right" })
					At(LibUi(a, r, typeof(Image), typeof(BoxCollider2D), typeof(copyPageCtrl)), a == "Left" ? -250 : 250, 300);
			});
		}

		// ---------------------------------------------------------------- parts

		static GameObject LibUi(string name, GameObject parent, params Type[] c) { return Obj(name, parent ?? GameObject.Find("Canvas"), null, c); }
		static GameObject LibBtn(string name, GameObject parent = null, string tag = null) { return Obj(name, parent ?? GameObject.Find("Canvas"), tag, typeof(Image), typeof(Button), typeof(LibraryButtons)); }
		static GameObject LibImg(string name) { return Prefab(name, r => r.AddComponent<Image>()); }
		static Sprite LibBlank(string name) { return UnityHost.BlankSprite(name, 64, 64); }
		static T LibOf<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

		/// <summary>Children by path ("a/b"), each ":t" with a Text, ":i" with an Image.</summary>
		static GameObject LibParts(GameObject r, string spec)
		{
			foreach (string p in spec.Split(' '))
			{
				string[] nt = p.Split(':'), path = nt[0].Split('/');
				GameObject at = r ?? GameObject.Find("Canvas");
				for (int i = 0; i < path.Length - 1; i++)
				{
					Transform t = at.transform.Find(path[i]);
					at = t != null ? t.gameObject : LibUi(path[i], at);
				}
				LibUi(path[path.Length - 1], at, nt.Length < 2 ? new Type[0] : new[] { nt[1] == "t" ? typeof(Text) : typeof(Image) });
			}
			return r;
		}

		/// <summary>A book's frame: the back button and the completion labels.</summary>
		static void LibBook()
		{
			Program.Common();
			LibBtn("LibMenuBackButton");
			LibParts(null, "Complete:t Complete_:t");
		}

		static void LibMenu()
		{
			Program.Common();
			LibUi("LibMenuBack", null, typeof(LibMenuBackCtrl));
			LibParts(null, "LibUseIntro:t");
			LibOf<Text>(GameObject.Find("LibUseIntro")).text = "よし子の部屋";
			GameObject mark = LibImg("mark");
			At(LibBtn("BtnLibAka"), 0, 0).AddComponent<BtnLibAkaCtrl>().g_mark = mark;
			At(LibBtn("BtnLibUse"), 200, 0).AddComponent<BtnLibUseCtrl>().g_mark = mark;
			At(LibBtn("BtnLibGoh"), 400, 0).AddComponent<BtnLibGohCtrl>().g_mark = mark;
		}

		/// <summary>The character book: the chart of characters c3 and c4 (buttons under their
		/// level, each with its line), or the list of 40 cells in pages of four.</summary>
		static void LibAka(bool list)
		{
			LibBook();
			LibUi("ScrollView", null, list ? typeof(ScrollRect) : typeof(LibAkaScrollCtrl));
			GameObject zoom = Prefab("zoom", r =>
			{
				r.AddComponent<Image>(); r.AddComponent(list ? typeof(LibAkaZoomBackCtrl) : typeof(AkaZoomBackCtrl));
				LibParts(r, "ZoomBack/ZoomAka:i IntroText:t NameText:t NameImage:i");
				LibBtn("ReplayBtn", r);
			});
			if (list)
			{
				LibUi("Content", null);
				GameObject page = Prefab("Page", r =>
				{
					string[] cells = { "TL", "TR", "BL", "BR" };
					for (int i = 0; i < 4; i++)
					{
						GameObject c = At(LibUi(cells[i], r, typeof(BoxCollider2D), typeof(LibAkaListBtnCtrl)), 200 * (i % 2), -200 * (i / 2));
						LibOf<LibAkaListBtnCtrl>(LibParts(c, "Frame Image" + i + ":i New")).zoomObj = zoom;
					}
				});
				LibOf<LibAkaBackCtrl>(LibUi("LibAkaBack", null, typeof(LibAkaBackCtrl))).g_LibPage = page;
				return;
			}
			LibUi("LibAkatarouBack", null, typeof(LibAkatarouBack));
			GameObject mark = LibImg("NEW");
			for (int n = 3; n <= 4; n++)
			{
				GameObject b = At(LibUi("c" + n, LibUi("Lv_" + n, null), typeof(Image), typeof(BoxCollider2D), typeof(LibAkaFlowBtnCtrl)), 200 * n, 300);
				LibParts(b, "aka:i"); LibParts(null, "l_" + n + "/line/img:i");
				LibAkaFlowBtnCtrl f = LibOf<LibAkaFlowBtnCtrl>(b);
				f.zoom = zoom; f.mark = mark; f.s_image = LibBlank("on"); f.s_noimage = LibBlank("off");
			}
		}

		/// <summary>The reward book: the room of rewards "1".."21", or the list of pages.</summary>
		static void LibGoh(bool list)
		{
			LibBook();
			GameObject zoom = Prefab("zoom", r => LibParts(r, "Name:i Name/condition:t ZoomGohBack/ZoomGoh:i IntroBack/Introduction:t").AddComponent<LibGohZoomBack>());
			if (list)
			{
				LibUi("Content", null); LibUi("ScrollView", null, typeof(ScrollRect));
				LibOf<LibGohBack>(LibUi("LibGohBack", null, typeof(LibGohBack))).g_LibPage = Prefab("page", r =>
				{
					LibParts(r, "New goh:i Intro:t Name:t").AddComponent<BoxCollider2D>();
					r.AddComponent<LibGohListBtn>().zoomObj = zoom;
				});
				return;
			}
			LibUi("LibGohoubiBack", null, typeof(LibGohoubiBack));
			GameObject mark = LibImg("New");
			for (int i = 1; i <= 21; i++)
			{
				LibGohItemCtrl g = LibOf<LibGohItemCtrl>(At(LibUi("" + i, null, typeof(Image), typeof(BoxCollider2D), typeof(LibGohItemCtrl)), 100 * i, 300));
				g.zoomObj = zoom; g.mark = mark; g.s_makr = LibBlank("new");
			}
		}

		/// <summary>The lost-item book: items "1".."20" with the first-visit talk, or the list.</summary>
		static void LibUse(bool list)
		{
			LibBook();
			if (list)
			{
				LibUi("Content", null);
				LibOf<LibUseBack>(LibUi("LibUseBack", null, typeof(LibUseBack))).g_LibPage = Prefab("page", r =>
					LibParts(r, "New use:i Intro:t Name:t").AddComponent<BoxCollider2D>().gameObject.AddComponent<Image>());
				return;
			}
			LibUi("LibUseCloseBtn", null, typeof(Button));
			GameObject zoom = Prefab("zoom", r =>
			{
				r.AddComponent<Image>(); r.AddComponent<LibUseZoomBack>();
				LibParts(r, "Name:i Panel/Introduction:t ZoomUseBack/img:i");
			});
			LibUsemonoBack u = LibOf<LibUsemonoBack>(LibUi("LibUsemonoBack", null, typeof(LibUsemonoBack)));
			u.zoomObj = zoom; u.g_tutrialtalk = Prefab("talk", r => LibParts(r, "TalkText:t"));
			GameObject mark = LibImg("New");
			for (int i = 1; i <= 20; i++)
			{
				LibUseListBtn b = LibOf<LibUseListBtn>(At(LibUi("" + i, null, typeof(BoxCollider2D), typeof(LibUseListBtn)), 100 * i, 300));
				LibParts(b.gameObject, "use:i");
				b.zoomObj = zoom; b.mark = mark;
			}
		}

		/// <summary>The level menu: the shops' buttons, and the ad character's prefab with its
		/// points window.</summary>
		static void LvMenu()
		{
			Program.Common();
			LibOf<UIManager>(GameObject.Find("UIManager")).g_tutrial = Prefab("tutrial", r => { r.tag = "Tutrial"; LibParts(r, "TalkText:t"); });
			Obj("BackGround", GameObject.Find("Canvas"), "BackGround");
			foreach (string b in new[] { "BtnEsaK", "BtnEsaS", "BtnExeK" }) LibBtn(b, null, "RoomBtns");
			GameObject win = Prefab("GetPointWin", r =>
			{
				LvGetAPBackCtrl c = r.AddComponent<LvGetAPBackCtrl>();
				c.As_points = Sprites("pt", 13);
				c.g_moji = Prefab("moji", m => { m.AddComponent<Image>(); m.AddComponent<LayoutElement>(); });
				LibParts(r, "pointBack");
				LibUi("CloseBtn", r, typeof(Button), typeof(LvGetAPCloseCtrl));
			});
			LibOf<LvMenuBacck>(LibUi("LvMenuBack", null, typeof(LvMenuBacck))).g_aka = Prefab("akatarou", r =>
				LibOf<LibAkatarouCtrl>(LibUi("tap", LibUi("lvmenuaka", r, typeof(lvAkaMoveCtrl)), typeof(BoxCollider2D), typeof(LibAkatarouCtrl))).g_getwin = win);
		}

		/// <summary>A point shop: its back (on the rows "0".."9" in the scene for food kinds, or
		/// making them from its row prefab), the rows with their parts and button, and the
		/// confirm window with its parts and buy button.</summary>
		static void LvShop(Type back, Type listBtn, Type confirm, string row, string conf, string buy)
		{
			Program.Common();
			LibParts(null, "AiPoint:t Content");
			LibBtn("LvMenuBackButton");
			GameObject win = Prefab("confirm", r => { r.tag = "ZoomObj"; LibParts(r, conf).AddComponent(confirm); LibBtn(buy, r); });
			Action<GameObject> make = r =>
			{
				GameObject b = LibParts(r, "Btn:i " + row).transform.Find("Btn").gameObject;
				b.AddComponent<BoxCollider2D>();
				listBtn.GetField("ConfirmWin").SetValue(b.AddComponent(listBtn), win);
				if (listBtn == typeof(LvEsaKindListBtn)) LibOf<LvEsaKindListBtn>(b).s_XXX = LibBlank("xxx");
			};
			Component backC = LibUi("ShopBack", null).AddComponent(back);
			if (back == typeof(LvEsaKindBack))
			{
				backC.gameObject.AddComponent<LvFoodKindSceneBack>();
				for (int i = 0; i < 10; i++) make(At(LibUi("" + i, null), 1000 * i, -1000));
			}
			else back.GetField(back == typeof(LvEsaSizeBack) ? "g_Parts" : "g_Part").SetValue(backC, Prefab("row", make));
		}
	}
}
