/*
 * Runs the game's timed events and shared event flags from one object that persists across scene
 * loads. It spawns Esa objects on a repeating coroutine, plays the level-up, fever,
 * exercise-result, tweet and login sequences, and drops stars and sparkles as effects. Most steps
 * look up scene objects by name or tag at the moment they run, and reach other state through the
 * DataManager, SoundManager, FadeManager, TouchManager, UIManager and LibraryManager singletons,
 * so those named objects must exist in the current scene when a method is called. Coroutines that
 * later need stopping are kept in IEnumerator fields, and each new start overwrites its field, so
 * a stop call reaches only the most recent run. The result callbacks take the strings "true" or
 * "false" and read them with bool.Parse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Other code reaches this class through SingletonMonoBehaviour&lt;EventManager&gt;.Instance. Awake
/// destroys extra copies, so one instance survives scene loads and keeps its flags and running
/// coroutines.
/// </summary>
public class EventManager : SingletonMonoBehaviour<EventManager>
{
	//	***	ParameterSet
	public bool b_levelup = false;
	/// <summary>
	/// LevelUp sets this to true. EventReset is the only place in this file that clears it.
	/// </summary>
	public bool b_LvTweet = false;
	public bool b_LvTweet2 = false;
	public bool b_crash = false;
	/// <summary>
	/// ie_LevelUp reads this flag. When it is set, Aka is repaired before the level-up waits for
	/// the repair tap count to reach zero.
	/// </summary>
	public bool b_crashed = false;
	/// <summary>
	/// Read by the Esa spawn loop outside fever: while set, the pause between spawn rounds becomes
	/// 6 s instead of 2.5 s.
	/// </summary>
	public bool b_eating = false;
	public bool b_haisuiko = false;
	/// <summary>
	/// True from FlowHaisuikou until ie_FlowHaisuikou finishes its move. FeverEnd and EventReset
	/// also clear it.
	/// </summary>
	public bool b_haiFlow = false;
	/// <summary>
	/// FeverStart sets this flag and uses it as its guard against a second start. FeverEnd clears
	/// it only when i_TimeFevd is above 12, and FlowHaisuikou and EventReset clear it too.
	/// </summary>
	public bool b_fever = false;
	public bool b_event = false;
	public bool b_AdGet = false;
	public bool b_share = false;
	public bool b_onetalkend = false;
	/// <summary>
	/// Set by AkaMoveStop and ie_LevelUp, and cleared by AkaMoveStart.
	/// </summary>
	public bool b_StopAka = false;
	public bool b_StopEsa_move = false;
	public bool b_StopEsa_birth = false;
	public GameObject g_esa;			//	Esa原本
	/// <summary>
	/// Holds the enumerator from the latest startEsaBirth call. stopEsaBirth can stop only this
	/// one.
	/// </summary>
	private IEnumerator ie_doEsaBirth;	//	Esa誕生STOP-START
	public GameObject g_hai;			//	ハイ嫁
	/// <summary>
	/// Handle of the running ie_FlowHaisuikou, assigned in FlowHaisuikou.
	/// </summary>
	private IEnumerator ie_doFlow;		//	ハイ嫁停止

	public GameObject g_star;			//	Level帯生成星
	public GameObject g_LvupWin;		//	LevelUpWindow
	public GameObject g_feverTitle;
	public GameObject g_LvupTweetWin;	//	つぶやき画面

	public GameObject g_UsemonoWin;		//	Usemonowindow

	/// <summary>
	/// This and the next three fields are overwritten every frame in Update with DataManager's
	/// timers. Values assigned to them directly do not last.
	/// </summary>
	public int i_fevDisp;				//	画面表示用
	public int i_fevdDisp;				//	画面表示用
	public int i_craDisp;				//	画面表示用
	public int i_cradDisp;				//	画面表示用

	public GameObject g_dummy;

	public GameObject g_yellow;			//	ひかりの輪
	public GameObject g_krkr;			//	ひかりの輪

	public Sprite s_HollCake;			//	ログイン画面

	public GameObject g_LoginTalk;		//	ログイン吹き出し
	public GameObject g_mark;			//	ライブラリマーク
	public GameObject g_use;
	public GameObject g_logBonus;		//	ログボ元素

	//	***	Result
	public Sprite[] As_Results;
	public Sprite[] As_Results_bg;

	/// <summary>
	/// Start resets this to 0.5 regardless of any value set in the editor.
	/// </summary>
	public float f_move_time = 0.5f;	// 垢Move
	/// <summary>
	/// FeverStart sets this to 0.03 and FeverEnd to 0.1. No code in this file reads it.
	/// </summary>
	public float f_eat_move = 0.2f;		// 喰いMove
	/// <summary>
	/// Seconds between Esa spawn rounds. Start sets 2.5, FeverStart 0.1 and FeverEnd 2.5. Outside
	/// fever the spawn loop itself switches it between 2.5 and 6.
	/// </summary>
	public float f_esa_birth = 1.2f;		// 喰い誕生頻度

	public bool b_notRep = false;
	public int i_CrashTap = 0;			//	TapLevel用
	/// <summary>
	/// EventReset puts -1 back here, the same value the field starts with.
	/// </summary>
	public int i_StateCrash = -1;
	public bool b_repeared = true;
	public bool b_scroll = false;
	public bool b_FeverAdShow = false;
	public bool b_FeverAdShow2 = false;
	public GameObject g_FevAdConfirm;
	public bool b_endingAfter = false;
	/// <summary>
	/// Numeric suffix for spawned Esa names. It wraps from 101 back to 0, so names repeat once more
	/// than about a hundred have been made.
	/// </summary>
	private int esaNo;
	public int i_tapLvBtn = 0;
	public bool b_first = false;
	public bool b_cra100 = false;

	/// <summary>
	/// The four band handles are paired with coroutines in an unexpected way: ie_DoBand11 holds
	/// ie_Band_b1, which moves band12. StartBand and EndBand always handle all four together, so
	/// the pairing does not matter for start or stop. A non-null ie_DoBand11 is what StartBand
	/// treats as "bands running".
	/// </summary>
	private IEnumerator ie_DoBand11;
	private IEnumerator ie_DoBand12;
	private IEnumerator ie_DoBand21;
	private IEnumerator ie_DoBand22;

	public bool b_background;
	public bool b_LvuptoCrash = false;
	/// <summary>
	/// Each band object is created lazily by its band coroutine, and recreated there if it has been
	/// destroyed.
	/// </summary>
	private GameObject band11;
	private GameObject band12;
	private GameObject band21;
	private GameObject band22;

	private IEnumerator ie_dofevercaption;

	/// <summary>
	/// Non-null while a star drop is running. DropStart ignores every call until DropStop clears
	/// it.
	/// </summary>
	private IEnumerator ie_DoDrop;

	/// <summary>
	/// Two separate sparkle slots, so two sparkle effects can run and be stopped independently.
	/// </summary>
	private IEnumerator ie_dokira1;
	private IEnumerator ie_dokira2;
	/// <summary>
	/// Writes the message to the console with a fixed prefix.
	/// </summary>
	void TESTTEST(string mes)
	{
		Debug.Log("testtest::::"+mes);
	}
	//	***	Reset
	public void EventReset(){
		b_levelup = false;
		b_LvTweet = false;
		b_LvTweet2 = false;
		b_crash = false;
		b_crashed = false;
		b_eating = false;
		b_haisuiko = false;
		b_haiFlow = false;
		b_fever = false;
		b_event = false;
		b_StopAka = false;
		b_StopEsa_move = false;
		b_StopEsa_birth = false;
		b_onetalkend = false;
		b_notRep = false;
		// -1 matches the field initializer, so a reset state looks the same as a fresh one.
		i_StateCrash = -1;
		i_CrashTap = 0;
		b_scroll = false;
	}

	//	***	Awake & Destroy
	public void Awake() {
		//	他にEventManager作られたとき
		GameObject[] objects = GameObject.FindGameObjectsWithTag("EventManager");
		if (objects.Length > 1) {
			Destroy(this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
		}
		//	シーン上にEventManagerが存在すれば削除
		if (this != SingletonMonoBehaviour<EventManager>.Instance) 
		{
			Destroy(this.gameObject);
			return;
		}
	}

	/// <summary>
	/// Overrides the values set in the editor, so each new instance starts with a 0.5 move time and
	/// a 2.5 s spawn interval.
	/// </summary>
	void Start(){
		f_move_time = 0.5f;
		f_esa_birth = 2.5f;
	}

	//	***	ShopResult
	public void BuyPointPlus(string result)
	{
		bool b_result = bool.Parse (result);
		if (b_result) {
			SingletonMonoBehaviour<DataManager>.Instance.i_point = SingletonMonoBehaviour<DataManager>.Instance.i_point + SingletonMonoBehaviour<DataManager>.Instance.i_BuyPoint;
			SingletonMonoBehaviour<DataManager>.Instance.i_BuyPoint = 0;
			Debug.Log("buyed point is "+SingletonMonoBehaviour<DataManager>.Instance.i_point);
		}
		SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;
		SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
		SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
		SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
		GameObject[] objects = GameObject.FindGameObjectsWithTag("ZoomObj");
		for (int i = 0; i < objects.Length; i++) 
		{
			Destroy(objects[i]);
		}
	}
	/// <summary>
	/// Only a success sets b_tweet. A failure leaves the flag as it was, so an earlier success
	/// stays recorded.
	/// </summary>
	public void TweetResult(string result)
	{
		bool b_result = bool.Parse (result);
		if (b_result) {
			SingletonMonoBehaviour<DataManager>.Instance.b_tweet = true;
		}
	}
	/// <summary>
	/// On success, sets i_ExcPoint to exactly 3 instead of adding to it. The same restore steps as
	/// BuyPointPlus then run in either case.
	/// </summary>
	public void BuyExePointPlus(string result)
	{
		bool b_result = bool.Parse (result);
		if (b_result) {
			SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint = 3;
		}
		SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
		SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;
		SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
		SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
		GameObject[] objects = GameObject.FindGameObjectsWithTag("ZoomObj");
		for (int i = 0; i < objects.Length; i++) 
		{
			Destroy(objects[i]);
		}
	}

	//	***	Login
	public void LoginEsaBirth(){
		if (GameObject.Find ("HOLLCAKE") != null) {
			return;
		}
		SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
		GameObject obj = Instantiate (g_logBonus, Vector3.zero, Quaternion.identity)as GameObject;
		Tools.setPapa(obj,GameObject.Find("LogBLayer"));
		Tools.setLocalPosition(obj, new Vector3(0f,-100f,0f));
		Tools.setLocalScale(obj, Vector3.one*1f);
		// The sprite is swapped before the collider radius is set. That radius of 80 becomes the
		// item's tap area.
		Tools.SpriteResize (obj, s_HollCake);
		obj.GetComponent<CircleCollider2D>().radius = 80;
		obj.name = "HOLLCAKE";

		GameObject obj2 = Instantiate (g_LoginTalk, Vector3.zero, Quaternion.identity) as GameObject;
		obj2.name = "LoginTalk";
		Tools.setPapa(obj2,GameObject.Find("Canvas"));
		// The bubble starts at zero scale and nothing in this method scales it up.
		Tools.setLocalScale(obj2, Vector3.zero);
		Tools.setLocalPosition (obj2, g_LoginTalk.GetComponent<RectTransform> ().localPosition);
		// Uses sparkle slot 1 at 0.2 s intervals, replacing any handle already stored there. A
		// later kiraStop1 would then stop these sparkles and not the ones started earlier.
		SingletonMonoBehaviour<EventManager>.Instance.kiraStart1(obj,0.2f);

		Destroy (GameObject.Find ("BlinkMark"));
	}

	//	***	Esa
	public void startEsaBirth(){
		ie_doEsaBirth = ie_esaBirth ();
		StartCoroutine (ie_doEsaBirth);
	}
	public void stopEsaBirth(){
		if(ie_doEsaBirth!=null){
			StopCoroutine (ie_doEsaBirth);
		}
	}
	
	/// <summary>
	/// Endless spawn loop. It reads the BL and TR anchors once to fix the spawn rectangle, then
	/// builds a weighted list of unlocked Esa kinds. After each round it tops up the screen toward
	/// DataManager.i_MAXESA with one or two new Esa, pausing f_esa_birth seconds between rounds.
	/// </summary>
	IEnumerator ie_esaBirth(){
		Vector3 blp = GameObject.Find ("BL").GetComponent<RectTransform> ().localPosition;
		Vector3 trp = GameObject.Find ("TR").GetComponent<RectTransform> ().localPosition;
		Vector3 top = Vector3.zero;
		int Volume = 0;
		int randVol = 0;
		int randEsa = 0;
		//	***	Esalist
		List<int> EsaList = new List<int>();
		for (int i = 0; i < SingletonMonoBehaviour<DataManager>.Instance.Ab_Esa.Length; i++) {
			if(SingletonMonoBehaviour<DataManager>.Instance.Ab_Esa[i]){
				EsaList.Add(i);
			}
		}
		// Weighting: with five or more kinds unlocked, the three highest unlocked indices are
		// appended (count − 4) extra times each. Example: unlocked [0,1,2,3,4,5] gives 6 − 4 = 2
		// rounds, appending 5, 4, 3 twice. The list then has 12 entries, and kind 5 is drawn 3
		// times in 12 against once in 12 for kind 0. The reads use the original count, so entries
		// appended here never shift which indices get copied.
		int i_all = EsaList.Count;
		int i_rounds = i_all - 4;
		if (i_all >= 5) {
			for (int i = 0; i < i_rounds; i++) {
				EsaList.Add(EsaList[i_all - 1]);
				EsaList.Add(EsaList[i_all - 2]);
				EsaList.Add(EsaList[i_all - 3]);
			}
		}

		// The first wait uses f_esa_birth as it stands when the loop starts. FeverStart sets 0.1
		// before starting, so a fever loop begins almost at once.
		yield return new WaitForSeconds (f_esa_birth);
		while (true) {
			// The int overload of Random.Range excludes the maximum, so each round tries 1 or 2
			// spawns.
			randVol = UnityEngine.Random.Range(1,3);
			Volume = SingletonMonoBehaviour<DataManager>.Instance.i_MAXESA - GameObject.FindGameObjectsWithTag("Esa").Length; //	画面内Esa数
			// Outside fever, fewer than 4 Esa on screen adds a further 5 s pause before this round
			// spawns anything.
			if(!SingletonMonoBehaviour<EventManager>.Instance.b_fever && GameObject.FindGameObjectsWithTag("Esa").Length < 4){
				yield return new WaitForSeconds (5f);
			}
			if(Volume>0){
				for(int i = 0; i < randVol; i ++){
					randEsa = UnityEngine.Random.Range(0,EsaList.Count);
					// Recounted before every spawn because the previous pass may have filled the
					// last free slot, which keeps the on-screen count from passing i_MAXESA.
					Volume = SingletonMonoBehaviour<DataManager>.Instance.i_MAXESA - GameObject.FindGameObjectsWithTag("Esa").Length;
					if(Volume>0){
						top = new Vector3(UnityEngine.Random.Range(blp.x, trp.x),UnityEngine.Random.Range(blp .y,trp.y),0);
						GameObject obj = Instantiate(g_esa,Vector3.zero,Quaternion.identity)as GameObject;
						obj.name = "Esa" + esaNo;
						obj.transform.SetParent(GameObject.Find ("EsaLayer").transform);
						Tools.setLocalScale(obj, Vector3.zero);
						Tools.setLocalPosition(obj, top);
						// The sprite and the point weight are read from the same catalog index, so
						// an Esa's look always matches its value.
						Tools.SpriteResize(obj, SingletonMonoBehaviour<DataManager>.Instance.As_Esa[EsaList[randEsa]]);
						obj.GetComponent<EsaCtrl>().f_esaPoint = SingletonMonoBehaviour<DataManager>.Instance.Af_EsaWeight[EsaList[randEsa]];
						esaNo ++;
						if(esaNo > 100){esaNo = 0;}
					}
					// Yields one frame per attempt, even a skipped one, so the spawns of a round
					// land on separate frames.
					yield return null;
				}
			}
			// The interval is only rewritten outside fever, so the 0.1 s set by FeverStart stays
			// for the whole fever.
			if (!SingletonMonoBehaviour<EventManager>.Instance.b_fever) {
				if(SingletonMonoBehaviour<EventManager>.Instance.b_eating){
					f_esa_birth = 6f;
				}
				else{
					f_esa_birth = 2.5f;
				}
			}
			yield return new WaitForSeconds (f_esa_birth);
		}
	}

	/// <summary>
	/// Spawns a batch all in one frame. The count is i_dispEsa plus i_esaRebirthTime / 3 using
	/// integer division, and the loop stops once the on-screen count equals i_MAXESA. Example:
	/// i_dispEsa 2 and i_esaRebirthTime 10 give 2 + 3 = 5 attempts. The plain unlocked list is used
	/// without the extra weighting, so every unlocked kind is equally likely. i_dispEsa is zeroed
	/// afterwards, while i_esaRebirthTime is left unchanged.
	/// </summary>
	public void EsaReBirth(){
		Vector3 blp = GameObject.Find ("BL").GetComponent<RectTransform> ().localPosition;
		Vector3 trp = GameObject.Find ("TR").GetComponent<RectTransform> ().localPosition;
		Vector3 top = Vector3.zero;
		int i_All = SingletonMonoBehaviour<DataManager>.Instance.i_dispEsa;
		int randEsa = 0;
		List<int> EsaList = new List<int>();
		i_All = i_All + SingletonMonoBehaviour<DataManager>.Instance.i_esaRebirthTime/3;

		//	***	Esalist
		for (int i = 0; i < SingletonMonoBehaviour<DataManager>.Instance.Ab_Esa.Length; i++) {
			if(SingletonMonoBehaviour<DataManager>.Instance.Ab_Esa[i]){
				EsaList.Add(i);
			}
		}
		//	***	Birth
		for(int i = 0; i < i_All; i ++){
			// The count is taken again on every pass, so objects created earlier in this loop are
			// included.
			int volume = GameObject.FindGameObjectsWithTag("Esa").Length; //	画面内Esa数
			if(volume == SingletonMonoBehaviour<DataManager>.Instance.i_MAXESA){
				break;
			}
			//	***	Random
			randEsa = UnityEngine.Random.Range(0,EsaList.Count);
			top = new Vector3(UnityEngine.Random.Range(blp.x, trp.x),UnityEngine.Random.Range(blp .y,trp.y),0);
			
			GameObject obj = Instantiate(g_esa,Vector3.zero,Quaternion.identity)as GameObject;
			obj.name = "Esa" + esaNo;
			obj.transform.SetParent(GameObject.Find ("EsaLayer").transform);
			Tools.setLocalScale(obj, Vector3.zero);
			Tools.setLocalPosition(obj, top);

			Tools.SpriteResize(obj, SingletonMonoBehaviour<DataManager>.Instance.As_Esa[EsaList[randEsa]]);
			obj.GetComponent<EsaCtrl>().f_esaPoint = SingletonMonoBehaviour<DataManager>.Instance.Af_EsaWeight[EsaList[randEsa]];
			esaNo ++;
			if(esaNo > 100){esaNo = 0;}
		}
		SingletonMonoBehaviour<DataManager>.Instance.i_dispEsa = 0;
	}

	//	***	LevelUp
	public void LevelUp(){
		Debug.Log ("LEVEL UP!!!");
		SingletonMonoBehaviour<DataManager>.Instance.b_timestop = true;
		SingletonMonoBehaviour<SoundManager> .Instance.StopBGM();
		EventManager.Instance.b_levelup = true;
		b_LvTweet = true;
		StartCoroutine (ie_LevelUp ());
	}
	
	/// <summary>
	/// Runs the whole level-up sequence in order. It blocks touch, waits for any repair to finish,
	/// stops spawning, sounds, the HAISUIKOU object and fever, and sets f_weight. It then centres
	/// Aka under the gray fade, plays the change animation, and opens the level-up window. At
	/// levels 7 and 13, ie_lvAkaChange switches scenes instead, so no window opens.
	/// </summary>
	IEnumerator ie_LevelUp(){
		SingletonMonoBehaviour<TouchManager>.Instance.b_enable = false;
		// Found once before the wait loop. The loop below polls this same object's repair tap
		// count.
		GameObject aka_i = GameObject.Find ("Akatarou");
		// A crashed Aka is repaired first, so the wait below can see its repair count return to
		// zero.
		if(EventManager.Instance.b_crashed){
			b_StopAka = true;
			AkaMoveStop();
			SingletonMonoBehaviour<EventManager>.Instance.AkaRepear();
		}
		b_StopAka = true;
		AkaMoveStop();
		while(true){
			b_StopAka = true;
			// Waits one frame at a time until no repair taps remain. Only then does the sequence
			// go on.
			if(aka_i.GetComponent<AkatarouCtrl>().i_tapRepearCnt == 0){
				b_StopAka = true;
				break;
			}
			yield return null;
		}
		stopEsaBirth();
		SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
		SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
		SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
		SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
		SingletonMonoBehaviour<SoundManager>.Instance.StopSE ();

		if (GameObject.Find ("HAISUIKOU") != null) {
			Destroy(GameObject.Find ("HAISUIKOU").gameObject);
		}
		// FeverEnd restores the normal music, intervals and buttons. Its own i_TimeFevd check can
		// still leave b_fever true.
		if (b_fever) {
			FeverEnd ();
		}

		// f_weight becomes the gap between this level's and the previous level's Af_AkaWeight
		// entry, or the raw entry at level 0. Example: weights [10, 30, 60] at level 2 give 60 −
		// 30 = 30.
		if (SingletonMonoBehaviour<DataManager>.Instance.i_level > 0) {
			SingletonMonoBehaviour<DataManager>.Instance.f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level] - 
				SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level-1];
		}
		else{
			SingletonMonoBehaviour<DataManager>.Instance.f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level];
		}
		//	前処理_座標変更
		//		アカ写出し
		SingletonMonoBehaviour<FadeManager>.Instance.GlayON();

		// Moves AkaOut under FadeBlack so it stays visible above the gray fade.
		GameObject.Find("AkaOut").transform.SetParent(GameObject.Find("FadeBlack").transform);
		b_StopAka = true;
		AkaMoveStop ();
		stopEsaBirth();
		EsaMoveStop();
		// Yielding the started coroutine makes this sequence wait until Aka has reached the
		// centre.
		yield return StartCoroutine(ie_lvAkaCenter ());
		//	***	Animation座標変更
		if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 7 || SingletonMonoBehaviour<DataManager>.Instance.i_level == 13) {
			Instantiate(g_dummy,Vector3.zero,Quaternion.identity);
		}
		AkaMoveStop ();
		yield return StartCoroutine (ie_lvAkaChange ());
		// Levels 7 and 13 get no window here because ie_lvAkaChange has already started the fade
		// to NovelScene.
		if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 7 || SingletonMonoBehaviour<DataManager>.Instance.i_level == 13) {
		}
		else{
			// The change animation darkens the image to black, so it is set back to opaque white
			// before the window shows it.
			GameObject.Find("Akatarou").GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			ShowLevelUpWin();
		}
	}

	/// <summary>
	/// After a 1 s pause, moves AkaOut in a straight line from its current local position to the
	/// parent's origin over 1 s. Vector3.Lerp clamps t at 1, so the last frame lands exactly on the
	/// origin before the loop exits.
	/// </summary>
	IEnumerator ie_lvAkaCenter(){
		yield return new WaitForSeconds (1.0f);
		GameObject aka = GameObject.Find ("AkaOut");

		Vector3 fop = aka.GetComponent<RectTransform> ().localPosition;
		Vector3 top = new Vector3 (0f, 0f, 0f);
		
		float s_t = Time.time;
		float m_t = 1.0f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			aka.GetComponent<RectTransform> ().localPosition = Vector3.Lerp (fop, top, t);
			if (t > 1.0f) {
				break;
			}
			yield return null;
		}
	}

	//	***	LevelUpWindow
	public void ShowLevelUpWin(){
		SingletonMonoBehaviour<FadeManager>.Instance.FlashLvup();
		GameObject obj = Instantiate (g_LvupWin, Vector3.zero, Quaternion.identity)as GameObject;
		obj.name = "LvupWin";
		Tools.setPapa(obj,GameObject.Find("FadeBlack"));
		Tools.setLocalPosition(obj, Tools.getPosition(g_LvupWin));
		Tools.setLocalScale(obj, Vector3.zero);

		Tools.setPapa (GameObject.Find ("AkaOut"), obj.transform.FindChild ("akaBG").gameObject);
		Tools.setLocalPosition (GameObject.Find ("AkaOut"), Vector3.zero);
		GameObject aka = GameObject.Find("AkaOut");
		GameObject aka_h = GameObject.Find ("Akatarou");
		int i_nowPoint = SingletonMonoBehaviour<DataManager> .Instance.i_PlusPoint;
		// The window shows AP rising by 3. Example: i_PlusPoint 40 shows "40AP → 43AP". When the
		// raised value would be 103, meaning i_PlusPoint is 100, the line is cleared instead.
		int i_plusPoint = SingletonMonoBehaviour<DataManager> .Instance.i_PlusPoint + 3;
		if (i_plusPoint != 103) {
			obj.transform.FindChild ("Intro").gameObject.GetComponent<Text> ().text = "垢太郎を撫でてもらえるAPが増えたよ！\n" + i_nowPoint + "AP → " + i_plusPoint + "AP";

		}
		else {
			obj.transform.FindChild ("Intro").gameObject.GetComponent<Text> ().text = string.Empty;
		}
		// Resets any rotation left on AkaOut by earlier animation.
		aka.GetComponent<RectTransform> ().localRotation = new Quaternion (0f, 0f, 0f, 1f);
		Debug.Log(SingletonMonoBehaviour<DataManager>.Instance.i_level);
		// Every level lowers AkaOut by half of Akatarou's height, with levels 6 and 8–13 then
		// raised slightly. Example: height 300 puts y at −150, and level 6 adds 50 for −100.
		// Scales run from 1.6 at level 0 down to 1.0, and a level outside 0–13 keeps the current
		// position and scale.
		switch (SingletonMonoBehaviour<DataManager>.Instance.i_level) {
		case 0: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.6f);	break;	// ベビー垢
		case 1: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.5f); 	break;	// きしょ垢
		case 2: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.4f); 	break;	// やんちゃ垢
		case 3: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.4f); 	break;	// よしよし垢
		case 4: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.1f); 	break;	// キャッキャッ垢
		case 5: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.3f); 	break;	// ベビー垢
		case 6: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2 + 50, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.0f); 	break;	// こんにちわ垢
		case 7: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.3f); 	break;	// ビビり垢＆２方向垢
		case 8: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2 + 30, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.0f); 	break;	// おとなぴょろん垢　no101
		case 9: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2 + 30, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.0f); 	break;	// おとなぴょろん垢　no102
		case 10:
			Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2 + 30, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.0f); 	break;	// おとなぴょろん垢　no101＋102
		case 11:
			Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2 + 30, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.0f); 	break;	// ゆる垢（今俺にできるコト垢）
		case 12:
			Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2 + 30, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.0f); 	break;	// かまカマー垢
		case 13: 	Tools.setLocalPosition (aka, new Vector3 (0, -GameObject.Find ("Akatarou").GetComponent<RectTransform> ().sizeDelta.y / 2 + 30, 0f));
			Tools.setLocalScale (aka_h, Vector3.one * 1.0f); 	break;	// 究極垢
		default: 	break;
		}
		//	***	SE
		SingletonMonoBehaviour<SoundManager> .Instance.PlaySE (15);

		SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
		// Touch was disabled at the start of ie_LevelUp and is given back only here. That means
		// levels 7 and 13, which skip the window, do not re-enable it in this file.
		SingletonMonoBehaviour<TouchManager>.Instance.b_enable = true;
		// Result 3 makes each burst 10–14 stars. DropStart does nothing if a drop is already
		// running.
		EventManager.Instance.DropStart (3);
		showLibMark();
	}

	/// <summary>
	/// Shakes Aka, then either sends levels 7 and 13 to NovelScene or works out the sprite index
	/// for the next form. It fades the image to black, shakes again, and swaps in the new sprite.
	/// </summary>
	IEnumerator ie_lvAkaChange(){
		AkaMoveStop ();
		int nowLv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
		int nexLv = nowLv + 1;
		Sprite[] As_SP = null;
		// i_chara −1 and 0 share the As_Aka_c set. Any other value leaves As_SP null.
		switch (SingletonMonoBehaviour<DataManager>.Instance.i_chara) {
		case -1 :
		case 0:	As_SP = SingletonMonoBehaviour<DataManager>.Instance.As_Aka_c;	break;
		case 1:	As_SP = SingletonMonoBehaviour<DataManager>.Instance.As_Aka_y;	break;
		case 2:	As_SP = SingletonMonoBehaviour<DataManager>.Instance.As_Aka_x;	break;
		case 3:	As_SP = SingletonMonoBehaviour<DataManager>.Instance.As_Aka_r;	break;
		}
		GameObject aka = GameObject.FindWithTag ("Aka"); 
		// Turns off the Animator so it cannot overwrite the manual position and colour changes
		// below.
		aka.GetComponent<Animator> ().enabled = false;
		SingletonMonoBehaviour<SoundManager> .Instance.PlaySE (3);
		SingletonMonoBehaviour<FadeManager>.Instance.FlashLvup();
		//	***	ふるふる
		yield return new WaitForSeconds(0.5f);
		// The shake moves the image by +5, −10, +10, −10, +5 on x at 0.05 s steps. The offsets sum
		// to zero, so the image ends where it started.
		RectTransform rect8 = aka.GetComponent<RectTransform> ();
		rect8.localPosition = rect8.localPosition + new Vector3(5,0,0);
		
		yield return new WaitForSeconds(0.05f);
		RectTransform rect7 = aka.GetComponent<RectTransform> ();
		rect7.localPosition = rect7.localPosition + new Vector3(-10,0,0);
		
		yield return new WaitForSeconds(0.05f);
		RectTransform rect6 = aka.GetComponent<RectTransform> ();
		rect6.localPosition = rect6.localPosition + new Vector3(10,0,0);
		
		yield return new WaitForSeconds(0.05f);
		RectTransform rect5 = aka.GetComponent<RectTransform> ();
		rect5.localPosition = rect5.localPosition + new Vector3(-10,0,0);
		
		yield return new WaitForSeconds(0.05f);
		RectTransform rect4 = aka.GetComponent<RectTransform> ();
		rect4.localPosition = rect4.localPosition + new Vector3(+5,0,0);
		
		yield return new WaitForSeconds(1f);

		// At level 7, i_chara is chosen only when exactly one of the three answers is set. With
		// none or several set it keeps its current value. The coroutine then fades to NovelScene
		// and ends without swapping the sprite.
		if(nowLv == 7){		//	8以降Novelへ
			bool b_1 = SingletonMonoBehaviour<DataManager>.Instance.b_answer1;
			bool b_2 = SingletonMonoBehaviour<DataManager>.Instance.b_answer2;
			bool b_3 = SingletonMonoBehaviour<DataManager>.Instance.b_answer3;
			if(b_1 && !b_2 && !b_3){	SingletonMonoBehaviour<DataManager>.Instance.i_chara = 1;	}
			if(!b_1 && b_2 && !b_3){	SingletonMonoBehaviour<DataManager>.Instance.i_chara = 2;	}
			if(!b_1 && !b_2 && b_3){SingletonMonoBehaviour<DataManager>.Instance.i_chara = 3;	}
			SingletonMonoBehaviour<FadeManager>.Instance.FadeScene ("NovelScene",1f,true);
			SingletonMonoBehaviour<EventManager>.Instance.b_levelup = false;
			yield break;
		}
		if(nowLv == 13){//	14以降Novelへ
			SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("NovelScene",1f,true);
			SingletonMonoBehaviour<EventManager>.Instance.b_levelup = false;
			yield break;
		}else{
			// b_happy changes only when exactly one of answers 4 and 5 is set. Both set or neither
			// set keeps the earlier value.
			bool b_4 = SingletonMonoBehaviour<DataManager>.Instance.b_answer4;
			bool b_5 = SingletonMonoBehaviour<DataManager>.Instance.b_answer5;
			if(!b_4 && b_5){
				SingletonMonoBehaviour<DataManager>.Instance.b_happy = true;
			}
			if(b_4 && !b_5){
				SingletonMonoBehaviour<DataManager>.Instance.b_happy = false;
			}
			
			// Above level 7, the level is mapped onto the character's own sprite array: happy
			// subtracts 8; not happy subtracts 5 above level 10 and 8 otherwise. Example: level 9
			// happy uses index 1 then 2. Level 12 not happy uses 7 then 8.
			if(nowLv > 7){
				if(SingletonMonoBehaviour<DataManager>.Instance.b_happy){
					Debug.Log(1);
					nowLv = nowLv - 8;
				}
				else{
					if(nowLv > 10){//	　シアワセ下
						Debug.Log(2);
						nowLv = nowLv - 5;
					}
					else{
						Debug.Log(3);
						nowLv = nowLv - 8;
					}
				}
			}
		}
		nexLv = nowLv + 1;

		Sprite nowSP = As_SP [nowLv]; // フェードIN後画像
		Sprite nexSP = As_SP [nexLv]; // フェードOUT前画像

		bool b_change = false;
		//	FadeOUT
		Vector3 fop = new Vector3 (1f, 0, 0);
		Vector3 top = new Vector3 (0, 0, 0);
		
		float s_t = Time.time;
		float m_t = 0.5f;
		
		// Lowers the RGB channels from 1 to 0 over 0.5 s at full alpha, turning the image into a
		// black silhouette before the swap.
		while (true) {
			float t = (Time.time - s_t) / m_t;
			aka.GetComponent<Image> ().color = (new Color (Vector3.Lerp (fop, top, t).x, Vector3.Lerp (fop, top, t).x, Vector3.Lerp (fop, top, t).x, 1f));
			
			if (1f < t) {
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);

		//	回転
		fop = new Vector3 (0f, 0, 0);
		top = new Vector3 (360f, 0, 0);
		
		s_t = Time.time;
		m_t = 0.5f;
		yield return new WaitForSeconds(0.2f);
		// The second shake has the same zero-sum pattern as the first, and it runs before the new
		// sprite appears.
		RectTransform rect3 = aka.GetComponent<RectTransform> ();
		rect3.localPosition = rect3.localPosition + new Vector3(5,0,0);
		
		yield return new WaitForSeconds(0.05f);
		RectTransform rect2 = aka.GetComponent<RectTransform> ();
		rect2.localPosition = rect2.localPosition + new Vector3(-10,0,0);
		
		yield return new WaitForSeconds(0.05f);
		RectTransform rect1 = aka.GetComponent<RectTransform> ();
		rect1.localPosition = rect1.localPosition + new Vector3(10,0,0);
		
		yield return new WaitForSeconds(0.05f);
		RectTransform rect = aka.GetComponent<RectTransform> ();
		rect.localPosition = rect.localPosition + new Vector3(-10,0,0);
		
		yield return new WaitForSeconds(0.05f);
		RectTransform rect0 = aka.GetComponent<RectTransform> ();
		rect0.localPosition = rect0.localPosition + new Vector3(5,0,0);
		
		yield return new WaitForSeconds(0.6f);
		// Only the next-level sprite is applied. The image keeps the black tint from the fade
		// until ie_LevelUp resets its colour.
		Tools.SpriteResize (aka,nexSP);
	}

	//	***	CrashFunction
	public void AkaCrash(){
		GameObject aka = GameObject.FindWithTag ("Aka");
		aka.GetComponent<AkatarouCtrl> ().Crash ();
		GameObject[] obj = GameObject.FindGameObjectsWithTag ("Touch");
		foreach (GameObject obj_touch in obj) {
			Destroy(obj_touch);
		}
		SingletonMonoBehaviour<UIManager> .Instance.DispRoomBtns (false);
	}
	
	/// <summary>
	/// Unlike AkaCrash, this leaves Touch objects in place.
	/// </summary>
	public void AkaCrashed(){
		GameObject aka = GameObject.FindWithTag ("Aka");
		aka.GetComponent<AkatarouCtrl> ().Crashed();
		SingletonMonoBehaviour<UIManager> .Instance.DispRoomBtns (false);
	}

	/// <summary>
	/// Touch objects are removed before Repear is called.
	/// </summary>
	public void AkaRepear(){
		GameObject aka = GameObject.FindWithTag ("Aka");
		GameObject[] obj = GameObject.FindGameObjectsWithTag ("Touch");
		foreach (GameObject obj_touch in obj) {
			Destroy(obj_touch);
		}
		aka.GetComponent<AkatarouCtrl> ().Repear();
	}
	
	/// <summary>
	/// The collider is turned on together with movement, so Aka can be tapped only while it moves.
	/// </summary>
	public void AkaMoveStart(){
		GameObject aka = GameObject.FindWithTag ("Aka");
		aka.GetComponent<BoxCollider2D> ().enabled = true;
		EventManager.Instance.b_StopAka = false;
		aka.GetComponent<AkatarouCtrl> ().MoveStart ();
	}
	
	public void AkaMoveStop(){
		GameObject aka = GameObject.FindWithTag ("Aka");
		aka.GetComponent<BoxCollider2D> ().enabled = false;
		EventManager.Instance.b_StopAka = true;
		aka.GetComponent<AkatarouCtrl> ().MoveStop ();
	}
	
	//	***	EsaFunction
	public void EsaMoveStart(){
		GameObject[] esa = GameObject.FindGameObjectsWithTag ("Esa");
		for (int i = 0; i < esa.Length; i++) {	
			esa [i].GetComponent<CircleCollider2D> ().enabled = true;
			EventManager.Instance.b_StopEsa_move = false;
			esa [i].GetComponent<EsaCtrl> ().MoveStart ();
		}
	}
	
	public void EsaMoveStop(){
		GameObject[] esa = GameObject.FindGameObjectsWithTag ("Esa");
		for (int i = 0; i < esa.Length; i++) {	
			esa [i].GetComponent<CircleCollider2D> ().enabled = false;
			EventManager.Instance.b_StopEsa_move = true;
			esa [i].GetComponent<EsaCtrl> ().MoveStop ();
		}
	}

	//	***	FEVER
	//		start
	public void FeverStart(){
		if (b_fever) {return;}
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("haisuikou")) {
			Destroy (obj);
		}
		stopEsaBirth ();
		b_fever = true;
		SingletonMonoBehaviour<DataManager>.Instance.i_TimeFev = 3602;

		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("RoomBtns")){
			obj.GetComponent<Button>().interactable = false;
		}

		SingletonMonoBehaviour<SoundManager>.Instance.feverBGM ();
		kiraStart1(GameObject.Find("WeightGaugeOut"), 0.1f);
		SingletonMonoBehaviour<FadeManager>.Instance.FlashBegin();
		
		Tools.setPapa (GameObject.Find ("FadeImage"), GameObject.Find ("FadeBack"));
		f_eat_move = 0.03f;
		f_esa_birth = 0.1f;
		// Spawning restarts after f_esa_birth is set to 0.1, so the new loop waits only 0.1 s
		// first. Because b_fever is already true, the loop also skips its 5 s low-count pause.
		startEsaBirth ();
		StartBand ();
		SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;
		Debug.Log ("FEVER START");
	}
	/// <summary>
	/// A non-null ie_DoBand11 means the bands are already moving, so a second call does nothing.
	/// </summary>
	public void StartBand(){
		if (ie_DoBand11!=null) {
			return;
		}
		ie_DoBand11 = ie_Band_b1 (); ie_DoBand21 = ie_Band_b2(); ie_DoBand12 = ie_Band_t1 (); ie_DoBand22 = ie_Band_t2 ();
		StartCoroutine(ie_DoBand11); StartCoroutine(ie_DoBand12); StartCoroutine(ie_DoBand21); StartCoroutine(ie_DoBand22);
	}
	/// <summary>
	/// Clearing the handles is what lets StartBand run again after a fever ends.
	/// </summary>
	public void EndBand(){
		StopCoroutine (ie_DoBand11); StopCoroutine (ie_DoBand12); StopCoroutine (ie_DoBand21); StopCoroutine (ie_DoBand22);
		Destroy(band11); Destroy(band12); Destroy(band21); Destroy(band22);
		ie_DoBand11 = null; ie_DoBand12 = null; ie_DoBand21 = null; ie_DoBand22 = null;
		Debug.Log ("FEVER END");
	}

	/// <summary>
	/// Endless loop for a top band: each pass puts band11 back at (0,255) and slides it right to
	/// (635,255) over 1.2 s. ie_Band_t2 runs the same path starting one width to the left, so one
	/// band always fills the gap left by the other.
	/// </summary>
	IEnumerator ie_Band_t1(){
		GameObject papa = GameObject.Find ("BackGround");
		Vector3 fop = Vector3.zero; Vector3 top = Vector3.zero; float s_t = 0f; float m_t = 0f;
		Vector3 f_p = new Vector3 (0,255, 0); while(true) {
			if (band11 == null) {
				band11 = Instantiate (g_yellow, Vector3.zero, Quaternion.identity)as GameObject;
				band11.name = "band_11";
				Tools.setPapa(band11,papa);
				Tools.setLocalPosition(band11,f_p);
				Tools.setLocalScale(band11,Vector3.zero);
				Tools.SpriteResize(band11, g_yellow.GetComponent<Image>().sprite);
			}
			else{
				Tools.setLocalPosition(band11,f_p);
			}
			fop = band11.GetComponent<RectTransform> ().localPosition;
			top = new Vector3 (635f, 255f, 0f);
			s_t = Time.time;
			m_t = 1.2f;
			while (true) {
				float t = (Time.time - s_t) / m_t;
				band11.GetComponent<RectTransform> ().localPosition = Vector3.Lerp (fop, top, t);
				if (t > 1f) {
					break;
				}
				yield return null;
			}
		}
	}
	/// <summary>
	/// Bottom counterpart: band12 slides left from (0,−253) to (−640,−253) every 1.2 s. ie_Band_b2
	/// follows one width behind it, starting at (640,−253).
	/// </summary>
	IEnumerator ie_Band_b1(){
		GameObject papa = GameObject.Find ("BackGround");
		Vector3 fop = Vector3.zero; Vector3 top = Vector3.zero; float s_t = 0f; float m_t = 0f;
		Vector3 f_p = new Vector3 (0,-253, 0); while(true) {
			if (band12 == null) {
				band12 = Instantiate (g_yellow, Vector3.zero, Quaternion.identity)as GameObject;
				band12.name = "band_12";
				Tools.setPapa(band12,papa);
				Tools.setLocalPosition(band12,f_p);
				Tools.setLocalScale(band12,Vector3.zero);
				Tools.SpriteResize(band12, g_yellow.GetComponent<Image>().sprite);
			}
			else{
				Tools.setLocalPosition(band12,f_p);
			}
			fop = band12.GetComponent<RectTransform> ().localPosition;
			top = new Vector3 (-640f, -253f, 0f);
			s_t = Time.time;
			m_t = 1.2f;
			while (true) {
				float t = (Time.time - s_t) / m_t;
				band12.GetComponent<RectTransform> ().localPosition = Vector3.Lerp (fop, top, t);
				if (t > 1f) {
					break;
				}
				yield return null;
			}
		}
	}
	/// <summary>
	/// Moves band21 from (−635,255) to (0,255), trailing band11 by exactly one trip, so the top
	/// strip looks continuous.
	/// </summary>
	IEnumerator ie_Band_t2(){
		GameObject papa = GameObject.Find ("BackGround");
		Vector3 fop = Vector3.zero; Vector3 top = Vector3.zero; float s_t = 0f; float m_t = 0f;
		Vector3 f_p = new Vector3 (-635,255, 0); while(true) {
			if (band21 == null) {
				band21 = Instantiate (g_yellow, Vector3.zero, Quaternion.identity)as GameObject;
				band21.name = "band_21";
				Tools.setPapa(band21,papa);
				Tools.setLocalPosition(band21,f_p);
				Tools.setLocalScale(band21,Vector3.zero);
				Tools.SpriteResize(band21, g_yellow.GetComponent<Image>().sprite);
			}
			else{
				Tools.setLocalPosition(band21,f_p);
			}
			fop = band21.GetComponent<RectTransform> ().localPosition;
			top = new Vector3 (0f, 255f, 0f);
			s_t = Time.time;
			m_t = 1.2f;
			while (true) {
				float t = (Time.time - s_t) / m_t;
				band21.GetComponent<RectTransform> ().localPosition = Vector3.Lerp (fop, top, t);
				if (t > 1f) {
					break;
				}
				yield return null;
			}
		}
	}
	/// <summary>
	/// Moves band22 from (640,−253) to (0,−253), trailing band12 on the bottom strip.
	/// </summary>
	IEnumerator ie_Band_b2(){
		GameObject papa = GameObject.Find ("BackGround");
		Vector3 fop = Vector3.zero; Vector3 top = Vector3.zero; float s_t = 0f; float m_t = 0f;
		Vector3 f_p = new Vector3 (640,-253, 0);  while(true) {
			if (band22 == null) {
				band22 = Instantiate (g_yellow, Vector3.zero, Quaternion.identity)as GameObject;
				band22.name = "band_22";
				Tools.setPapa(band22,papa);
				Tools.setLocalPosition(band22,f_p);
				Tools.setLocalScale(band22,Vector3.zero);
				Tools.SpriteResize(band22, g_yellow.GetComponent<Image>().sprite);
			}
			else{
				Tools.setLocalPosition(band22,f_p);
			}
			fop = band22.GetComponent<RectTransform> ().localPosition;
			top = new Vector3 (0f, -253f, 0f);
			s_t = Time.time;
			m_t = 1.2f;
			while (true) {
				float t = (Time.time - s_t) / m_t;
				band22.GetComponent<RectTransform> ().localPosition = Vector3.Lerp (fop, top, t);
				if (t > 1f) {
					break;
				}
				yield return null;
			}
		}
	}

	//	AUTO
	IEnumerator ie_feverCaption(){
		
		GameObject obj = Instantiate (g_feverTitle, Vector3.zero, Quaternion.identity)as GameObject;
		obj.name = "fever";
		Tools.setPapa(obj,GameObject.Find("BackGround"));
		Tools.setLocalPosition(obj, g_feverTitle.GetComponent<RectTransform> ().localPosition);
		Tools.setLocalScale(obj, Vector3.zero);
		
		//	FadeOUT
		Vector3 fop = new Vector3 (0.1f, 0.1f, 0.1f);
		Vector3 top = new Vector3 (0.7f, 0.7f, 0.7f);
		
		float s_t = Time.time;
		float m_t = 0.5f;
		
		while (true) {
			float t = (Time.time - s_t) / m_t;
			obj.GetComponent<RectTransform> ().localScale = Vector3.Lerp (fop, top, t);

			if (1f < t) {
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.3f);
		
		
		//	小さく
		fop = new Vector3 (0.7f, 0.7f, 0.7f);
		top = new Vector3 (0.3f, 0.3f, 0.3f);
		Vector3 ffp = obj.GetComponent<RectTransform> ().localPosition;
		Vector3 ttp = new Vector3 (-180f, 252f, 0f);
		s_t = Time.time;
		m_t = 0.2f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			obj.GetComponent<RectTransform> ().localScale = Vector3.Lerp (fop, top, t);
			obj.GetComponent<RectTransform> ().localPosition = Vector3.Lerp(ffp,ttp,t);
			if (1f < t) {
				break;
			}
			yield return null;
		}
		
		//	透明になって消る
		//	FadeIN
		fop = new Vector3 (1, 0.7f, 0.7f);
		top = new Vector3 (0, 0.3f, 0.3f);
		s_t = Time.time;
		m_t = 12f;
		
		while (true) {
			yield return new WaitForSeconds(0.8f);
			float t = (Time.time - s_t) / m_t;
			obj.GetComponent<Image>().color = new Color(1f,1f,1f,Vector3.Lerp(fop,top,t).x);
			if (1f < t) {
				break;
			}
			yield return new WaitForSeconds(0.05f);
			RectTransform rect7 = obj.GetComponent<RectTransform>();
			rect7.localPosition = rect7.localPosition + new Vector3(3,3,0);
			
			yield return new WaitForSeconds(0.05f);
			RectTransform rect6 = obj.GetComponent<RectTransform>();
			rect6.localPosition = rect6.localPosition + new Vector3(-4,-4,0);
			
			yield return new WaitForSeconds(0.05f);
			RectTransform rect5 = obj.GetComponent<RectTransform>();
			rect5.localPosition = rect5.localPosition + new Vector3(2,3,0);
			
			yield return new WaitForSeconds(0.05f);
			RectTransform rect4 = obj.GetComponent<RectTransform>();
			rect4.localPosition = rect4.localPosition + new Vector3(-1,-2,0);
		}
	}

	//		end
	public void FeverEnd(){
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("RoomBtns")){
			obj.GetComponent<Button>().interactable = true;
		}
		EndBand ();
		// Stops whichever coroutine was stored in slot 1 last. If LoginEsaBirth ran after
		// FeverStart, that is the login sparkle and not the gauge sparkle.
		kiraStop1 ();
		SingletonMonoBehaviour<DataManager>.Instance.i_TimeFev = 0;

		// The fever flags are cleared only when i_TimeFevd is above 12. Otherwise b_fever stays
		// true even though the fever effects have stopped.
		if (12 < SingletonMonoBehaviour<DataManager>.Instance.i_TimeFevd) {
			b_fever = false;
			b_haisuiko = false;
			b_haiFlow = false;
			SingletonMonoBehaviour<DataManager>.Instance.i_TimeFevd = 0;
		}
		SingletonMonoBehaviour<SoundManager>.Instance.normalBGM ();
		SingletonMonoBehaviour<FadeManager>.Instance.FlashStop();

		f_eat_move = 0.1f;
		f_esa_birth = 2.5f;
	}
	/// <summary>
	/// After one frame, hides the room buttons and shows the confirmation window under Canvas at
	/// full scale. It then clears b_FeverAdShow and i_FevAD so the prompt is not queued again.
	/// </summary>
	IEnumerator ie_ShowFeverEndAd(){
		yield return null;
		SingletonMonoBehaviour<UIManager> .Instance.DispRoomBtns (false);
		GameObject obj = Instantiate(g_FevAdConfirm, Vector3.zero, Quaternion.identity)as GameObject;
		obj.name = "FevAdConfirm";
		Tools.setPapa(obj,GameObject.Find("Canvas"));
		Tools.setLocalPosition(obj, Tools.getPosition(g_FevAdConfirm));
		Tools.setLocalScale(obj, Vector3.one*1.0f);
		b_FeverAdShow = false;
		SingletonMonoBehaviour<DataManager>.Instance.i_FevAD = 0;
	}
	//	***	Tweet
	//		Lv
	public void LvTweetShow(){
		SingletonMonoBehaviour<DataManager>.Instance.b_timestop = true;
		SingletonMonoBehaviour<FadeManager>. Instance.GlayON();
		GameObject obj = Instantiate (g_LvupTweetWin, Vector3.zero,Quaternion.identity)as GameObject;
		obj.name = "LvupWin";
		Tools.setPapa(obj,GameObject.Find("FadeBlack"));
		Tools.setLocalPosition(obj, Vector3.zero);
		Tools.setLocalScale(obj, Vector3.zero);
		SingletonMonoBehaviour<TouchManager> .Instance.CL_Zoom1();
	}
	//	***	Exercise
	public void ExResultShow(){
		GameObject.Find("TalkingMask").GetComponent<Mask>().enabled = true;
		StartCoroutine(ie_ExResultFadeIn());
		SingletonMonoBehaviour<DataManager>.Instance.i_exeCnt++;
		StartCoroutine(ie_ExResultShow());
	}

	/// <summary>
	/// Only one drop runs at a time. A call with a different result while one is running is
	/// ignored.
	/// </summary>
	public void DropStart(int i_result){
		if (ie_DoDrop == null) {
			ie_DoDrop = ie_ExDropStar(i_result);
			StartCoroutine(ie_DoDrop);
		}
	}
	public void DropStop(){
		if (ie_DoDrop != null) {
			StopCoroutine (ie_DoDrop);
			ie_DoDrop = null;
		}
	}
	/// <summary>
	/// Endless star burst. Each round makes 1–3 bursts 0.01 s apart at a random point with x in
	/// −250..249 and y in −230..469. Rounds are spaced 0.7–1.5 s apart. Stars per burst depend on
	/// the result: 0 gives 1–4, 2 gives 5–9, 3 and 4 give 10–14, and 7 gives 30–34. Any other value
	/// keeps the previous count, which starts at 0 and so makes no stars. The sound plays at the
	/// start and once more after the first round.
	/// </summary>
	IEnumerator ie_ExDropStar(int i_result){
		int i_rndNo = 0;
		float f_rand = 0;
		int i_max = 0;
		bool b_second = false;
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(16);
		while (true) {
			i_rndNo = UnityEngine.Random.Range (1, 4);
			for(int j = 0; j < i_rndNo; j ++){
				Vector3 stop = new Vector3 (UnityEngine.Random.Range (-250, 250), UnityEngine.Random.Range (-230, 470), -30f);
				switch(i_result){
				case 0: 	i_max = UnityEngine.Random.Range (1	, 5);	break;	//	ふつう
				case 2:		i_max = UnityEngine.Random.Range (5	, 10);	break;	//	ばっちり
				case 3:		i_max = UnityEngine.Random.Range (10, 15);	break;	//	ぐんぐん
				case 4:		i_max = UnityEngine.Random.Range (10, 15);	break;	//	ぐぐぐ
				case 7:		i_max = UnityEngine.Random.Range (30, 35);	break;	//	一時打ち上げ
				}
				for(int i = 0; i < i_max; i ++){
					GameObject obj = Instantiate(g_star, Vector3.zero,Quaternion.identity)as GameObject;
					obj.name = "Star";
					Tools.setPapa(obj,GameObject.Find("Canvas"));
					
					// Result 7 uses smaller stars, at 0.1–0.5 scale against 0.3–0.8 for the
					// others.
					if(i_result == 7){
						Tools.setLocalScale(obj, Vector3.one * UnityEngine.Random.Range(0.1f, 0.5f));
					}
					else{
						Tools.setLocalScale(obj, Vector3.one * UnityEngine.Random.Range(0.3f, 0.8f));
					}
					f_rand = UnityEngine.Random.Range (-80, 80);
					// In RoomScene and TutrialScene the stars go under FadeBlack. Elsewhere they
					// go under ResultMask, and that object must exist in those scenes.
					if(Application.loadedLevelName =="RoomScene" ||Application.loadedLevelName == "TutrialScene"){
						Tools.setPapa(obj,GameObject.Find("FadeBlack"));
					}
					else{
						Tools.setPapa(obj,GameObject.Find("ResultMask"));
					}
					Tools.setLocalPosition (obj, stop);
				}
				yield return new WaitForSeconds (0.01f);
			}
			yield return new WaitForSeconds (UnityEngine.Random.Range (0.7f, 1.5f));
			if (!b_second) {
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(16);
				b_second = true;
			}
		}
	}
	
	/// <summary>
	/// Copies FadeManager's fade image as a white overlay and raises its alpha from 0 to 1 over 0.3
	/// s. It holds for 0.3 s, lowers alpha to 0 over 0.4 s, then removes the black fade and
	/// destroys the copy, about 1 s in all.
	/// </summary>
	IEnumerator ie_ExResultFadeIn(){
		GameObject ori = SingletonMonoBehaviour<FadeManager> .Instance.g_fadeImage;
		GameObject obj = Instantiate (ori, Vector3.zero, Quaternion.identity)as GameObject;
		obj.name = "FADE";
		Tools.setPapa(obj,GameObject.Find("Canvas"));
		Tools.setLocalPosition(obj, Vector3.zero);
		Tools.setLocalScale(obj, Vector3.one);
		obj.GetComponent<Image>().color =Color.white;
		
		//	FadeOUT
		Vector3 fop = new Vector3 (0, 0, 0);
		Vector3 top = new Vector3 (1f, 1f, 1f);
		
		float s_t = Time.time;
		float m_t = 0.3f;
		
		while (true) {
			float t = (Time.time - s_t) / m_t;
			obj.GetComponent<Image>().color = new Color(1f,1f,1f,Vector3.Lerp (fop, top, t).x);
			if (t > 1.0f) {
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.3f);

		//	FadeIN
		s_t = Time.time;
		m_t = 0.4f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			obj.GetComponent<Image>().color = new Color(1f,1f,1f,Vector3.Lerp (top, fop, t).x);

			if (t > 1.0f) {
				break;
			}
			yield return null;
		}
		SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
		Destroy (obj);
	}
	
	/// <summary>
	/// Draws the exercise grade, scales f_exercise by it and fills in the result panel while the
	/// panel is hidden. After 0.4 s it updates and places Akatarou, plays a sound and starts stars,
	/// then reveals the panel and close button.
	/// </summary>
	IEnumerator ie_ExResultShow(){
		SingletonMonoBehaviour<SoundManager> .Instance.StopBGM ();
		// randNo is 0–9, forced to 4 in the tutorial. 0–1 (20%) shows grade 0 and halves
		// f_exercise. 2–7 (60%) shows grade 1 and keeps it. 8–9 (20%) shows grade 2 and multiplies
		// it by 1.3. Example: 2.0 with a draw of 9 becomes 2.6.
		int randNo = UnityEngine.Random.Range (0, 10);
		int i_result = 0;
		GameObject obj = GameObject.Find ("ResultMask");
		if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial) {
			randNo = 4;
		}
		switch (randNo) {
		case 0:
		case 1: 	Tools.SpriteResize (obj.transform.FindChild ("ResultText").gameObject, As_Results [0]);
			Tools.SpriteResize (obj.transform.FindChild ("RotationBG").gameObject, As_Results_bg [0]);
			SingletonMonoBehaviour<DataManager>.Instance.f_exercise *= 0.5f;
			i_result = 0;
			break;
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7: 	Tools.SpriteResize (obj.transform.FindChild ("ResultText").gameObject, As_Results [1]);
			Tools.SpriteResize (obj.transform.FindChild ("RotationBG").gameObject, As_Results_bg [1]);
			SingletonMonoBehaviour<DataManager>.Instance.f_exercise *= 1.0f;
			i_result = 2;
			break;
		case 8:
		case 9: 	Tools.SpriteResize (obj.transform.FindChild ("ResultText").gameObject, As_Results [2]);
			Tools.SpriteResize (obj.transform.FindChild ("RotationBG").gameObject, As_Results_bg [2]);
			SingletonMonoBehaviour<DataManager>.Instance.f_exercise *= 1.3f;
			i_result = 3;
			break;
		}
		// The tutorial overrides the scaled value with a fixed 1.9, so the grade multiplier has no
		// effect there.
		if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial) {
			SingletonMonoBehaviour<DataManager>.Instance.f_exercise = 1.9f;
		}
		obj.transform.FindChild ("Akatarou").GetComponent<Image> ().enabled = false;
		// F1 shows one decimal place, for example 2.6.
		obj.transform.FindChild ("ResultPanel").transform.FindChild ("weight").GetComponent<Text> ().text = "体重：+" + SingletonMonoBehaviour<DataManager>.Instance.f_exercise.ToString ("F1") + "g";
		// "#,0" groups the thousands and still prints a zero gain as "0".
		obj.transform.FindChild ("ResultPanel").transform.FindChild ("point").GetComponent<Text> ().text = "AP：+" + string.Format ("{0:#,0}", SingletonMonoBehaviour<DataManager>.Instance.i_exercise) + "AP";
		
		// The panel, texts and close button are hidden and the button disabled until the end, so
		// the result cannot be closed before it is revealed.
		obj.transform.FindChild ("ResultPanel").GetComponent<Image> ().enabled = false;
		obj.transform.FindChild ("ResultPanel").transform.FindChild ("weight").GetComponent<Text> ().enabled = false;
		obj.transform.FindChild ("ResultPanel").transform.FindChild ("point").GetComponent<Text> ().enabled = false;
		obj.transform.FindChild ("ResultText").GetComponent<Image> ().enabled = false;
		obj.transform.FindChild ("BtnClose").GetComponent<Button> ().interactable = false;
		obj.transform.FindChild ("BtnClose").GetComponent<Image> ().enabled = false;
		obj.transform.FindChild ("BtnClose").GetComponent<Button> ().enabled = false;
		
		
		// 0.4 s falls inside the fully white part of the flash, so the sprite and scale changes
		// below are not seen happening.
		yield return new WaitForSeconds (0.4f);
		
		if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial) {
			Tools.SpriteResize (GameObject.Find ("Akatarou"), SingletonMonoBehaviour<DataManager>.Instance.As_Aka_c [0]);
		} else {
			Tools.SpriteResize (GameObject.Find ("Akatarou"), SingletonMonoBehaviour<DataManager>.Instance.getNowSprite ());
		}
		
		Tools.setLocalScale (GameObject.Find ("Akatarou"), Vector3.one * 1.2f);
		obj.GetComponent<Mask>().enabled = false;
		
		Tools.setLocalScale (obj, new Vector3 (1.1f, 1.1f, 1.1f));

		Tools.setPapa (GameObject.Find ("HeaderPanel"), GameObject.Find ("BackGround"));
		Tools.setPapa (GameObject.Find ("HeaderPanel"), GameObject.Find ("Canvas"));
		// Grade 0 plays sound 10, grade 2 plays 11 and grade 3 plays 12. The same value drives the
		// star count through DropStart.
		switch(i_result){
		case 0:	SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(10);	break;
		case 1:
		case 2:	SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(11);	break;
		case 3:	SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(12);	break;
		}
		DropStart (i_result);
		Tools.setLocalScale (obj, new Vector3 (0.95f, 0.95f, 0.95f));
		Tools.setLocalScale (obj, Vector3.zero);

		yield return new WaitForSeconds (0.05f);
		// Only some forms need a custom position in the result view: level 5, level 7, level 8
		// with i_chara 1, level 9 with i_chara 2, and level 13 with i_chara 3. All other cases
		// keep the current position.
		switch (SingletonMonoBehaviour<DataManager>.Instance.i_level) {
		case 0: break;	//	no1　ベビー垢				drop
		case 1: break;	//	no2　"こんな垢キモチワリー"	drop
		case 2: break;	//	no3　やんちゃ垢				drop
		case 3: break;	//	no4　よしよし垢				drop
		case 4: break;	//	no5　キャッキャッ垢				
		case 5:	Tools.setLocalPosition (GameObject.Find ("Akatarou"), new Vector3 (13f, 99f, 0f));	break;	//	no6　キャッキャッ垢大	drop
		case 6: break;	//	no7　こんにちわ垢
		case 7:	Tools.setLocalPosition (GameObject.Find ("Akatarou"), new Vector3 (79f, 99f, 0f));	break;	//	no8　ビビり垢＆２方向垢_C	drop
		case 8:
			switch(SingletonMonoBehaviour<DataManager>.Instance.i_chara){
			case 1:	Tools.setLocalPosition (GameObject.Find ("Akatarou"), new Vector3 (-6.9f, 99.8f, 0f));
				break;	//	no9　垢チャン前に　ビビり垢＆２方向垢_Y
			} 	
			break;
		case 9:
			switch(SingletonMonoBehaviour<DataManager>.Instance.i_chara){
			case 2:	Tools.setLocalPosition (GameObject.Find ("Akatarou"), new Vector3 (-18.2f, 80f, 0f));
				break;	//	no10　垢チャン前に　ビビり垢＆２方向垢_X
			} 	
			break;
		case 10: break;	//	no11　pyb垢（⾧期のみ）
		case 11: break;	//	no12　ありのままの優しさ垢
		case 12: break;	//	no13　かまカマー垢（⾧期のみ）
		case 13:
			switch(SingletonMonoBehaviour<DataManager>.Instance.i_chara){
			case 3:	Tools.setLocalPosition (GameObject.Find ("Akatarou"), new Vector3 (13f, 99f, 0f));	
				break;	//	no14　ビビり垢＆２方向垢_R	究極垢
			} 	
			break;
		default: break;
		}
		yield return new WaitForSeconds(0.05f);
		obj.transform.FindChild ("ResultText").GetComponent<Image> ().enabled = true;
		
		if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial) {
			obj.transform.FindChild ("Akatarou").GetComponent<Image> ().enabled = true;
			obj.transform.FindChild ("Akatarou").GetComponent<Image> ().enabled = true;
			obj.transform.FindChild ("ResultPanel").GetComponent<Image> ().enabled = true;
			obj.transform.FindChild ("ResultPanel").transform.FindChild ("weight").GetComponent<Text> ().enabled = true;
			obj.transform.FindChild ("ResultPanel").transform.FindChild ("point").GetComponent<Text> ().enabled = true;
			obj.transform.FindChild ("BtnClose").GetComponent<Button> ().interactable = true;
			obj.transform.FindChild ("BtnClose").GetComponent<Image> ().enabled = true;
			obj.transform.FindChild ("BtnClose").GetComponent<Button> ().enabled = true;
		}
		else{
			obj.transform.FindChild ("Akatarou").GetComponent<Image> ().enabled = true;
			obj.transform.FindChild ("ResultPanel").GetComponent<Image> ().enabled = true;
			obj.transform.FindChild ("ResultPanel").transform.FindChild ("weight").GetComponent<Text> ().enabled = true;
			obj.transform.FindChild ("ResultPanel").transform.FindChild ("point").GetComponent<Text> ().enabled = true;
			obj.transform.FindChild ("BtnClose").GetComponent<Button> ().interactable = true;
			obj.transform.FindChild ("BtnClose").GetComponent<Image> ().enabled = true;
			obj.transform.FindChild ("BtnClose").GetComponent<Button> ().enabled = true;
		}
	}

	/// <summary>
	/// Starts the HAISUIKOU pass. It sets b_haiFlow, clears b_fever, sets the fever timer to 4601
	/// and plays sound 9. i_tweet picks the opening delay.
	/// </summary>
	public void FlowHaisuikou(int i_tweet){
		b_haiFlow = true;
		b_fever = false;
		ie_doFlow = ie_FlowHaisuikou(i_tweet);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (9);
		SingletonMonoBehaviour<DataManager>.Instance.i_TimeFev = 4601;
		StartCoroutine (ie_doFlow);
	}
	
	/// <summary>
	/// Places the object under BackGround, waits the opening delay, then waits for four conditions
	/// in turn before sliding it to (−600,0) over 5 s. The sound is stopped and b_haiFlow cleared
	/// at the end.
	/// </summary>
	IEnumerator ie_FlowHaisuikou(int i_tweet){
		GameObject obj = Instantiate(g_hai,Vector3.zero,Quaternion.identity)as GameObject;
		obj.name = "HAISUIKOU";
		obj.transform.SetParent(GameObject.Find ("BackGround").transform);
		Tools.setLocalPosition(obj, g_hai.GetComponent<RectTransform> ().localPosition);
		Tools.setLocalScale(obj, Vector3.zero);
		
		//--	最初何秒待つか
		if (i_tweet == 1) {
			yield return new WaitForSeconds(UnityEngine.Random.Range(20f, 60f));
		}
		if (i_tweet == 2) {
			yield return new WaitForSeconds(8);
		}
			if (i_tweet == 3) {
			yield return new WaitForSeconds(2);
		}
		if (i_tweet == 4) {
			yield return new WaitForSeconds(10);
		}
		//--	移動開始
		Vector3 fop = g_hai.GetComponent<RectTransform> ().localPosition;
		Vector3 top = new Vector3 (-600, 0, 0);
		
		// The gates run one after another: time not stopped, no ZoomObj, no hollcake object, then
		// b_backhome true. Each is checked only until it first passes, so an earlier condition is
		// not rechecked while a later one waits.
		while (true) {
			if(SingletonMonoBehaviour<DataManager>.Instance.b_timestop){
			}
			else{
				break;
			}
			yield return null;
		}
		while (true) {
			if(GameObject.FindGameObjectsWithTag("ZoomObj").Length > 0){
			}
			else{
				break;
			}
			yield return null;
		}
		while (true) {
			if(GameObject.FindGameObjectsWithTag("hollcake").Length > 0){
			}
			else{
				break;
			}
			yield return null;
		}
		// In this file b_backhome becomes true only when the app resumes from a pause. Until that
		// happens, or other code sets it, the object never moves.
		while (true) {
			if(!b_backhome){
			}
			else{
				break;
			}
			yield return null;
		}
		float s_t = Time.time;
		float m_t = 5f;
		
		while (true) {
			float t = (Time.time - s_t) / m_t;
			// ie_LevelUp may destroy HAISUIKOU mid-move. Unity's overloaded null check then ends
			// the slide early, and the cleanup after the loop still runs.
			if(obj == null){
				break;
			}
			obj.GetComponent<RectTransform> ().localPosition = Vector3.Lerp (fop, top, t);
			if (t > 1f) {
				break;
			}
			yield return null;
		}
		SingletonMonoBehaviour<SoundManager>.Instance.StopSE();
		b_haiFlow = false;
		yield return null;
	}

	//	***	UsemonoWindow
	public void ShowUseWin(int useNo){
		SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
		GameObject obj = Instantiate (g_UsemonoWin, Vector3.zero,Quaternion.identity) as GameObject;
		obj.name = "UseWin";
		Tools.setPapa(obj,GameObject.Find("Canvas"));
		Tools.setLocalPosition(obj, Tools.getPosition(g_UsemonoWin));
		Tools.setLocalScale(obj, Vector3.zero);

		//	名前出し
		obj.transform.FindChild("Getter").GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_UseName[useNo];
		//	画像表示										bg_image		Use画像
		Tools.SpriteResize(obj.transform.FindChild("bg_image").FindChild("Image").GetComponent<Image>().gameObject, SingletonMonoBehaviour<LibraryManager>.Instance.As_Usemono[useNo]);
	}

	//	***	Non	Events
	public void showUsemono(){
		Vector3 tr = GameObject.Find ("TR").GetComponent<RectTransform> ().localPosition;
		Vector3 bl = GameObject.Find ("BL").GetComponent<RectTransform> ().localPosition;
		float f_x = UnityEngine.Random.Range (tr.x, bl.x);
		float f_y = UnityEngine.Random.Range (tr.y, bl.y);
		
		GameObject obj = Instantiate (g_use, Vector3.zero, Quaternion.identity)as GameObject;
		obj.name = "usemono";
		Tools.setPapa(obj,GameObject.Find("Canvas"));
		Tools.setLocalScale (obj, new Vector3(0.5f,0.5f,0.5f));
		Tools.setLocalPosition (obj, new Vector3(f_x,f_y,0f));
	}

	/// <summary>
	/// Adds the library mark only if some Ai_Aka entry is NEW. The mark grows in at (56,60) on
	/// BtnLibrary. Existing marks are not checked, so repeat calls stack copies.
	/// </summary>
	public void showLibMark(){
		bool b_new = false;
		for (int j = 0; j < SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka.Length; j ++) {
			if(SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[j] == (int)DataManager.LIB_STATUS.NEW){
				b_new = true;
			}
		}
		if (!b_new) {
			return;
		}
		GameObject obj = Instantiate (g_mark, Vector3.zero, Quaternion.identity)as GameObject;
		obj.name = "mark";
		Tools.setPapa(obj,GameObject.Find("BtnLibrary"));
		Tools.setLocalPosition (obj, new Vector3(56f,60f,0));
		Tools.setLocalScale (obj, Vector3.zero);
		StartCoroutine (ie_showLibMark (obj));
	}
	
	/// <summary>
	/// Grows the mark from 0 to full scale over 0.3 s. Lerp clamps at 1, so it ends at exactly full
	/// size.
	/// </summary>
	IEnumerator ie_showLibMark(GameObject obj){
		Vector3 fop = new Vector3 (0f, 0f, 0f);
		Vector3 top = new Vector3 (1.0f, 1.0f, 1.0f);
		
		float s_t = Time.time;
		float m_t = 0.3f;
		
		while (true) {
			float t = (Time.time - s_t) / m_t;
			obj.GetComponent<RectTransform> ().localScale = Vector3.Lerp (fop, top, t);
			
			if (t > 1.0f) {
				break;
			}
			yield return null;
		}
	}
	
	//	***	ひかりの輪
	public void kiraStart1(GameObject papa,float f_time){
		ie_dokira1 = ie_kiraStart (papa, f_time);
		StartCoroutine (ie_dokira1);
	}
	
	public void kiraStart2(GameObject papa,float f_time){
		ie_dokira2 = ie_kiraStart (papa, f_time);
		StartCoroutine (ie_dokira2);
	}
	
	/// <summary>
	/// Reads the parent's size once and plays sound 16. Then, every f_time seconds, it adds 1 or 2
	/// sparkles at random points inside the parent's rectangle, measured from its centre, with the
	/// child shrunk to 0.1. Sparkles are never removed here; stopping the coroutine only halts new
	/// ones.
	/// </summary>
	IEnumerator ie_kiraStart(GameObject papa,float f_time){
		float XX = papa.GetComponent<RectTransform> ().sizeDelta.x;
		float YY = papa.GetComponent<RectTransform> ().sizeDelta.y;
		SingletonMonoBehaviour<SoundManager> .Instance.PlaySE(16);
		
		while (true) {
			int i_rnd = UnityEngine.Random.Range (1, 3);
			for (int i = 0; i < i_rnd; i++) {
				Vector3 pos = new Vector3 (UnityEngine.Random.Range (-XX / 2, XX / 2), UnityEngine.Random.Range (-YY / 2, YY / 2), 1);
				GameObject obj = Instantiate (g_krkr, Vector3.zero, Quaternion.identity)as GameObject;
				obj.name = "kira";
				Tools.setPapa (obj, papa);
				Tools.setLocalPosition (obj, pos);
				Tools.setLocalScale (obj, Vector3.one);
				Tools.setLocalScale(obj.transform.GetChild(0).gameObject, Vector3.one*0.1f);
			}
			yield return new WaitForSeconds(f_time);
		}
	}
	/// <summary>
	/// Stops only the coroutine last stored in slot 1. A sparkle started earlier in that slot keeps
	/// running.
	/// </summary>
	public void kiraStop1(){
		StopCoroutine (ie_dokira1);
	}
	public void kiraStop2(){
		StopCoroutine (ie_dokira2);
	}
	//-----
	public bool b_backhome = false;
	/// <summary>
	/// Copies DataManager's four timers into the display fields every frame, so those fields always
	/// show the latest values.
	/// </summary>
	void Update(){
		//	***	ParamDisp
		i_cradDisp = SingletonMonoBehaviour<DataManager> .Instance.i_TimeCrad;
		i_craDisp = SingletonMonoBehaviour<DataManager> .Instance.i_TimeCra;
		i_fevDisp = SingletonMonoBehaviour<DataManager> .Instance.i_TimeFev;
		i_fevdDisp = SingletonMonoBehaviour<DataManager> .Instance.i_TimeFevd;
	}

	/// <summary>
	/// Unity calls this with true when the app goes to the background and false when it returns. So
	/// b_backhome is true only after a resume.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			b_backhome = false;

		} else {
			b_backhome = true;
		}
	}

}
