/*
 * Drives the game's fade, flash, prototype, readout, helper, effect and debug-key scripts through
 * UnityHost's simulated frames, keys and touches, and checks the objects, colours, positions and
 * DataManager values that result. Each fact first builds a scene through Scene: Boot for the full
 * game, Room for the play room, or Fx with a builder callback. It then advances time with
 * UnityHost.Run or Frame and reads objects back by name through the static lookups at the top of
 * the class. Every fact ends with a Scene.NoErrors call.
 */
using System;
using System.Linq;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	public class FxTests
	{
		static DataManager Data { get { return DataManager.Instance; } }
		/// <summary>
		/// Each lookup calls GameObject.Find again, so it sees objects created or destroyed since
		/// the previous step. Find only matches active objects, and a missing name makes the
		/// chained member access throw NullReferenceException.
		/// </summary>
		static GameObject Find(string name) { return GameObject.Find(name); }
		static Color Tint(string name) { return Find(name).GetComponent<Image>().color; }
		static string Parent(string name) { return Find(name).transform.parent.name; }
		static string Says(string name) { return Find(name).GetComponent<Text>().text; }
		static Vector3 Pos(string name) { return Find(name).transform.localPosition; }
		static Vector3 Size(string name) { return Find(name).transform.localScale; }

		// ------------------------------------------------------------ fades and overlays

		[Fact]
		public void ASceneFadeDarkensLoadsTheSceneThenClearsAFreshOverlayUnderItsCanvas()
		{
			// Boot builds the full game, so FadeManager, UIManager and the NendAdBanner object all
			// exist before the fade starts.
			Scene.Boot();
			FadeManager fade = FadeManager.Instance;
			NendAdBanner banner = Find("NendAdBanner").GetComponent<NendAdBanner>();
			UIManager.Instance.BannerShow();
			fade.FadeScene("TopScene", 5f, true);
			// Starting a scene fade raises both fade flags together and hides and pauses the
			// banner that BannerShow had just shown. All four conditions are checked in one
			// expression.
			Assert.True(fade.b_isfade && fade.b_fadeScene && !banner.IsShown && banner.IsPaused);
			Image first = Find("FadeImage").GetComponent<Image>();
			Assert.Equal("Canvas", first.transform.parent.name);
			// At 0.15 s the overlay is part-way dark, with alpha between 0.4 and 0.9. Red stays 0
			// when the last argument is true; the white case below passes false and gets red 1.
			UnityHost.Run(0.15f);
			Assert.InRange(first.color.a, 0.4f, 0.9f);
			Assert.Equal(0f, first.color.r);

			// After 0.35 s in all the level has loaded and a new FadeImage exists. It is parented
			// to the object tagged Canvas in the loaded scene, and alpha above 0.5 shows it starts
			// dark while the fade is still running.
			UnityHost.Run(0.2f);
			Assert.Equal("TopScene", Application.loadedLevelName);
			Image second = Find("FadeImage").GetComponent<Image>();
			Assert.Same(GameObject.FindWithTag("Canvas"), second.transform.parent.gameObject);
			Assert.True(second.color.a > 0.5f && fade.b_isfade);
			// By 0.65 s the second overlay has been destroyed and both flags are clear, which
			// marks the end of the fade.
			UnityHost.Run(0.3f);
			Assert.Null(Find("FadeImage"));
			Assert.False(fade.b_isfade || fade.b_fadeScene);
			Scene.NoErrors();
		}

		[Fact]
		public void AWhiteSceneFadeComesBackWhiteAfterTheLoad()
		{
			Scene.Boot();
			FadeManager.Instance.FadeScene("TopScene", 1f, false);
			// The run of 0.35 s reaches the load point measured in the previous fact. Red of 1
			// after the load shows the false argument kept the fade white across the scene change.
			UnityHost.Run(0.35f);
			Assert.Equal("TopScene", Application.loadedLevelName);
			Assert.Equal(1f, Tint("FadeImage").r);
			Scene.NoErrors();
		}

		[Fact]
		public void TheGreyOverlayAndTheImageFadeShareOneFadeBlackThatBlackOffAndAFadeOutRemove()
		{
			// An empty builder adds nothing of its own, yet the FadeBlack overlay still finds a
			// Canvas to sit under.
			Scene.Fx(c => { });
			FadeManager fade = FadeManager.Instance;
			fade.GlayON();
			Assert.Equal(new Color(0, 0, 0, 0.4f), Tint("FadeBlack"));
			Assert.Equal("Canvas", Parent("FadeBlack"));
			// FadeImage reuses the FadeBlack object that GlayON made rather than adding another.
			// It turns the overlay white and transparent at once, and 0.4 s (longer than the 0.3 s
			// given) leaves it opaque with b_isfade cleared.
			fade.FadeImage(0.3f, true, false);
			Assert.Equal(new Color(1, 1, 1, 0), Tint("FadeBlack"));
			UnityHost.Run(0.4f);
			Assert.Equal(new Color(1, 1, 1, 1), Tint("FadeBlack"));
			Assert.False(fade.b_isfade);

			// With the flags reversed the fade runs the other way. Alpha is mid-range (0.2 to 0.8)
			// at 0.15 s, about half of 0.3 s, and the object is destroyed once the fade ends.
			fade.FadeImage(0.3f, false, true);
			Assert.True(fade.b_isfade);
			UnityHost.Run(0.15f);
			Assert.InRange(Tint("FadeBlack").a, 0.2f, 0.8f);
			UnityHost.Run(0.25f);
			Assert.Null(Find("FadeBlack"));

			// GlayON called twice on separate frames must still leave a single object tagged
			// FadeImage, so the overlay does not stack. BlackOFF then removes it within one frame
			// and leaves b_isfade false.
			fade.GlayON();
			UnityHost.Frame();
			fade.GlayON();
			UnityHost.Frame();
			Assert.Single(GameObject.FindGameObjectsWithTag("FadeImage"));
			fade.BlackOFF();
			UnityHost.Frame();
			Assert.Empty(GameObject.FindGameObjectsWithTag("FadeImage"));
			Assert.False(fade.b_isfade);
			Scene.NoErrors();
		}

		[Fact]
		public void FlashesPulseOnTheBackgroundUntilStoppedAndTheLevelUpFlashEndsByItself()
		{
			// The builder tags a UI object BackGround and adds the pet, because FlashBegin puts
			// its overlay under Back and FlashLvup puts its overlay under the pet object.
			Scene.Fx(c => { Scene.Ui("Back", c).tag = "BackGround"; Scene.Pet(c); });
			FadeManager fade = FadeManager.Instance;
			fade.FlashBegin();
			Assert.Equal("Back", Parent("FadeImage"));
			// The flash keeps pulsing rather than ending. Alpha is near its peak (0.85 to 0.9) at
			// 0.45 s and low (0.1 to 0.3) at 1.05 s, and only FlashStop removes the overlay, one
			// frame later.
			UnityHost.Run(0.45f);
			Assert.InRange(Tint("FadeImage").a, 0.85f, 0.9f);
			UnityHost.Run(0.6f);
			Assert.InRange(Tint("FadeImage").a, 0.1f, 0.3f);
			fade.FlashStop();
			UnityHost.Frame();
			Assert.Null(Find("FadeImage"));

			// The level-up flash needs no stop call. Alpha is 0.6 to 0.7 at 0.32 s, and the
			// overlay is gone by 0.67 s.
			fade.FlashLvup();
			Assert.Equal("Akatarou", Parent("FadeImage"));
			UnityHost.Run(0.32f);
			Assert.InRange(Tint("FadeImage").a, 0.6f, 0.7f);
			UnityHost.Run(0.35f);
			Assert.Null(Find("FadeImage"));
			Scene.NoErrors();
		}

		// ------------------------------------------------------------ key-driven prototypes

		[Fact]
		public void CrashPrototypeKeyThreeFlashesAndSendsDebrisFlyingOffAndKeyFiveBlowsUpThePercentage()
		{
			Scene.Fx(Scene.CrashProto);
			UnityHost.PressKey(KeyCode.Alpha3);
			// Key 3 sizes the pet to 64×64 and moves the three debris images under AkaOut. The
			// ranges keep kiraan within half that size (32) of (10, 20), and shaan starts at
			// exactly the same point.
			Assert.Equal(new Vector2(64, 64), Find("Akatarou").GetComponent<RectTransform>().sizeDelta);
			foreach (string n in new[] { "kiraan", "shaan", "kasuun" }) Assert.Equal("AkaOut", Parent(n));
			Assert.InRange(Pos("kiraan").x, 10 - 32, 10 + 32);
			Assert.InRange(Pos("kiraan").y, 20 - 32, 20 + 32);
			Assert.Equal(Pos("kiraan"), Pos("shaan"));
			// Timeline from the key press. At 0.3 s kasuImg sits under Canvas, and at 0.8 s it
			// rests at (250, 430, -200). At 1.4 s it and kasuun are destroyed while kiraan
			// remains.
			UnityHost.Run(0.3f);
			Assert.Equal("Canvas", Parent("kasuImg"));
			UnityHost.Run(0.5f);
			Assert.Equal(new Vector3(250, 430, -200), Pos("kasuImg"));
			UnityHost.Run(0.6f);
			Assert.Null(Find("kasuun"));
			Assert.Null(Find("kasuImg"));
			Assert.NotNull(Find("kiraan"));

			// Key 5 doubles the Percentage scale and moves it to (105, 430, 0) at once.
			UnityHost.PressKey(KeyCode.Alpha5);
			Assert.Equal(Vector3.one * 2, Size("Percentage"));
			Assert.Equal(new Vector3(105, 430, 0), Pos("Percentage"));
			Scene.NoErrors();
		}

		[Fact]
		public void PinchesScaleByTheFingersDistanceOnlyWithinTheirLimitsAndOnlyFromAFreshTouch()
		{
			Scene.Fx(c =>
			{
				// Zoom starts at half scale, so the scale checks below are all relative to 0.5.
				Scene.Obj("Zoom", c, null, typeof(LibAkaPinch)).transform.localScale = Vector3.one * 0.5f;
				Scene.Ui("t1", c, 100); Scene.Ui("t2", c, -100); Scene.Ui("c1", c);
				Scene.Add<Text>("Display", c); Scene.Ui("Main", c); Scene.Ui("Pinch", c, 0, 0, typeof(Pinch));
			});
			Transform zoom = Find("Zoom").transform;
			// Each call puts one touch at the origin and one at (x, 0), so the finger distance is
			// x. It then runs a frame and compares Zoom's x scale to four decimals.
			Action<TouchPhase, float, float> fingers = (phase, x, scale) =>
			{
				UnityHost.SetTouches(phase, Vector2.zero, new Vector2(x, 0));
				UnityHost.Frame();
				Assert.Equal(scale, zoom.localScale.x, 4);
			};
			// A Moved with no Began leaves 0.5. Began at 200 sets the base distance, and moving to
			// 300 gives 0.5 × 300 / 200 = 0.75. A move to 600 would give 1.5 and is refused,
			// leaving 0.75, while a move to 100 gives 0.25.
			fingers(TouchPhase.Moved, 400, 0.5f);
			fingers(TouchPhase.Began, 200, 0.5f);
			fingers(TouchPhase.Moved, 300, 0.75f);
			fingers(TouchPhase.Moved, 600, 0.75f);
			fingers(TouchPhase.Moved, 100, 0.25f);
			// After Ended, a Moved alone changes nothing. A fresh Began at 100 followed by a move
			// to 50 would give 0.125, below the lower limit, so the scale holds at 0.25.
			UnityHost.SetTouches(TouchPhase.Ended, Vector2.zero);
			UnityHost.Frame();
			fingers(TouchPhase.Moved, 300, 0.25f);
			fingers(TouchPhase.Began, 100, 0.25f);
			fingers(TouchPhase.Moved, 50, 0.25f);

			// Holding the right arrow for 1 s moves t1 to x 130 and scales Main to 130/101.
			// Display begins "t1:c1130" and Pinch sits at x 15. Three more seconds settle Main's
			// scale at 2.
			UnityHost.KeyDown(KeyCode.RightArrow);
			UnityHost.Run(1f);
			Assert.Equal(130f, Pos("t1").x);
			Assert.Equal(130f / 101, Size("Main").x, 4);
			Assert.StartsWith("t1:c1130", Says("Display"));
			Assert.Equal(new Vector3(15, 0, 0), Pos("Pinch"));
			UnityHost.Run(3f);
			Assert.Equal(2f, Size("Main").x, 4);
			Scene.NoErrors();
		}

		[Fact]
		public void ItemPrototypesReleaseOnlyTheEntryTheirKeyNames()
		{
			Scene.Fx(Scene.ItemProtos);
			// Only entry 1 is released. lineIn1 grows, its Check child is removed, Image1 turns
			// white, sparks1 drops to alpha 0 and fig1 turns white, while every entry-2
			// counterpart keeps its starting state. Q sets sparks2's playback speed to 0.2.
			UnityHost.PressKey(KeyCode.Alpha1);
			UnityHost.PressKey(KeyCode.Q);
			Assert.Equal(0.2f, Find("sparks2").GetComponent<ParticleSystem>().playbackSpeed);
			UnityHost.Run(0.6f);
			Assert.Equal(Vector3.one, Size("lineIn1"));
			Assert.Equal(Vector3.zero, Size("lineIn2"));
			UnityHost.Run(1f);
			Assert.Null(Find("1").transform.Find("Check"));
			Assert.NotNull(Find("2").transform.Find("Check"));
			Assert.Equal(Color.white, Tint("Image1"));
			Assert.Equal(Color.gray, Tint("Image2"));
			Assert.Equal(0f, Find("sparks1").GetComponent<ParticleSystem>().startColor.a);
			Assert.Equal(1f, Find("sparks2").GetComponent<ParticleSystem>().startColor.a);
			// The zoom clones appear in order: guZoom under UseGohLibCanvas by 1.6 s, then akaZoom
			// at full scale under AkaLibCanvas by 2.6 s.
			Assert.Equal("UseGohLibCanvas", Parent("guZoom(Clone)"));
			UnityHost.Run(1f);
			Assert.Equal(Color.white, Tint("fig1"));
			Assert.Equal(Color.black, Tint("fig2"));
			Assert.Equal("AkaLibCanvas", Parent("akaZoom(Clone)"));
			Assert.Equal(Vector3.one, Size("akaZoom(Clone)"));
			Scene.NoErrors();
		}

		[Fact]
		public void AnEntryWithNoCheckMarkStillBrightensAndZoomsAndAShakingItemComesBack()
		{
			Scene.Fx(Scene.ItemProtos);
			// After the rename, transform.Find no longer sees Check. Entry 2 must still brighten
			// and produce its zoom clone within 2.5 s.
			Find("2").transform.Find("Check").name = "Mark";
			UnityHost.PressKey(KeyCode.Alpha2);
			UnityHost.Run(2.5f);
			Assert.Equal(Color.white, Tint("fig2"));
			Assert.Equal("AkaLibCanvas", Parent("akaZoom(Clone)"));

			Vector3 home = Pos("Image1");
			// Viberation is sent by name as it stands. The loop then checks on every frame that
			// Image1 stays within 6 units of its starting x.
			Find("Image1").SendMessage("Viberation", null);
			for (int f = 0; f < 30 * 30; f++)	// 30 s: ten shakes or more
			{
				UnityHost.Frame();
				Assert.InRange(Pos("Image1").x, home.x - 6, home.x + 6);
			}
			Scene.NoErrors();
		}

		[Fact]
		public void LevelUpPrototypeBringsThePetCentreDarkensItThenShowsTheChartAndStars()
		{
			Scene.Fx(Scene.LevelUpProto);
			// Key S at once reparents AkaOut under FadeBlack and disables the pet's Animator.
			UnityHost.PressKey(KeyCode.S);
			Assert.Equal("FadeBlack", Parent("AkaOut"));
			Assert.False(Find("Akatarou").GetComponent<Animator>().enabled);
			// The pet sits at the centre both at 1.3 s and at 3.7 s, and by the later check it is
			// black and a winback clone sits under FadeBlack. At 7.7 s the line, the chart at (0,
			// 140) and a white main image are in place, with a Star whose particle cap is between
			// 1 and 4.
			UnityHost.Run(1.3f);
			Assert.Equal(Vector3.zero, Pos("AkaOut"));
			UnityHost.Run(2.4f);
			Assert.Equal(Vector3.zero, Pos("AkaOut"));
			Assert.Equal(Color.black, Tint("Akatarou"));
			Assert.Equal("FadeBlack", Parent("winback(Clone)"));
			UnityHost.Run(4f);
			Assert.Equal(Vector3.one, Size("line"));
			Assert.Equal(new Vector3(0, 140, 0), Pos("chart"));
			Assert.Equal(Color.white, Tint("main"));
			Assert.Equal("FadeBlack", Parent("Star"));
			Assert.InRange(Find("Star").GetComponent<ParticleSystem>().maxParticles, 1, 4);
			Scene.NoErrors();
		}

		// ------------------------------------------------------------ readouts and helpers

		[Fact]
		public void ReadoutsShowTheWeightPointsAndFlagsTheyMirror()
		{
			Scene.Fx(Scene.Readouts);
			DataManager d = DataManager.Instance;
			// These values fit a level-1 span of 17: 8.5 / 17 gives gauge 50 and In scale 0.5, and
			// 17 − 8.5 leaves 8.5. Points get a thousands separator, as 1234 becomes 1,234AP.
			d.i_level = 1; d.f_weight = 8.5f; d.i_point = 1234; d.i_akaTap = 77; d.i_esaGet = 42;
			EventManager.Instance.b_crashed = true;
			UnityHost.Frame();
			Assert.Equal("10.5g", Says("WeightTxt"));
			Assert.Equal(50f, Find("Gauge").GetComponent<Slider>().value);
			Assert.Equal("残り:8.5g", Says("Percentage"));
			Assert.Equal(0.5f, Size("In").x);
			Assert.Equal("1,234AP", Says("Point"));
			Assert.Contains("i_tap : 77 ", Says("Disp"));
			Assert.Contains("b_Crd : True", Says("Disp"));
			Assert.Contains("\ni_esaGet:42\ni_adStatus:", Says("CrashText"));
			Assert.Contains("b_crashed:True", Says("CrashText"));

			// Weight 20 exceeds the span, so remaining clamps to 0 and In to 1, and zero points
			// read 0AP. Weight −1 clamps the gauge to 0, while remaining reads 17 − (−1) = 18.
			d.f_weight = 20; d.i_point = 0;
			UnityHost.Frame();
			Assert.Equal("残り:0g", Says("Percentage"));
			Assert.Equal(1f, Size("In").x);
			Assert.Equal("0AP", Says("Point"));
			d.f_weight = -1;
			UnityHost.Frame();
			Assert.Equal(0f, Find("Gauge").GetComponent<Slider>().value);
			Assert.Equal("残り:18g", Says("Percentage"));
			Scene.NoErrors();
		}

		[Fact]
		public void HelpersSwitchTheirDirectChildrenNameThePlayerAndLogWhatTheyWork()
		{
			Scene.Fx(c =>
			{
				c.AddComponent<CanvasCtrl>();
				c.AddComponent<CanvasSize>();
				Scene.Ui("Deep", Scene.Ui("Menu", c));
				Scene.Ui("Btn", Scene.Ui("TalkBack", c, 0, 0, typeof(TalkBackCtrl)));
				Scene.Ui("Pic", c, 0, 0, typeof(testScript), typeof(eventText));
				Scene.Obj("Name", c, null, typeof(InputField), typeof(testInputField));
			});
			UnityHost.Frame();
			// SetActive reaches only the canvas's direct children. Hiding the nested Deep logs a
			// not-found warning and leaves it active, hiding Menu hides it, and showing Menu again
			// brings Deep back with it.
			CanvasCtrl.SetActive("Deep", false);
			CanvasCtrl.SetActive("Menu", false);
			Assert.Null(Find("Menu"));
			CanvasCtrl.SetActive("Menu", true);
			Assert.NotNull(Find("Deep"));
			Assert.Contains("Warning: Not found objname:Deep", UnityHost.Logs);
			// Hiding TalkBack hides its Btn child and moves TalkBack to the origin.
			TalkBackCtrl.SetActive(false);
			Assert.Null(Find("Btn"));
			Assert.Equal(Vector3.zero, Pos("TalkBack"));

			// ChangeName copies a non-empty field into t_name. An empty field restores the
			// starting default into both t_name and the field.
			Assert.Equal("よし子", DataManager.Instance.t_name);
			InputField field = Find("Name").GetComponent<InputField>();
			field.text = "Tama";
			field.GetComponent<testInputField>().ChangeName();
			Assert.Equal("Tama", DataManager.Instance.t_name);
			field.text = "";
			field.GetComponent<testInputField>().ChangeName();
			Assert.Equal("よし子", DataManager.Instance.t_name);
			Assert.Equal("よし子", field.text);

			// Eve and Eve2 are sent by name. Pic ends at 64×64, and every listed line must appear
			// in the log.
			Find("Pic").SendMessage("Eve", null);
			Find("Pic").SendMessage("Eve2", null);
			Assert.Equal(new Vector2(64, 64), Find("Pic").GetComponent<RectTransform>().sizeDelta);
			foreach (string line in new[] { "768", "multByTwo:9", "square:25", "cube:83.740234375", "Animation is playing!!", "Animation is finished!!" })
				Assert.Contains(line, UnityHost.Logs);
			Scene.NoErrors();
		}

		// ------------------------------------------------------------ effects

		[Fact]
		public void AStarTakesAColourSpinsFadesAndRemovesItself()
		{
			Scene.Fx(c => { });
			// The prefab carries a Rigidbody2D and StarCtrl. Its first child's Image is the glow
			// whose colour and alpha are checked.
			GameObject star = (GameObject)Object.Instantiate(Scene.UiPrefab("Star", new[] { typeof(Rigidbody2D), typeof(StarCtrl) }));
			Image glow = star.transform.GetChild(0).GetComponent<Image>();
			UnityHost.Run(0.5f);
			// By 0.5 s the glow's blue channel matches one of three fixed values, and the star has
			// turned away from zero rotation.
			Assert.Contains(glow.color.b, new[] { 0.2f, 0.9411765f, 0.94509804f });
			Assert.NotEqual(0f, star.transform.localRotation.z);
			// At 0.85 s the glow and the star share one part-faded alpha. By 1.15 s the star is
			// destroyed, which Unity's overloaded == reports as null.
			UnityHost.Run(0.35f);
			Assert.InRange(glow.color.a, 0.05f, 0.95f);
			Assert.Equal(glow.color.a, star.GetComponent<Image>().color.a);
			UnityHost.Run(0.3f);
			Assert.True(star == null);
			Scene.NoErrors();
		}

		[Fact]
		public void EffectsHopSparkleTurnBlinkAndTheTimedOnesRemoveThemselves()
		{
			Scene.Fx(Scene.Effects);
			// Timeline: at 0.35 s LvAka is at x 0, Blink is hidden, RoomFade is at alpha 0.6 to
			// 0.7 and a kira child exists. At 0.65 s LvAka has moved left, is unrotated, Blink
			// shows and Drop exists.
			Find("RoomFade").SendMessage("ie_FadeOut", null);
			Transform aka = Find("LvAka").transform;
			UnityHost.Run(0.35f);
			Assert.Equal(0f, aka.localPosition.x);
			Assert.False(Find("Blink").GetComponent<Image>().enabled);
			Assert.InRange(Tint("RoomFade").a, 0.6f, 0.7f);
			Assert.NotNull(aka.Find("kira"));
			UnityHost.Run(0.3f);
			Assert.True(aka.localPosition.x < 0);
			Assert.Equal(new Quaternion(0, 0, 0, 1), aka.localRotation);
			Assert.True(Find("Blink").GetComponent<Image>().enabled);
			Assert.NotNull(Find("Drop"));
			// At 1.1 s Drop and RoomFade have removed themselves, Blink is hidden again and Wheel
			// has turned. kiraStop1 then removes the kira child within 0.5 s.
			UnityHost.Run(0.45f);
			Assert.Null(Find("Drop"));
			Assert.Null(Find("RoomFade"));
			Assert.False(Find("Blink").GetComponent<Image>().enabled);
			Assert.NotEqual(0f, Find("Wheel").transform.localRotation.z);
			EventManager.Instance.kiraStop1();
			UnityHost.Run(0.5f);
			Assert.Null(aka.Find("kira"));
			Scene.NoErrors();
		}

		[Fact]
		public void TappingTheBlinkMarkAdvancesTheTalk()
		{
			Scene.Boot();
			// BlinkNovel is attached to NovelScene before that scene loads, with character 0 and
			// level 1 seeded.
			Scene.On("NovelScene", Scene.BlinkNovel);
			Data.i_chara = 0; Data.i_level = 1;
			UnityHost.LoadScene("NovelScene");
			UnityHost.Frame();
			NovelTextCtrl novel = Find("TalkBack").GetComponent<NovelTextCtrl>();
			int first = novel.touchCounter;
			// Up to five taps are allowed, stopping at the first one that changes touchCounter.
			// The assert then requires a step of exactly one, so a single tap never counts twice.
			for (int i = 0; i < 5 && novel.touchCounter == first; i++) UnityHost.TapOn(Find("BlinkMark"));
			Assert.Equal(first + 1, novel.touchCounter);
			Scene.NoErrors();
		}

		// ------------------------------------------------------------ debug keys

		[Fact]
		public void RewardTestKeyPOpensTheWindowAndKeyLFliesTheRewardIntoTheLibraryButton()
		{
			Scene.Fx(Scene.GohProto);
			// P opens GohWin under UnderCanvas over a FadeBlack at alpha 0.4. L closes both in the
			// same step and moves gohoubi under BtnLibrary.
			UnityHost.PressKey(KeyCode.P);
			Assert.Equal("UnderCanvas", Parent("GohWin"));
			Assert.Equal(0.4f, Tint("FadeBlack").a);
			UnityHost.PressKey(KeyCode.L);
			Assert.Null(Find("GohWin"));
			Assert.Null(Find("FadeBlack"));
			Assert.Equal("BtnLibrary", Parent("gohoubi"));
			// At 0.75 s gohoubi has reached the button's origin and shrunk to between 0.05 and
			// 0.3. By 1.35 s it is gone and a full-size gohMark clone marks the button.
			UnityHost.Run(0.75f);
			Assert.Equal(Vector3.zero, Pos("gohoubi"));
			Assert.InRange(Size("gohoubi").x, 0.05f, 0.3f);
			UnityHost.Run(0.6f);
			Assert.Null(Find("gohoubi"));
			Assert.Equal("BtnLibrary", Parent("gohMark(Clone)"));
			Assert.Equal(Vector3.one, Size("gohMark(Clone)"));
			Scene.NoErrors();
		}

		// ------------------------------------------------------------ debug keys and test menu in the room

		[Fact]
		public void RoomDebugKeysFeedTheGaugeItsReadoutSaysSoSetTheTimersAndLeaveForTheTitle()
		{
			Scene.Room();
			// Holding 0 for 0.1 s leaves weight at exactly 30, shown with one decimal as 30.0g.
			// The remaining readout clamps to 0, yet b_levelup stays false.
			UnityHost.KeyDown(KeyCode.Alpha0);
			UnityHost.Run(0.1f);
			UnityHost.KeyUp(KeyCode.Alpha0);
			UnityHost.Frame();
			Assert.Equal(30f, Data.f_weight);
			Assert.Equal("30.0g", Says("WeightTxt"));
			Assert.Equal("残り:0g", Says("Percentage"));
			Assert.False(EventManager.Instance.b_levelup);

			Data.b_timestop = true;	// the clock runs on the wall clock's seconds
			// Key 4 sets i_TimeCra to 29 × 60 = 1740, key 3 sets i_TimeFev to 3601, and key 5
			// loads TopScene without any wait.
			UnityHost.PressKey(KeyCode.Alpha4);
			Assert.Equal(29 * 60, Data.i_TimeCra);
			UnityHost.PressKey(KeyCode.Alpha3);
			Assert.Equal(3601, Data.i_TimeFev);
			UnityHost.PressKey(KeyCode.Alpha5);
			Assert.Equal("TopScene", Application.loadedLevelName);
			Scene.NoErrors();
		}

		[Fact]
		public void RoomDebugKeysStartTheLevelUpTheQuestPopupsAndTheFever()
		{
			// Each block calls Scene.Room again for a fresh room. At level 1, key 1 sets weight to
			// 17, and the level-up it starts produces LvupWin; key 2 carries reward 0 to state 2;
			// key 6 starts fever with a FadeImage under FadeBack.
			Scene.Room(d => d.i_level = 1);
			UnityHost.PressKey(KeyCode.Alpha1);
			Assert.Equal(17f, Data.f_weight);
			Assert.True(EventManager.Instance.b_levelup);
			Scene.RunUntil(() => Find("LvupWin") != null);
			Scene.NoErrors();

			Scene.Room();
			UnityHost.PressKey(KeyCode.Alpha2);
			Scene.RunUntil(() => Data.Ai_Goh[0] == 2);
			Scene.NoErrors();

			Scene.Room();
			UnityHost.PressKey(KeyCode.Alpha6);
			Assert.True(EventManager.Instance.b_fever);
			Assert.Equal("FadeBack", Parent("FadeImage"));
			Scene.NoErrors();
		}

		[Fact]
		public void TheTestMenuOpensOnceItsButtonsSetTheCountersAndTheResetStartsOverAtTheTitle()
		{
			Scene.Room(d => { d.i_point = 5; d.i_esaGet = 237; });
			FooterButtons menu = Scene.TestMenu();
			// Two calls must still leave exactly one TESTMENU among Canvas's children.
			menu.TEST_Menushow();
			menu.TEST_Menushow();
			UnityHost.Frame();
			Assert.Equal("Canvas", Parent("TESTMENU"));
			Assert.Single(Find("Canvas").transform.Cast<Transform>(), t => t.name == "TESTMENU");
			// Buy adds 100 points (5 becomes 105). The crash button sets i_esaGet from 237 to 299
			// and from 300 to 399, which matches keeping the hundreds and setting the rest to 99.
			menu.TapBuyButton();
			Assert.Equal(105, Data.i_point);
			menu.TEST_CrashBtnCtrl();
			Assert.Equal(299, Data.i_esaGet);
			Data.i_esaGet = 300;
			menu.TEST_CrashBtnCtrl();
			Assert.Equal(399, Data.i_esaGet);
			menu.TEST_LevelUpNearBtnCtrl();
			Assert.Equal(1.5f, Data.f_weight);
			menu.TEST_LevelupBtnCtrl();
			Assert.Equal(2f, Data.f_weight);
			Assert.True(EventManager.Instance.b_levelup);
			menu.TEST_FeverBtnCtrl();
			Assert.True(EventManager.Instance.b_haiFlow);
			menu.TEST_LoginBonusBtnCtrl();
			Assert.NotNull(Find("HOLLCAKE"));
			menu.TEST_CloseMenuBtnCtrl();
			UnityHost.Frame();
			Assert.Null(Find("TESTMENU"));

			// The first reset step opens RESET, sets the touch layer to 8 and disables
			// BtnExercise. The second zeroes the saved Point, i_point and the layer, and TopScene
			// is loaded within 0.7 s.
			menu.TestResetBtn();
			Assert.Equal("Canvas", Parent("RESET"));
			Assert.Equal(8, TouchManager.Instance.i_Layer);
			Assert.False(Find("BtnExercise").GetComponent<Button>().interactable);
			Data.SaveData();
			menu.TESTResetBtn2();
			Assert.Equal(0, PlayerPrefs.GetInt("Point"));
			Assert.Equal(0, Data.i_point);
			Assert.Equal(0, TouchManager.Instance.i_Layer);
			UnityHost.Run(0.7f);
			Assert.Equal("TopScene", Application.loadedLevelName);
			Scene.NoErrors();
		}

		[Fact]
		public void KeyFourEatsTheLoginCakeLikeATap()
		{
			// A FIRST timestamp two days back makes the room show HOLLCAKE. Key 4 eats it like a
			// tap, taking points from 50 to 150 and weight to 0.25.
			Scene.Room(d => { PlayerPrefs.SetString("FIRST", DateTime.Now.AddDays(-2).Ticks.ToString()); d.i_point = 50; });
			GameObject cake = Find("HOLLCAKE");
			UnityHost.PressKey(KeyCode.Alpha4);
			Scene.RunUntil(() => cake == null);
			Assert.Equal(150, Data.i_point);
			Assert.Equal(0.25f, Data.f_weight, 4);
			Scene.NoErrors();
		}
	}
}
