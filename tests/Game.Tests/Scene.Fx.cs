// What the prototype and readout scenes hold for the fades, debug keys, prototypes, readouts and
// effects (FxTests): a Canvas plus the objects each script looks up, prefabs with the children
// the scripts reach by index.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	public static partial class Scene
	{
		/// <summary>A fresh start, then "FxScene": a Canvas (tagged) and what fill puts in.</summary>
		public static void Fx(Action<GameObject> fill)
		{
			Boot();
			On("FxScene", delegate { fill(Obj("Canvas", null, "Canvas", typeof(Canvas))); });
			UnityHost.LoadScene("FxScene");
		}

		/// <summary>A UI object (Image with a blank sprite) at a local position.</summary>
		public static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0, params Type[] components)
		{
			GameObject go = Obj(name, parent, null, typeof(Image));
			go.GetComponent<Image>().sprite = UnityHost.BlankSprite(name, 64, 64);
			go.transform.localPosition = new Vector3(x, y, 0);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		public static T Add<T>(string name, GameObject parent) where T : Component
		{
			return Obj(name, parent, null, typeof(T)).GetComponent<T>();
		}

		/// <summary>A prefab of an Image whose first child is an Image too, with components on each.</summary>
		public static GameObject UiPrefab(string name, Type[] root, params Type[] child)
		{
			return Prefab(name, delegate(GameObject go)
			{
				go.AddComponent<Image>();
				foreach (Type t in root) go.AddComponent(t);
				Ui(name + "Img", go, 0, 0, child);
			});
		}

		public static readonly Type[] None = new Type[0];

		/// <summary>The sparkle EventManager.kiraStart spawns: a container whose child sparkles.</summary>
		public static void Sparkles()
		{
			EventManager.Instance.g_krkr = UiPrefab("krkr", None, typeof(KirakiraCtrl));
		}

		/// <summary>The pet in its box, the wander markers and a readout of it all.</summary>
		public static GameObject Pet(GameObject canvas, params Type[] components)
		{
			Ui("BL", canvas, -200, -200);
			Ui("TR", canvas, 200, 200);
			GameObject aka = Ui("Akatarou", Ui("AkaOut", canvas, 10, 20), 0, 0, typeof(Animator));
			foreach (Type t in components) aka.AddComponent(t);
			return aka;
		}

		/// <summary>crashTestCtrl on the pet with its debris, poster and flash prefabs, and the
		/// percentage label key 5 moves.</summary>
		public static void CrashProto(GameObject canvas)
		{
			crashTestCtrl c = Pet(canvas, typeof(crashTestCtrl)).GetComponent<crashTestCtrl>();
			c.g_kasu = UiPrefab("kasu", None, typeof(Animator));
			c.g_shaan = UiPrefab("shaan", None);
			c.g_kiraan = UiPrefab("kiraan", None);
			Add<Text>("Percentage", canvas);
		}

		/// <summary>The gauge readouts: text, slider and bar with its fill child.</summary>
		public static void Readouts(GameObject canvas)
		{
			Add<Text>("WeightTxt", canvas);
			Add<Text>("Percentage", canvas);
			Obj("Gauge", canvas, null, typeof(Slider), typeof(WeightGaugeCtrl));
			Ui("Bar", canvas, 0, 0, typeof(WeightSpriteCtrl));
			Ui("In", GameObject.Find("Bar"));
			Obj("Point", canvas, null, typeof(Text), typeof(PointDisp));
			Obj("Disp", canvas, null, typeof(Text), typeof(testDisp));
			Obj("CrashText", canvas, null, typeof(Text), typeof(CrashText));
			Pet(canvas, typeof(AkatarouCtrl));
		}

		/// <summary>The collection-release prototypes: entries "1" and "2" (figure, check mark
		/// with its tick, and the line each grows), and the items "Image1" and "Image2" (each with
		/// its particles), with the canvases their zoom popups go under.</summary>
		public static void ItemProtos(GameObject canvas)
		{
			GameObject akaZoom = UiPrefab("akaZoom", None), guZoom = UiPrefab("guZoom", None);
			Ui("AkaLibCanvas", canvas);
			Ui("UseGohLibCanvas", canvas);
			for (int i = 1; i <= 2; i++)
			{
				GameObject entry = Ui("" + i, canvas);
				Ui("fig" + i, entry).GetComponent<Image>().color = Color.black;
				Ui("tick", Ui("Check", entry));
				entry.AddComponent<akaItemCtrl>().g_Zoom = akaZoom;
				Ui("lineIn" + i, Ui("line_" + i, canvas)).transform.localScale = Vector3.zero;
				GameObject item = Ui("Image" + i, canvas);
				item.GetComponent<Image>().color = Color.gray;
				Obj("sparks" + i, item, null, typeof(ParticleSystem));
				item.AddComponent<GULibItemCtrl>().zoom = guZoom;
			}
		}

		/// <summary>The level-up prototype: the pet, the window backing, the chart (its raised
		/// part holding LINE1 and the "main" backdrop), the star and the library mark.</summary>
		public static void LevelUpProto(GameObject canvas)
		{
			Pet(canvas);
			Ui("BtnLibrary", canvas);
			LevelUpEveTest01 t = Obj("LvTest", canvas, null, typeof(LevelUpEveTest01)).GetComponent<LevelUpEveTest01>();
			t.g_winback = UiPrefab("winback", None);
			t.g_flowchart = Prefab("flow", delegate(GameObject go)
			{
				GameObject chart = Ui("chart", go);
				Ui("line", Ui("LINE1", chart)).transform.localScale = Vector3.zero;
				Ui("main", chart).GetComponent<Image>().color = Color.black;
			});
			t.g_star = UiPrefab("star", new[] { typeof(ParticleSystem) });
		}

		/// <summary>The effects: a hopping pet between the ground and the right wall, a drop star,
		/// a turning backdrop, a blinking mark and the room's black overlay.</summary>
		public static void Effects(GameObject canvas)
		{
			Sparkles();
			Box(Ui("LvAka", canvas, 0, 0, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(lvAkaMoveCtrl)), 64, 64);
			Box(Ui("Ground", canvas, 0, -30, typeof(BoxCollider2D)), 600, 10);
			Box(Ui("RIGHT", canvas, 30, 0, typeof(BoxCollider2D)), 10, 600);
			Ui("Drop", canvas, 0, 0, typeof(DropStarCtrl));
			Ui("Wheel", canvas, 0, 0, typeof(RotationBGCtrl));
			Ui("Blink", canvas, 0, 0, typeof(BlinkMarkRoom));
			Ui("RoomFade", canvas, 0, 0, typeof(RoomFadeCtrl)).GetComponent<Image>().color = Color.black;
		}

		static void Box(GameObject go, float w, float h) { go.GetComponent<BoxCollider2D>().size = new Vector2(w, h); }

		/// <summary>The reward-window test: its window and mark prefabs, the reward shown, the
		/// layer the window opens on and the library button the reward flies to.</summary>
		public static void GohProto(GameObject canvas)
		{
			Ui("UnderCanvas", canvas);
			Ui("gohoubi", canvas, 100, 200);
			Ui("BtnLibrary", canvas, -200, -400);
			GohGetActionTest t = Obj("GohTest", canvas, null, typeof(GohGetActionTest)).GetComponent<GohGetActionTest>();
			t.g_UseWin = UiPrefab("UseWin", new[] { typeof(Animator) });
			t.g_mark = UiPrefab("gohMark", None);
		}

		/// <summary>In the room: the test menu and the reset confirm on the footer button that
		/// opens them, as its inspector holds them.</summary>
		public static FooterButtons TestMenu()
		{
			FooterButtons f = GameObject.Find("BtnCopyRight").GetComponent<FooterButtons>();
			f.g_TESTMENU = UiPrefab("TestMenu", None);
			f.RevShaConfirmMenu = UiPrefab("RevSha", None);
			return f;
		}

		/// <summary>The story scene with a blink mark that takes taps (BlinkTapCtrl on a trigger).</summary>
		public static void BlinkNovel()
		{
			StoryNovel();
			GameObject mark = GameObject.Find("BlinkMark");
			mark.AddComponent<BoxCollider2D>().isTrigger = true;
			mark.AddComponent<BlinkTapCtrl>();
		}
	}
}
