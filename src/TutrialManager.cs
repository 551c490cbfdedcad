/*
 * Runs a scripted tutorial: it loads the TutrialText resource, splits it into pages, and types
 * each page into TalkText one character at a time. A click finishes the page being typed, or else
 * moves to the next page, and the index of the next page is saved to DataManager.i_select so that
 * a reload resumes there. TalkSwitch runs when a page is entered and TalkEndGimic when a page
 * finishes typing. Several of those steps set b_Stop and start coroutines that wait for a game
 * action before clearing it. After the last page it unpauses time and fades to RoomScene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutrialManager : MonoBehaviour
{
	public TextAsset 		TextDate;
	public string			TextFileString ;
	public string[] 	OneTalks;
	public string[]	Serif;
	public string[]	Ast_Names;
	public string		s_charName;
	/// <summary>
	/// Set once the current page is fully typed, so that TalkEndGimic runs only once per page.
	/// </summary>
	bool 	b_oneTalkEnd;
	/// <summary>
	/// Index of the last split piece; pages 0 to i_EndNo-1 are shown, and the next advance after
	/// that ends the tutorial.
	/// </summary>
	public int 	i_EndNo;
	float 	delay = 0.02f;
	/// <summary>
	/// Number of characters of oneTalk currently shown.
	/// </summary>
	int		length = 0;
	float	nextTime = 0.0f;
	/// <summary>
	/// Index of the next page to load. After TriggerAction advances it, it is one past the page on
	/// screen, so TalkSwitch case 16 runs when page 16 is entered, while TalkEndGimic case 16 runs
	/// when page 15 finishes typing.
	/// </summary>
	public int	touchCounter;
	string 	oneTalk = string.Empty;
	public GameObject 	g_Arrow;
	GameObject	aka;
	GameObject	back;
	Text	t_talk;
	Text	t_name;
	bool	b_start = false;
	/// <summary>
	/// While true, clicks do not call TriggerAction, so the text cannot move past a step that waits
	/// for the player.
	/// </summary>
	public bool b_Stop = false;

	string		fileName;
	bool 		end = false;

    void Start() {

		System.GC.Collect ();

		// バナー
        SingletonMonoBehaviour<UIManager>.Instance.BannerPosRoom();

		SingletonMonoBehaviour<DataManager>.Instance.b_timestop = true;
		SingletonMonoBehaviour<DataManager>.Instance.b_tutrial = true;
		SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka [0] = 1;
		SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_c [0] = true;
		// Resumes from the saved page index, so reloading TutrialScene, as ie_backTutrial does,
		// continues the tutorial instead of starting it over.
		touchCounter = SingletonMonoBehaviour<DataManager>.Instance.i_select;

		// From index 25 on, the level-up has already happened, so the name plate must show the
		// upgraded state on re-entry.
		if (SingletonMonoBehaviour<DataManager>.Instance.i_select >= 25 && Application.loadedLevelName == "TutrialScene") {
			GameObject.Find ("NameTag").GetComponent<Text> ().text = "Lv2";
			GameObject.Find ("NameTxt").GetComponent<Text> ().text = "垢太郎もち";
		}

		if(GameObject.Find("Esa")!=null){
			GameObject.Find("Esa").GetComponent<EsaCtrl>().f_esaPoint = 0.1f;
		}
		aka = GameObject.Find ("Akatarou");
		back = GameObject.Find ("BackGround");
		if (aka != null) {
			// The character and food colliders start disabled so they cannot be tapped until
			// TalkEndGimic turns them on at steps 12 and 5.
			aka.GetComponent<BoxCollider2D> ().enabled = false;
		}
		if (GameObject.Find ("Esa") != null) {
			GameObject.Find ("Esa").GetComponent<CircleCollider2D>().enabled = false;
		}
		// ie_start waits one second before the first page appears, and b_start keeps Update idle
		// until then.
		StartCoroutine (ie_start ());
		Initialize ();
		btnLibDisp (false);
		btnLevDisp (false);
		btnAdsDisp (false);
		btnExeDisp (false);
	}

	IEnumerator ie_start () {

		fileName = "TutrialText";
		TextDate = Resources.Load(fileName) as TextAsset;
		TextFileString = TextDate.text;
		// Pages are separated by a caret followed by a newline, so the text asset must use bare \n
		// line endings for the split to match.
		OneTalks = TextFileString.Split(new string[]{"^\n"},System.StringSplitOptions.None);
		i_EndNo = OneTalks.Length - 1;
		yield return new WaitForSeconds (1.0f);
		t_talk = GameObject.Find ("TalkText").GetComponent<Text>();

		b_start = true;
		// On this first call, length and oneTalk.Length are both 0, so the call loads the page at
		// touchCounter.
		TriggerAction ();
	}

	void Initialize () {
	}

	/// <summary>
	/// Toggles the exercise button and tints ExcPointMark and its first child white when on and
	/// gray when off; ExcPointMark is looked up only when the button exists.
	/// </summary>
	void btnExeDisp (bool b_on) {
		GameObject gmo = GameObject.Find ("BtnExercise");
		if (gmo != null) {
			gmo.GetComponent<Button> ().interactable = b_on;
			if (b_on) {
				GameObject.Find ("ExcPointMark").GetComponent<Image> ().color = Color.white;
				GameObject.Find ("ExcPointMark").transform.GetChild (0).GetComponent<Image> ().color = Color.white;
			} else {
				GameObject.Find ("ExcPointMark").GetComponent<Image> ().color = Color.gray;
				GameObject.Find ("ExcPointMark").transform.GetChild (0).GetComponent<Image> ().color = Color.gray;
			}
		}
	}

	void btnLibDisp (bool b_on) {
		GameObject gmo = GameObject.Find ("BtnLibrary");
		if (gmo != null) {
			gmo.GetComponent<Button> ().interactable = b_on;
		}
	}
	void btnLevDisp (bool b_on) {
		GameObject gmo = GameObject.Find ("BtnLevelUp");
		if (gmo != null) {
			gmo.GetComponent<Button> ().interactable = b_on;
		}
	}

	void btnAdsDisp (bool b_on) {
		GameObject gmo = GameObject.Find ("BtnCopyRight");
		if (gmo != null) {
			gmo.GetComponent<Button> ().interactable = b_on;
		}
	}

	/// <summary>
	/// Runs as a page is entered, with touchCounter equal to that page's index; only indexes 7, 16
	/// to 21 and 25 do anything.
	/// </summary>
	void TalkSwitch () {

		switch (touchCounter) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			// Removes the arrow that TalkEndGimic placed when page 6 finished typing.
			Destroy (GameObject.Find ("arrow"));
			break;
		case 8:
			break;
		case 9:
			break;
		case 10:
			break;
		case 11:
			break;
		case 12:
			break;
		case 13:
			break;
		case 14:
			break;
		case 15:
			break;
		case 16:
			btnExeDisp (false);
			GameObject.Find ("ExerciseMenu").GetComponent<Image> ().color = Color.gray;
			GameObject.Find ("Title").GetComponent<Image> ().color = Color.gray;
			Debug.Log ("16");
			break;
		case 17:
			btnExeDisp (false);
			Debug.Log ("17");
			break;
		case 18:
			btnExeDisp (false);
			// Starts the long gauge action, and ie_Gauge holds clicks until EventManager.b_event
			// turns false.
			SingletonMonoBehaviour<UIManager>.Instance.GaugeActionLong ();
			GameObject.Find ("BtnExercise").GetComponent<Button> ().enabled = true;
			GameObject.Find ("BtnExercise").GetComponent<Button> ().interactable = false;
			StartCoroutine (ie_Gauge ());
			break;
		case 19:
			btnExeDisp (false);
			break;
		case 20:
			btnExeDisp (false);
			break;
		case 21:
			btnExeDisp (false);
			break;
		case 22:
			break;
		case 23:
			break;
		case 24:
			break;
		case 25:
			// The same name-plate change that Start applies when resuming at index 25 or later.
			GameObject.Find ("NameTag").GetComponent<Text> ().text = "Lv2";
			GameObject.Find ("NameTxt").GetComponent<Text> ().text = "垢太郎もち";
			break;
		case 26:
			break;
		case 27:
			break;
		case 28:
			break;
		case 29:
			break;
		case 30:
			break;
		case 31:
			break;
		case 32:
			break;
		case 33:
			break;
		case 34:
			break;
		case 35:
			break;
		case 36:
			break;
		case 37:
			break;
		case 38:
			break;
		case 39:
			break;
		case 40:
			break;
		case 41:
			break;
		case 42:
			break;
		case 43:
			break;
		case 44:
			break;
		case 45:
			break;
		case 46:
			break;
		case 47:
			break;
		case 48:
			break;
		case 49:
			break;
		case 50:
			break;
		case 51:
			break;
		case 52:
			break;
		case 53:
			break;
		case 54:
			break;
		case 55:
			break;
		case 56:
			break;
		case 57:
			break;
		case 58:
			break;
		case 59:
			break;
		case 60:
			break;
		
		}

	}

	/// <summary>
	/// The first click on a page still being typed sets length to the full page, and TextFeed then
	/// prints all of it. The next click loads the following page, or ends the tutorial once
	/// touchCounter reaches i_EndNo.
	/// </summary>
	void TriggerAction () {
		if(length < oneTalk.Length){
			length = oneTalk.Length;
		}else if(touchCounter < i_EndNo){

			TalkSwitch ();
			// Swaps the fixed placeholder name in the page text for the player's name stored in
			// DataManager.
			oneTalk = OneTalks[touchCounter].Replace("よし子",SingletonMonoBehaviour<DataManager>.Instance.t_name);
			t_talk.text = string.Empty;
			length = 0;
			touchCounter++;
			// Saves progress on every page so that Start can resume from it.
			SingletonMonoBehaviour<DataManager>.Instance.i_select = touchCounter;
			b_oneTalkEnd = false;
		}else{
			Debug.Log("talkend!!!");

			// end keeps the scene change and the DataManager updates to a single run, even if more
			// clicks arrive during the fade.
			if(end!=true){

				SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;
				SingletonMonoBehaviour<DataManager>.Instance.i_TimeFev =3481;
				PlayerPrefs.SetString("ADMOVE", SingletonMonoBehaviour<DataManager>.Instance.s_TimeAd);
				SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet = false;	
				SingletonMonoBehaviour<FadeManager>.Instance.FadeScene ("RoomScene", 1.0f, true);
				SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint = 3;
				end = true;
			}
		}
	}

	void Update () {
		if (!b_start) {
			return;
		}
		if (Input.GetMouseButtonDown (0)) {

			// Clicks and typing are handled only while this panel's local x position is below 10.
			if (GetComponent<RectTransform> ().localPosition.x < 10) {
				if (!b_Stop) {
					TriggerAction ();
				}
			}
		}
		if(!b_oneTalkEnd){

			if (GetComponent<RectTransform> ().localPosition.x < 10) {
				TextFeed ();
			}
		}

	}

	/// <summary>
	/// Runs once when a page finishes typing, after touchCounter has already moved past that page,
	/// so case 5 belongs to page 4. ie_EsaTap, ie_AkaTap, ie_ExeTap and ie_LevTap clear b_Stop
	/// after the player acts, and ie_backTutrial reloads the scene.
	/// </summary>
	void TalkEndGimic () {
		switch (touchCounter) {
		case 5:
			GameObject.Find ("Esa").GetComponent<CircleCollider2D>().enabled = true;
			GameObject ari = Instantiate (g_Arrow, Vector3.zero, Quaternion.identity) as GameObject;
			ari.transform.SetParent (GameObject.Find ("Esa").transform);
			Tools.setLocalScale (ari, Vector3.zero);
			Tools.setLocalPosition (ari, new Vector3 (15, 80, 0));
			b_Stop = true;
			StartCoroutine (ie_EsaTap ());
			break;
		case 7:
			ari = Instantiate (g_Arrow, Vector3.zero, Quaternion.identity) as GameObject;
			// Named so that TalkSwitch step 7 and ie_AkaTap can find and destroy it by name.
			ari.name = "arrow";
			ari.transform.SetParent (GameObject.Find ("WeightGaugeOut").transform);
			Tools.setLocalScale (ari, Vector3.zero);
			Tools.setLocalPosition (ari, new Vector3 (-260, 20, 0));
			break;
		case 12:
			aka.GetComponent<BoxCollider2D> ().enabled = true;
			ari = Instantiate (g_Arrow, Vector3.zero, Quaternion.identity) as GameObject;
			ari.name = "arrow";
			ari.transform.SetParent (aka.transform);
			Tools.setLocalScale (ari, Vector3.zero);
			Tools.setLocalPosition (ari, new Vector3 (-40, 120, 0));
			b_Stop = true;
			StartCoroutine (ie_AkaTap ());
			break;
		case 16:
			b_Stop = true;
			StartCoroutine (ie_ExeTap ());
			break;
		case 17:
			break;
		case 18:
			b_Stop = true;
			GameObject.Find ("ExeDoBtn").GetComponent<Button> ().interactable = true;
			GameObject.Find ("ExeDoBtn").GetComponent<Image> ().color = Color.white;
			GameObject arrow = Instantiate (g_Arrow, Vector3.zero, Quaternion.identity) as GameObject;
			Tools.setPapa (arrow, GameObject.Find ("ExeDoBtn"));
			Tools.setLocalScale (arrow, Vector3.zero);
			Tools.setLocalPosition (arrow, new Vector3 (0, 85, 0));
		
			break;
		case 25:
			b_Stop = true;
			SingletonMonoBehaviour<DataManager>.Instance.i_chara = 0;
			SingletonMonoBehaviour<EventManager>.Instance.LevelUp ();
			break;
		case 32:
			b_Stop = true;
			StartCoroutine (ie_LevTap ());
			break;

		case 37:
			b_Stop = true;
			StartCoroutine (ie_backTutrial ());
			break;
		}

	}

	/// <summary>
	/// Reloads TutrialScene after one more click; i_select still holds 37 here, so Start resumes
	/// past 25 and restores the Lv2 name plate.
	/// </summary>
	IEnumerator ie_backTutrial () {
		// The tap that finished typing the page ends this frame; the wait takes the next one.
		yield return null;
		while (true) {
			if (Input.GetMouseButtonDown (0)) {
				break;
			}
			yield return null;
		}
		SingletonMonoBehaviour<FadeManager>.Instance.FadeScene ("TutrialScene", 1.0f, true);
	}

	IEnumerator ie_Gauge () {
		b_Stop = true;
		while (true) {
			// Clicks stay blocked for as long as EventManager reports that an event is running.
			if (!SingletonMonoBehaviour<EventManager>.Instance.b_event) {
				break;
			}
			yield return null;
		}
		b_Stop = false;
	}
	IEnumerator ie_LevTap () {
		// The tap that finished typing the page ends this frame; the wait takes the next one.
		yield return null;
		while (true) {
			if (Input.GetMouseButtonDown (0)) {
				break;
			}
			yield return null;
		}
		// Hides the talk panel, enables the level-up button, greys the screen and moves Foorter
		// under FadeBlack, then waits until TouchManager reports layer 8.
		SingletonMonoBehaviour<UIManager>.Instance.tutrialSlide (false);
		btnLevDisp (true);
		SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
		GameObject.Find ("Foorter").transform.SetParent (GameObject.Find ("FadeBlack").transform);
		while (true) {
			if (SingletonMonoBehaviour<TouchManager>.Instance.i_Layer == 8) {
				break;
			}
			yield return null;
		}
		GameObject.FindWithTag ("Tutrial").transform.SetParent (GameObject.Find ("FadeBlack").transform);
		// Advances the page while the panel is still hidden, then slides it back in; b_Stop stays
		// set for another 1.1 s after this.
		TriggerAction ();
		SingletonMonoBehaviour<UIManager>.Instance.tutrialSlide (true);
		yield return new WaitForSeconds (1.1f);
		b_Stop = false;
	}
	IEnumerator ie_ExeTap () {
		// The tap that finished typing the page ends this frame; the wait takes the next one.
		yield return null;
		while (true) {
			if (Input.GetMouseButtonDown (0)) {
				break;
			}
			yield return null;
		}
		SingletonMonoBehaviour<UIManager>.Instance.tutrialSlide (false);
		btnExeDisp (true);
		SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
		GameObject.Find ("Foorter").transform.SetParent (GameObject.Find ("FadeBlack").transform);
		while (true) {
			if (SingletonMonoBehaviour<TouchManager>.Instance.i_Layer == 8) {
				break;
			}
			yield return null;
		}
		Tools.setPapa (GameObject.FindWithTag ("Tutrial"), GameObject.Find ("FadeBlack"));
		TriggerAction ();
		SingletonMonoBehaviour<UIManager>.Instance.tutrialSlide (true);
		// Unlike ie_LevTap, this moves the tagged Tutrial object back under Canvas after placing
		// it under FadeBlack.
		GameObject.FindWithTag ("Tutrial").transform.SetParent (GameObject.Find ("Canvas").transform);
		yield return new WaitForSeconds (1.1f);
		b_Stop = false;
	}

	IEnumerator ie_AkaTap () {
		while (true) {
			// Waits until DataManager.i_point is above zero, then removes the arrow and disables
			// the character's collider again.
			if (SingletonMonoBehaviour<DataManager>.Instance.i_point > 0) {
				break;
			}
			yield return null;
		}
		b_Stop = false;
		Destroy (GameObject.Find ("arrow"));
		aka.GetComponent<BoxCollider2D> ().enabled = false;
		TriggerAction ();
	}

	IEnumerator ie_EsaTap () {
		while (true) {
			// Waits until no object named Esa can be found in the scene.
			if (GameObject.Find ("Esa") == null) {
				break;
			}
			yield return null;
		}
		aka.transform.parent.SetParent(GameObject.FindWithTag ("BackGround").transform);
		b_Stop = false;
		TriggerAction ();

	}

	/// <summary>
	/// Reveals one more character each time at least delay seconds have passed. When length reaches
	/// the page length, one further call marks the page done and runs TalkEndGimic, so a
	/// 10-character page needs 11 calls. After a click jumps length to the end, the next call
	/// prints the whole page and fires the step.
	/// </summary>
	void TextFeed () {
		if (Time.time > nextTime) {
			if (length < oneTalk.Length) {
				length++;
				b_oneTalkEnd = false;
			}else {
				if(!b_oneTalkEnd){
					b_oneTalkEnd = true;
					TalkEndGimic();
				}
			}
			t_talk.text = oneTalk.Substring(0, length);
			nextTime = Time.time + delay;
		}
	}
	
}
