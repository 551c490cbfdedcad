// What the scenes hold for sharing, the ad/purchase/push SDKs and their test screens: the inbox
// (MessageController with its launcher, list, detail and row prefab), the buy menu "BuyMenuBack"
// with its buttons and confirm prefab, the share and select windows, the SDK test screen. Each is
// put into the scene that is loaded, under its Canvas.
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

		/// <summary>Puts objects into the running scene, under its Canvas.</summary>
		public static void SdkAdd(Action<GameObject> build) { UnityHost.Build(delegate { build(GameObject.Find("Canvas")); }); }

		/// <summary>A UI object: RectTransform, Image and the given components.</summary>
		public static GameObject SdkUi(string name, GameObject parent, params Type[] components)
		{
			GameObject go = Obj(name, parent, null, components);
			if (go.GetComponent<Image>() == null) go.AddComponent<Image>();
			return go;
		}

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
				Obj("Text", SdkUi("Button", Obj("Container", launcher), typeof(Button)), null, typeof(Text));
				Obj("WebView", detail, null, typeof(WebViewObject));
				list.SetActive(false);
				detail.SetActive(false);
				mc.MessageLauncherTransform = (RectTransform)launcher.transform;
				mc.MessageListTransform = (RectTransform)list.transform;
				mc.MessageDetailTransform = (RectTransform)detail.transform;
				mc.MessageListContentTransform = (RectTransform)Obj("Content", list).transform;
				mc.MessageListNodePrefab = (RectTransform)Prefab("MessageRow", delegate(GameObject row)
				{
					GameObject b = SdkUi("Button", row, typeof(Button));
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
					SdkUi("YesBtn", c, typeof(Button), typeof(BuyPointButtons));
					SdkUi("NoBtn", c, typeof(Button), typeof(BuyPointButtons));
				});
				GameObject menu = Prefab("BuyMenu", delegate(GameObject m)
				{
					m.tag = "ZoomObj";
					m.AddComponent<Image>();
					string[] ap = { "20,000AP", "70,000AP", "130,000AP", "300,000AP", "500,000AP" }, yen = { "120円", "360円", "600円", "1,200円", "2,400円" };
					for (int i = 0; i < 5; i++)
					{
						GameObject b = SdkUi("Btn" + (i + 1), m, typeof(Button), typeof(BuyPointButtons));
						b.GetComponent<BuyPointButtons>().g_BuyConfirm = confirm;
						Obj("Apoint", b, null, typeof(Text)).GetComponent<Text>().text = ap[i];
						Obj("price", b, null, typeof(Text)).GetComponent<Text>().text = yen[i];
					}
					SdkUi("StoreBtn", m, typeof(Button), typeof(BuyPointButtons));
					SdkUi("CloseBtn", m, typeof(Button), typeof(CloseButtons));
				});
				shop = SdkUi("BuyPointBtn", canvas, typeof(Button), typeof(BuyPointButtons)).GetComponent<BuyPointButtons>();
				shop.g_BuyMenuBack = shop.g_BuyMenuBackAnd = menu;
				shop.g_BuyConfirm = confirm;
			});
			return shop;
		}

		/// <summary>The share window (TwiBtn, LINEBtn) with the given button script.</summary>
		public static GameObject SdkShareWindow(Type buttons)
		{
			return Prefab("ShareWin", delegate(GameObject w)
			{
				w.AddComponent<Image>();
				Obj("Question", w, null, typeof(Text));
				SdkUi("Title", w);
				SdkUi("TwiBtn", w, typeof(Button), buttons);
				SdkUi("LINEBtn", w, typeof(Button), buttons);
				SdkUi("NOBtn", w, typeof(Button), typeof(CloseButtons));
			});
		}

		/// <summary>A library character's zoom card under the grey fade, with its share button.</summary>
		public static LibraryButtons LibraryShareZoom()
		{
			SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
			LibraryButtons share = null;
			UnityHost.Build(delegate
			{
				GameObject zoom = SdkUi("zoom", GameObject.Find("FadeBlack"));
				SdkUi("ZoomAka", zoom);
				share = SdkUi("SHARE", zoom, typeof(Button), typeof(LibraryButtons)).GetComponent<LibraryButtons>();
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
