// What the scenes hold for sharing, the ad/purchase/push SDKs and their test screens: the room's
// SDK parts (SdkRoom: the share, review and level-up share windows, the fever offer button), the
// inbox (MessageController with its launcher, list, detail and row prefab), the buy menu
// "BuyMenuBack" with its buttons and confirm prefab, a library card's share button, the SDK test
// screen. Those not tied to a scene are put into the running scene, under its Canvas.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	public static partial class Scene
	{
		/// <summary>Boots the first scene with the host's network set, and runs its first frame.</summary>
		public static string BootSdk(NetworkReachability net = NetworkReachability.ReachableViaLocalAreaNetwork, RuntimePlatform platform = RuntimePlatform.Android)
		{
			string path = Boot();
			UnityHost.SetReachability(net);
			UnityHost.SetPlatform(platform);
			UnityHost.Frame();
			return path;
		}

		/// <summary>Enters the room with the network on and the SDK's parts of the room: the
		/// footer's share and review windows, the fever offer "BtnFevAd", the level-up share window
		/// holding the select window.</summary>
		public static void SdkRoom(Action<DataManager> pet = null, NetworkReachability net = NetworkReachability.ReachableViaLocalAreaNetwork, RuntimePlatform platform = RuntimePlatform.Android)
		{
			Room(pet, null, delegate
			{
				RoomScene();
				GameObject select = SdkShareWindow(typeof(CloseButtons));
				EventManager.Instance.g_LvupTweetWin = Prefab("LvupTweetWin", delegate(GameObject g)
				{
					Window(g);
					Ui("ShareBtn", g, 0, 0, typeof(Button), typeof(CloseButtons)).GetComponent<CloseButtons>().g_shareSltWin = select;
				});
				FooterButtons footer = GameObject.Find("BtnCopyRight").GetComponent<FooterButtons>();
				footer.ShareWin = footer.RevShaConfirmMenu = SdkShareWindow(typeof(LibraryButtons));
				UIManager.Instance.s_reviewCap = UnityHost.BlankSprite("s_reviewCap", 64, 64);
				Ui("BtnFevAd", GameObject.Find("Footer"), 0, 0, typeof(Button), typeof(BtnFevAdCtrl));
			}, net, platform);
		}

		/// <summary>Puts objects into the running scene, under its Canvas.</summary>
		public static void SdkAdd(Action<GameObject> build) { UnityHost.Build(delegate { build(GameObject.Find("Canvas")); }); }

		public static T SdkGet<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

		/// <summary>The inbox: launcher (with its button text), list (with its content) and detail
		/// (with the web view), the last two closed, and the row prefab.</summary>
		public static MessageController Inbox()
		{
			MessageController mc = null;
			SdkAdd(delegate(GameObject canvas)
			{
				mc = Obj("Inbox", canvas, null, typeof(MessageController)).GetComponent<MessageController>();
				GameObject launcher = Obj("Launcher", mc.gameObject), list = Obj("List", mc.gameObject), detail = Obj("Detail", mc.gameObject);
				Obj("Text", Ui("Button", Obj("Container", launcher), 0, 0, typeof(Button)), null, typeof(Text));
				Obj("WebView", detail, null, typeof(WebViewObject));
				list.SetActive(false);
				detail.SetActive(false);
				mc.MessageLauncherTransform = (RectTransform)launcher.transform;
				mc.MessageListTransform = (RectTransform)list.transform;
				mc.MessageDetailTransform = (RectTransform)detail.transform;
				mc.MessageListContentTransform = (RectTransform)Obj("Content", list).transform;
				mc.MessageListNodePrefab = (RectTransform)Prefab("MessageRow", delegate(GameObject row)
				{
					GameObject b = Ui("Button", row, 0, 0, typeof(Button));
					Obj("Title", b, null, typeof(Text));
					Obj("Date", b, null, typeof(Text));
					Obj("Read", b);
				}).transform;
			});
			return mc;
		}

		/// <summary>The point shop button: the buy menu prefab "BuyMenuBack" (tagged ZoomObj, which
		/// CloseBuyConfirm clears) with the five packs Btn1..Btn5 (Apoint and price texts), the
		/// store button and the close button, and the buy confirm prefab (intro, YesBtn, NoBtn).</summary>
		public static BuyPointButtons PointShop()
		{
			BuyPointButtons shop = null;
			SdkAdd(delegate(GameObject canvas)
			{
				GameObject confirm = Prefab("BuyConfirm", delegate(GameObject c)
				{
					c.AddComponent<Image>();
					Obj("intro", c, null, typeof(Text));
					Ui("YesBtn", c, 0, 0, typeof(Button), typeof(BuyPointButtons));
					Ui("NoBtn", c, 0, 0, typeof(Button), typeof(BuyPointButtons));
				});
				GameObject menu = Prefab("BuyMenu", delegate(GameObject m)
				{
					m.tag = "ZoomObj";
					m.AddComponent<Image>();
					string[] ap = { "20,000AP", "70,000AP", "130,000AP", "300,000AP", "500,000AP" }, yen = { "120円", "360円", "600円", "1,200円", "2,400円" };
					for (int i = 0; i < 5; i++)
					{
						GameObject b = Ui("Btn" + (i + 1), m, 0, 0, typeof(Button), typeof(BuyPointButtons));
						b.GetComponent<BuyPointButtons>().g_BuyConfirm = confirm;
						Obj("Apoint", b, null, typeof(Text)).GetComponent<Text>().text = ap[i];
						Obj("price", b, null, typeof(Text)).GetComponent<Text>().text = yen[i];
					}
					Ui("StoreBtn", m, 0, 0, typeof(Button), typeof(BuyPointButtons));
					Ui("CloseBtn", m, 0, 0, typeof(Button), typeof(CloseButtons));
				});
				shop = Ui("BuyPointBtn", canvas, 0, 0, typeof(Button), typeof(BuyPointButtons)).GetComponent<BuyPointButtons>();
				shop.g_BuyMenuBack = shop.g_BuyMenuBackAnd = menu;
				shop.g_BuyConfirm = confirm;
			});
			return shop;
		}

		/// <summary>A share window: its question and title, the share buttons SHARE (renamed REVIEW
		/// for the review), TwiBtn and LINEBtn with the given script (LibraryButtons with the close
		/// sprite that the review gives NOBtn), and NOBtn.</summary>
		public static GameObject SdkShareWindow(Type buttons)
		{
			return Prefab("ShareWin", delegate(GameObject w)
			{
				w.AddComponent<Image>();
				Obj("Question", w, null, typeof(Text));
				Ui("Title", w);
				foreach (string b in new[] { "SHARE", "TwiBtn", "LINEBtn" })
				{
					LibraryButtons l = Ui(b, w, 0, 0, typeof(Button), buttons).GetComponent<LibraryButtons>();
					if (l != null) l.s_BtnRevClose = UnityHost.BlankSprite("s_BtnRevClose", 64, 64);
				}
				Ui("NOBtn", w, 0, 0, typeof(Button), typeof(CloseButtons));
			});
		}

		/// <summary>A library character's zoom card under the grey fade, with its share button.</summary>
		public static LibraryButtons LibraryShareZoom()
		{
			SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
			LibraryButtons share = null;
			UnityHost.Build(delegate
			{
				GameObject zoom = Ui("zoom", GameObject.Find("FadeBlack"));
				Ui("ZoomAka", zoom);
				share = Ui("SHARE", zoom, 0, 0, typeof(Button), typeof(LibraryButtons)).GetComponent<LibraryButtons>();
				share.TweConfirmWin = SdkShareWindow(typeof(LibraryButtons));
			});
			return share;
		}

		/// <summary>The SDK test screen: its buttons (with FelloPush on the same object), the
		/// prepare/play texts "prep" and "proc", the status and network texts, the share test
		/// buttons, the banner test buttons with "disptext", and the Mac-editor-only banner.</summary>
		public static GameObject SdkTestScreen()
		{
			GameObject screen = null;
			SdkAdd(delegate(GameObject canvas)
			{
				screen = Obj("SDKTest", canvas, null, typeof(SDKTestBtnCtrl), typeof(FelloPush), typeof(ADFPlayBtnCtrl), typeof(ADFPrepareBtnCtrl),
					typeof(TwitterBTNCTRL), typeof(LINEBTNCTRL), typeof(testAdCtrl), typeof(GoodADBtnCtrl), typeof(BanShowCtrl), typeof(BannerCtrl));
				foreach (string t in new[] { "prep", "proc" }) Obj(t, screen, null, typeof(Text));
				Obj("status", screen, null, typeof(Text), typeof(StatusTextCtrl));
				Obj("denpa", screen, null, typeof(Text), typeof(DenpaText));
				Obj("disptext", screen, null, typeof(Text), typeof(testbannerr));
				Obj("testBANNER", screen, null, typeof(testBANNER));
			});
			return screen;
		}
	}
}
