/*
 * Holds the game's shared state (character, level, weight, points, collection flags, timers and ad
 * counters) in one scene-persistent singleton, along with the fixed lookup tables. Awake keeps a
 * single instance alive across scenes and calls Inithialize. Inithialize sets defaults, builds the
 * tables through SettingsETC and, when a saved "LAST" timestamp exists, calls LoadData. LoadData
 * ends in TimeCalc, which credits the real time that passed since the last save. After Start sets
 * b_start, Update runs TimeUpdate, whose body advances the counters once per wall-clock second.
 * SaveData and LoadData round-trip the state through PlayerPrefs, and OnApplicationPause saves on
 * pause and reloads on resume in RoomScene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other classes reach this object through SingletonMonoBehaviour&lt;DataManager&gt;.Instance, and
/// SaveData itself writes i_dispEsa through that accessor, so the Awake checks that remove
/// duplicates keep every caller on the same data.
/// </summary>
public class DataManager : SingletonMonoBehaviour<DataManager> 
{
	//図鑑の状態 (Ai_Aka/Ai_Use: -1 未 → 1 NEW → 2 既読、Ai_Goh: 1 獲得 → 2 スタンプ済 → 3 既読)
	public enum LIB_STATUS
	{
		NEW = 1,
		MOVED = 2,
	}

	//ゲームシステム
	
	public bool b_timestop;					//時間停止フラグ
	public bool b_replay;					//リプレイフラグ
	public bool b_exercise;					//運動中フラグ
	public float f_exercise;					//運動時間
	public int i_exercise;					//運動の種類
	/// <summary>
	/// Exercise points are kept between 0 and 3. TimeUpdate adds one per 3600 counted seconds while
	/// the value is below 3, and TimeCalc adds the offline share and clamps the result back to 3.
	/// </summary>
	public int i_ExcPoint = 3;               //消費運動ポイント
	public int i_Weight;						//種類
	public int i_select;						//SelectModeでのオブジェクトの選択.
	public bool b_tutrial;					//チュートリアルフラグ
	public bool b_novelStop;				//ノベル移動ストップ

	//***********************************

	//ゲーム進行
	public int i_MAXESA = 5;			//画面に表示できる最大数
	public bool b_named;					//名前登録フラグ

	//広告用
	public int i_ShowAD;
	/// <summary>
	/// i_FevAD and i_TimeLvAd advance by one per counted second in TimeUpdate and by the whole
	/// offline gap in TimeCalc. Both are persisted, while i_ShowAD is not saved and is zeroed at
	/// the end of Inithialize.
	/// </summary>
	public int i_FevAD;
	public int i_TimeLvAd;

	public float f_esaNokori;
	public int i_BuyPoint;

	//エサ再生用
	public int i_esaRebirthTime;
	/// <summary>
	/// While b_roomin is set and the active scene is not RoomScene, TimeUpdate raises
	/// i_esaRebirthTime by one each second. In any other case it resets the counter to 0.
	/// </summary>
	public bool b_roomin;
	
	public int i_showUse;   //AfterSter広告表示

	//ゲームデータ
	public int i_chara;					//キャラクターの種類
	public int i_level;					//キャラクターのレベル
	public bool b_happy;					//喜びフラグ
	public int i_point;					//獲得ポイント

	//記録データ
	public int i_LoginAP = 100;   //ログイン時に加算されるポイント
	public int i_UseAP = 10;       //使用時に減算されるポイント

	//記録データ
	//変動値
	public float f_weight;					//体重

	//記録済みフラグ
	public bool[] Ab_Aka_c;				//記録済みフラグ(通常赤太郎)
	/// <summary>
	/// Each flag array holds one bool per entry. Inithialize sizes Ab_Aka_c at 8 and the others at
	/// 10, and those lengths are what LoadData requires a saved list to match.
	/// </summary>
	public bool[] Ab_Aka_x;                //記録済みフラグ(赤子)
	public bool[] Ab_Aka_y;				//記録済みフラグ(赤人)
	public bool[] Ab_Aka_r;               //記録済みフラグ(赤シオ)
	public bool[] Ab_Esa;					//記録済みフラグ(エサ)
	public bool[] Ab_Exercise;				//記録済みフラグ(運動)
	
	public int i_ESAVLV;          //エサ画像判定用
	/// <summary>
	/// Ai_Use, Ai_Goh and Ai_Aka are int lists of 20, 21 and 38 entries, all filled with -1 by
	/// Inithialize. They are saved as comma-terminated strings under "Usemono", "Gohoubi" and
	/// "LibAka".
	/// </summary>
	public int[] Ai_Use;					//所持アイテム
	public int[] Ai_Goh;					//景品用データ
	public int[] Ai_Aka;                     //赤収集データ
	public bool b_answer1;				//アンケート１
	public bool b_answer2;				//アンケート２
	public bool b_answer3;				//アンケート３
	public bool b_answer4;				//アンケート４
	public bool b_answer5;				//アンケート５
	
	//集計用
	public int i_akaTap;					//タップ回数
	public int i_esaGet;					//エサ収集回数
	public int i_exeCnt;					//運動回数

	public bool b_review;					//レビュー
	public bool b_tweet;					//Twitter
	public int i_dispEsa;					//表示中の最大エサ
public int i_PlusPoint;				//ポイントexe
	
	public bool b_SukaFirst;				//すか初回フラグ
	public bool b_MissionFirst = true;
	/// <summary>
	/// These timestamps are DateTime.Ticks values written as decimal strings, and they are read
	/// back with Convert.ToInt64.
	/// </summary>
	public string s_TimeLastPlay = string.Empty;
	public string s_TimeFirstPlay = string.Empty;
	public string s_TimeAd = string.Empty;
	public System.DateTime NowDateTime;

	/// <summary>
	/// All three hold ticks. Dividing by 10,000,000 turns them into whole seconds, as TimeCalc and
	/// TimeUpdate do.
	/// </summary>
	public long l_NowTime;
	public long l_LastTime;
	public long l_FirstTime;
	/// <summary>
	/// The whole-second values of the current and previous TimeUpdate call. The per-second block
	/// runs only when they differ.
	/// </summary>
	private long l_NowSecond;
	private long l_LastSecond;
	public bool b_FirstTime;
	
	/// <summary>
	/// Seconds left until the next exercise point. The 3600 initializer is replaced by 0 in
	/// Inithialize, and then by the saved "TimeExercise" value when LoadData runs.
	/// </summary>
	public int i_TimeExp = 3600;
	
	/// <summary>
	/// i_TimeFev counts seconds outside fever, and i_TimeFevd counts them during it. i_TimeCrad
	/// counts while EventManager.b_crashed is set. i_TimeCra climbs to 1800 and then wraps to 0
	/// after setting b_cra100.
	/// </summary>
	public int i_TimeFev;
	public int i_TimeCra;
	public int i_TimeFevd;
	public int i_TimeCrad;

	// 名前
	public string t_name = string.Empty;

	//プレハブリスト
	public Sprite[] As_Aka_c;
	/// <summary>
	/// This class never assigns the sprite arrays. getNowSprite selects one of the four character
	/// arrays by i_chara and indexes it by level.
	/// </summary>
	public Sprite[] As_Aka_x;
	public Sprite[] As_Aka_y;
	public Sprite[] As_Aka_r;
	public Sprite[] As_Esa;
	public Sprite[] As_Exe;

	//設定値
	public float[] Af_AkaWeight;
	/// <summary>
	/// These tables are rebuilt by SettingsETC on every Inithialize and are never saved.
	/// </summary>
	public float[] Af_ExcWeight;
	public int[] Ai_ExcPoint;
	public float[] Af_EsaWeight;
	public int[] Ai_EsaVVal;
	public int[] Ai_EsaKVal;
	public int[] Ai_ExeKVal;

	public string[] Ast_EsaName;
	public string[] Ast_ExeName;

	/// <summary>
	/// Scratch buffers shared by SaveData and LoadData, overwritten for each key, so they carry no
	/// state between calls.
	/// </summary>
	string str_Save = string.Empty;		//保存用
	string str_Load = string.Empty;		//読込用	
	string[] Astr_Load;

	//開始フラグ
	bool b_start = false;

	public void  Awake()
	{
		// Any other live object tagged DataManager makes this one a duplicate.
		GameObject[]  objs = GameObject.FindGameObjectsWithTag("DataManager");
		// Destroy takes effect only at the end of the frame, so execution continues below. The
		// Instance comparison is what actually stops a second copy from initializing.
		if(objs.Length > 1) Destroy(this.gameObject);
		else DontDestroyOnLoad(this.gameObject);
		
		if(this != Instance)
		{
			//削除
			Destroy(this.gameObject); 
			return;
		}
		
		// On Android and iOS the saved data is kept. On every other platform PlayerPrefs is wiped
		// on each launch, so DataCheck then fails and Inithialize starts from defaults.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) { }
		else
		PlayerPrefs.DeleteAll();
		// Runs before Start, so the arrays and tables exist before any other object's Start reads
		// them.
		Inithialize();

	}

	private void  Start()
	{
		// Update ignores TimeUpdate until this flag is set, so no seconds are counted while Awake
		// work is still settling.
		b_start = true;
		// Preloads the interstitial for the current mobile platform, so the later Show calls in
		// ShowInter and ShowInter_lib have an ad ready.
		if(Application.platform == RuntimePlatform.Android)NendUnityPlugin.AD.NendAdInterstitial.Instance.Load("YOUR_NEND_ANDROID_API_KEY", "YOUR_NEND_ANDROID_SPOT_ID");
        if (Application.platform == RuntimePlatform.IPhonePlayer) NendUnityPlugin.AD.NendAdInterstitial.Instance.Load("YOUR_NEND_IOS_API_KEY", "YOUR_NEND_IOS_SPOT_ID");
	}

	public void TEST_Reset()
	{
		//データ削除
		PlayerPrefs.DeleteAll();
		
		// Clearing these strings matches the wiped prefs. The DeleteAll above also removes "LAST",
		// so the Inithialize call below skips LoadData and produces pure defaults.
		s_TimeAd = string.Empty;
		s_TimeFirstPlay = string.Empty;
		s_TimeLastPlay = string.Empty;
		
		b_named = false;
		
		Inithialize();
		
		// These fields are set after Inithialize because it leaves them alone or, for i_PlusPoint,
		// sets 1, which this line overrides with 0.
		i_dispEsa = 0;
		
		i_PlusPoint = 0;
		
		i_LoginAP = 100;
		
		i_UseAP = 10;

		b_SukaFirst = false;
		
		b_MissionFirst = true;
		
		Debug.Log("TEST RESEST");
	}

	/// <summary>
	/// Resets the raised character and its timers but keeps points, name, saved tallies and most
	/// collection flags. Only the first food and exercise flags are forced back to true.
	/// </summary>
	public void ClearReset()
	{
		//ゲームシステム
		b_timestop = false;
		b_replay = false;
		
		//ゲームデータ
		i_chara = 0;
		i_level = 0;
		b_happy = false;
		
		//記録データ
		
		//変動値
		f_weight = 0.0f;
		
		//記録済みフラグ
		
		Ab_Esa[0] = true;
		
		Ab_Exercise[0] = true;
		
		b_answer1 = false;
		b_answer2 = false;
		b_answer3 = false;
		b_answer4 = false;
		b_answer5 = false;

		i_TimeCra = 0;
		i_TimeCrad = 0;
		// With i_TimeExp at 0 and fewer than 3 exercise points, the next TimeUpdate tick
		// decrements it to -1 and grants a point at once. For example, 2 points become 3 and the
		// countdown restarts at 3600.
		i_TimeExp = 0;
		i_TimeFev = 0;
		i_TimeFevd = 0;
		
		// EventManager must already exist, because its own state is reset in the same step.
		SingletonMonoBehaviour<EventManager>.Instance.EventReset ();
		

	}

	//初期化
	public void Inithialize()
	{
		//ゲームシステム
		b_timestop = false;
		b_replay = false;
		
		//ゲームデータ
		i_chara = 0;
		i_level = 0;
		b_happy = false;
		
		// The default name stays only until LoadData replaces it with the saved "NAME".
		t_name = "よし子";
		
		//記録データ
		i_point = 0;
		i_ExcPoint = 3;
		
		//変動値
		f_weight = 0.0f;
		
		i_select = 0;
		
		//ゲームシステム
		b_timestop = false;
		b_replay = false;
		
		//ゲームシステム発展
		b_exercise = false;
		f_exercise = 0.0f;
		i_exercise = 0;
		
		//LRF
		i_Weight = 0;
		i_select = 0;
		
		b_tutrial = false;
		
		b_novelStop = false;
		
		// Inithialize sets 1 here, while TEST_Reset overrides it afterwards with 0. LoadData later
		// replaces it with "PPOINT", which reads 0 if the key is missing.
		i_PlusPoint = 1;
		
		//記録済みフラグ
		Ab_Aka_c = new bool[8];
		
		// Reallocating every flag array discards whatever an earlier session held. LoadData then
		// refills each array only if the saved comma list has exactly this many entries.
		Ab_Aka_y = new bool[10];
		
		Ab_Aka_x = new bool[10];
		
		Ab_Aka_r = new bool[10];
		
		Ab_Esa = new bool[10];
		// The first food and the first exercise start out recorded, and ClearReset restores the
		// same two flags.
		Ab_Esa[0] = true;
		
		Ab_Exercise = new bool[10];
		Ab_Exercise[0] = true;
		
		Ai_Use = new int[20];
		for(var i = 0; i < Ai_Use.Length; i++)
		{
			// -1 is the untouched state for every item. LoadData overwrites each entry that has a
			// non-empty saved value.
			Ai_Use [i] = -1;
		}
		
		
		Ai_Goh = new int[21];
		for(var i = 0; i < Ai_Goh.Length; i++)
		{
			Ai_Goh [i] = -1;
		}

		Ai_Aka = new int[38];
		for (var i = 0; i < Ai_Aka.Length; i++)
		{
			Ai_Aka[i] = -1;
		}
		
		
		b_answer1 = false;
		b_answer2 = false;
		b_answer3 = false;
		b_answer4 = false;
		b_answer5 = false;
		
		i_TimeCra = 0;
		i_TimeCrad = 0;
		i_TimeExp = 0;
		i_TimeFev = 0;
		i_TimeFevd = 0;
		
		// SettingsETC must run before LoadData, because TimeCalc and later lookups rely on these
		// tables, and the max-food and food-level defaults below must also be in place before a
		// load replaces them.
		SettingsETC();
		
		i_MAXESA = 5;
		
		i_ESAVLV = 1;

		// Stores the ticks of this moment minus 24 hours, so s_TimeAd starts out a full day in the
		// past.
		s_TimeAd = (System.DateTime.Now - new System.TimeSpan(24, 0, 0)).Ticks.ToString();

		// The load happens last so the saved values overwrite the defaults above. LoadData
		// finishes with TimeCalc, which applies the time spent away.
		if (DataCheck()) LoadData();

		// Zeroed after the load because i_ShowAD is never saved, so it counts only the seconds of
		// the current session.
		i_ShowAD = 0;
	}

	private void TESTFUNC()
	{
		//TEST関連データ
		t_name = "よし子";
		
		i_level = 8;
		i_chara = 1;
		b_happy = false;
		
		f_weight = 0.0f;
		
		i_ExcPoint = 0;
		
		i_dispEsa = 5;
		
		Ab_Esa[0] = true;
		Ab_Exercise[0] = true;
		
		Ai_Use[0] = 2;
		Ai_Use[3] = 2;
		Ai_Use[2] = 2;
		
		for(var i =0;i<Ai_Goh.Length;i++)
		{
			Ai_Goh[i] = -1;
		}
		
		Ab_Aka_c[0] = true;
		Ab_Aka_c[1] = true;
		Ab_Aka_c[2] = true;
		
		Ai_Aka[0] = 2;
		Ai_Aka[1] = 2;
		Ai_Aka[2] = 2;
		
		NowDateTime = System.DateTime.Now;
		l_NowTime = NowDateTime.Ticks;
		s_TimeLastPlay = l_NowTime.ToString();
		PlayerPrefs.SetString("LAST",s_TimeLastPlay);
		
		SaveData();
	}

	/// <summary>
	/// Rebuilds every fixed table on each call. The food-side tables (Af_EsaWeight, Ai_EsaKVal,
	/// Ast_EsaName) and the exercise-side tables (Af_ExcWeight, Ai_ExcPoint, Ai_ExeKVal,
	/// Ast_ExeName) each have 10 entries, matching the 10 Ab_Esa and Ab_Exercise flags index for
	/// index.
	/// </summary>
	private void SettingsETC()
	{
		//赤太郎用
		Af_AkaWeight = new float[14];
		// There are 14 ascending values, one per level 0 to 13, and they are read through
		// getSetWeight.
		Af_AkaWeight[0] = 2;
		Af_AkaWeight[1] = 19;
		Af_AkaWeight[2] = 76;
		Af_AkaWeight[3] = 228;
		Af_AkaWeight[4] = 500;
		Af_AkaWeight[5] = 900;
		Af_AkaWeight[6] = 1625;
		Af_AkaWeight[7] = 2600;
		Af_AkaWeight[8] = 3900;
		Af_AkaWeight[9] = 5460;
		Af_AkaWeight[10] = 7080;
		Af_AkaWeight[11] = 8870;
		Af_AkaWeight[12] = 11100;
		Af_AkaWeight[13] = 14000;
		
		Af_ExcWeight = new float[10];
		Af_ExcWeight[0] = 1.5f;
		Af_ExcWeight[1] = 4.5f;
		Af_ExcWeight[2] = 13.5f;
		Af_ExcWeight[3] = 40f;
		Af_ExcWeight[4] = 81f;
		Af_ExcWeight[5] = 162f;
		Af_ExcWeight[6] = 300f;
		Af_ExcWeight[7] = 550f;
		Af_ExcWeight[8] = 780f;
		Af_ExcWeight[9] = 1000f;

		Ai_ExcPoint = new int[10];
		Ai_ExcPoint[0] = 300;
		Ai_ExcPoint[1] = 300;
		Ai_ExcPoint[2] = 600;
		Ai_ExcPoint[3] = 800;
		Ai_ExcPoint[4] = 1200;
		Ai_ExcPoint[5] = 1800;
		Ai_ExcPoint[6] = 2400;
		Ai_ExcPoint[7] = 3600;
		Ai_ExcPoint[8] = 5000;
		Ai_ExcPoint[9] = 10000;
		
		Af_EsaWeight = new float[10];
		Af_EsaWeight[0] = 0.2f;
		Af_EsaWeight[1] = 0.4f;
		Af_EsaWeight[2] = 0.8f;
		Af_EsaWeight[3] = 1.6f;
		Af_EsaWeight[4] = 3.2f;
		Af_EsaWeight[5] = 4.8f;
		Af_EsaWeight[6] = 7.2f;
		Af_EsaWeight[7] = 9.8f;
		Af_EsaWeight[8] = 13.6f;
		Af_EsaWeight[9] = 16.2f;
		
		//エサ表示用日数
		Ai_EsaVVal = new int[20];
		// This table has 20 ascending entries. Its index range is twice that of the 10-entry food
		// tables around it.
		Ai_EsaVVal[0] = 0;
		Ai_EsaVVal[1] = 800;
		Ai_EsaVVal[2] = 2000;
		Ai_EsaVVal[3] = 5000;
		Ai_EsaVVal[4] = 8000;
		Ai_EsaVVal[5] = 12000;
		Ai_EsaVVal[6] = 15000;
		Ai_EsaVVal[7] = 18000;
		Ai_EsaVVal[8] = 22000;
		Ai_EsaVVal[9] = 25000;
		Ai_EsaVVal[10] = 30000;
		Ai_EsaVVal[11] = 40000;
		Ai_EsaVVal[12] = 50000;
		Ai_EsaVVal[13] = 60000;
		Ai_EsaVVal[14] = 70000;
		Ai_EsaVVal[15] = 85000;
		Ai_EsaVVal[16] = 100000;
		Ai_EsaVVal[17] = 120000;
		Ai_EsaVVal[18] = 180000;
		Ai_EsaVVal[19] = 240000;
		
		Ai_EsaKVal = new int[10];
		Ai_EsaKVal[0] = 0;
		Ai_EsaKVal[1] = 1000;
		Ai_EsaKVal[2] = 9000;
		Ai_EsaKVal[3] = 18000;
		Ai_EsaKVal[4] = 35000;
		Ai_EsaKVal[5] = 80000;
		Ai_EsaKVal[6] = 150000;
		Ai_EsaKVal[7] = 280000;
		Ai_EsaKVal[8] = 500000;
		Ai_EsaKVal[9] = 700000;


		Ast_EsaName = new string[10];
		Ast_EsaName[0] = "こんぺいとう";
		Ast_EsaName[1] = "チョコレート";
		Ast_EsaName[2] = "ゼリービーンズ";
		Ast_EsaName[3] = "りんごうさぎ";
		Ast_EsaName[4] = "ソフトクリーム";
		Ast_EsaName[5] = "ドーナツ";
		Ast_EsaName[6] = "メロン";
		Ast_EsaName[7] = "パフェ";
		Ast_EsaName[8] = "サラミ";
		Ast_EsaName[9] = "ケーキ";

		
		Ai_ExeKVal = new int[10];
		Ai_ExeKVal[0] = 0;
		Ai_ExeKVal[1] = 3000;
		Ai_ExeKVal[2] = 12000;
		Ai_ExeKVal[3] = 28000;
		Ai_ExeKVal[4] = 60000;
		Ai_ExeKVal[5] = 120000;
		Ai_ExeKVal[6] = 220000;
		Ai_ExeKVal[7] = 420000;
		Ai_ExeKVal[8] = 620000;
		Ai_ExeKVal[9] = 900000;


		Ast_ExeName = new string[10];
		Ast_ExeName[0] = "散歩";
		Ast_ExeName[1] = "ストレッチ";
		Ast_ExeName[2] = "踏み台昇降";
		Ast_ExeName[3] = "縄跳び";
		Ast_ExeName[4] = "ボーリング";
		Ast_ExeName[5] = "ホットヨガ";
		Ast_ExeName[6] = "フットサル";
		Ast_ExeName[7] = "ボルダリング";
		Ast_ExeName[8] = "ハーフマラソン";
		Ast_ExeName[9] = "トライアスロン";
		
		
	}
	
	//設定値取得用
	public float getSetWeight(int i_level)
	{
		// There is no bounds check, so a level outside 0 to 13 throws IndexOutOfRangeException.
		return Af_AkaWeight[i_level];
	}
	
	//スプライト返し
	public Sprite getNowSprite()
	{
		// If i_chara is outside 0 to 3, sprite stays null and the indexing below throws
		// NullReferenceException, so callers must keep i_chara in that range.
		Sprite[] sprite = null;
		Sprite retSprite = null;
		
		switch(i_chara)
		{
		case 0:
			 sprite = As_Aka_c;
			break;
		case 1:
			 sprite = As_Aka_y;
			break;
		case 2:
			sprite = As_Aka_x;
			break;
		case 3:
			sprite = As_Aka_r;
			break;
		default:
			break;
		}
		
		//7まではスプライトが共通
		if(7 > i_level)
		{
			// Levels 0 to 6 index every character array directly, for example level 4 gives
			// element 4.
			retSprite = sprite[i_level];
		}else{
			//赤リーマンは共通
			if(i_chara == 0) retSprite = sprite[i_level];
			else{
				//その他種類はレベル+7個のスプライトを持つ
				retSprite = sprite[i_level - 8];
				//そして、喜びフラグの有無で喜びスプライトへ
				if(11 < i_level)
				{
					// For the non-zero characters, levels 8 and above start at element i_level-8.
					// Above level 11 the happy flag picks between two slots: at level 12, happy
					// reads element 4 and not happy reads element 12-5 = 7. Level 11 always reads
					// element 3.
					if(b_happy) retSprite = sprite[i_level - 8];
					else retSprite = sprite[i_level - (3+2)];	//レベル12まではそうなってる(+2はレベル内容被ってるから調整)
				}
			}
		}

		
		Debug.Log(retSprite);
		
		return retSprite;
	}
	
	//前起動から値を計算する
	private void TimeCalc()
	{
		// The stored "LAST" value is read fresh from PlayerPrefs here, so the gap is measured
		// against the last SaveData, not against the field's previous contents.
		s_TimeLastPlay = string.Empty;
		NowDateTime = System.DateTime.Now;
		
		long time = 0;
		
		//直前のタイムを求める
		s_TimeLastPlay = PlayerPrefs.GetString("LAST");
		if(s_TimeLastPlay != string.Empty)
		{
			l_LastTime = System.Convert.ToInt64(s_TimeLastPlay);
			l_NowTime = NowDateTime.Ticks;
			
		}else
		{
			// With no saved timestamp, both values equal now and the elapsed time comes out as 0.
			l_LastTime = NowDateTime.Ticks;
			l_NowTime = NowDateTime.Ticks;
		}
		
		//秒単位経過判定
		//起動前準備タイム
		time = (l_NowTime - l_LastTime) / 10000000;
	
		// The ticks difference divided by 10,000,000 gives whole seconds. A gap over 3601 seconds
		// sets b_haisuiko directly. A shorter gap is added to i_TimeFev, and the flag is raised
		// only if that running total passes 3601.
		if(3601 < (int)time)
		{
			SingletonMonoBehaviour<EventManager>.Instance.b_haisuiko = true;
		}else{
			i_TimeFev += (int)time;
			if(i_TimeFev > 3601){
				SingletonMonoBehaviour<EventManager>.Instance.b_haisuiko = true;
			}
		}
		
		
		//広告用
		i_FevAD += (int)time;
		i_TimeLvAd += (int)time;
		
		//***********************************
		//運動中でないかつ運動ポイント 3 以下
		//運動を終えた場合
		if(3600 < (int)time)
		{
			//リセット
			i_ExcPoint += (int)time / 3600;
			// A long gap grants one point per full hour and takes the leftover seconds off the
			// countdown. For example, 4000 s with a countdown of 1200 gives +1 point and a
			// countdown of 800. The result is then capped at 3 points with the countdown at 0.
			i_TimeExp -= (int)time % 3600;
			if(i_TimeExp <= 0){
				i_ExcPoint += 1;
				i_TimeExp += 3600;
			}
			if(i_ExcPoint >= 3){
				i_ExcPoint = 3;
				i_TimeExp = 0;
			}
		
		}else{
		//そうでない場合
			//現在運動カウンタを減らしてく
			i_TimeExp -= (int)time;
			
			//1Fで3600消費するかもしれないから
			if(i_TimeExp <= 0){
					// A short gap can still cross zero. For example, a countdown of 100 with 300 s
					// away becomes -200, which grants one point and leaves 3400. At the cap, 3
					// points with countdown 0 after 5 s reach 4, then clamp back to 3 and 0.
					i_ExcPoint += 1;
					i_TimeExp += 3600;
					if(i_ExcPoint >= 3)
					{
						i_ExcPoint = 3;
						i_TimeExp = 0;
					}
			}			
		}
		//***********************************
		
		//表示エサの数を増やす
		int i_AddSum = (int)time / 3;
		
		//エサ
		i_dispEsa += i_AddSum;
		// Elapsed seconds divided by 3 are added to the visible food count. For example, 10 s adds
		// 3, and 7200 s adds 2400, which is then clipped to i_MAXESA.
		if(i_dispEsa > i_MAXESA)
		{
			i_dispEsa = i_MAXESA;
		}
	}
	
	//計算&カウントダウン用
	private void TimeUpdate()
	{
		// NowDateTime is refreshed here every frame, and FirstTimeCheck compares against this
		// field rather than reading the clock itself.
		NowDateTime = System.DateTime.Now;
		l_NowTime = NowDateTime.Ticks;
		
		
		//1秒ごとに処理
		
		l_NowSecond = l_NowTime / 10000000;
		
		// The block runs once each time the whole-second value changes. Each change adds exactly
		// one tick, however many seconds passed between frames.
		if(l_NowSecond != l_LastSecond)
		{
			//エサ再生用
			if(b_roomin && Application.loadedLevelName != "RoomScene"){
				i_esaRebirthTime ++;
			}else{
				i_esaRebirthTime = 0;
			}
			
			//***********************************
			//経過時間減らし計算系
			//広告用
			i_ShowAD ++;
			i_TimeLvAd ++;
			// The fever ad counter pauses while its ad is already pending. Once it reaches 7200 s
			// and the ad manager reports FINISH, the ad is flagged to show.
			if(!SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow)i_FevAD ++;
			
			if(i_FevAD >= 7200 && SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH)
			{
				SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow = true;
			}
			
			// The time-stop flag pauses only the exercise, fever and crash counters. The ad
			// counters and the food rebirth counter above keep running.
			if(b_timestop)
			{
			
			}else{
				//***********************************
				//運動中でないかつ運動ポイント 3 以下
				if(i_ExcPoint >= 3)
				{
					//ポイントが溜まっているなら、消費タイムはリセット
					i_TimeExp = 3600;
				}else{
					//溜まってないなら消費時間を減らす
					i_TimeExp--;
					//時間経過で運動P回復
					if(i_TimeExp <= 0)
					{
						// Points only rise while below 3, and at 3 the countdown is held at 3600,
						// so spending a point restarts a full hour. TimeUpdate alone never raises
						// the count past 3.
						i_ExcPoint++;
						//time系は再セット
						i_TimeExp = 3600;
					}
				}
				
				//***********************************

				//計算によるカウントアップ
				if(SingletonMonoBehaviour<EventManager>.Instance.b_fever)i_TimeFevd ++;
				else i_TimeFev ++;
				
				// Both flags live in EventManager, so that singleton must exist while this runs.
				if(SingletonMonoBehaviour<EventManager>.Instance.b_crashed) i_TimeCrad ++;
				
				//30分で爆発
				if(!SingletonMonoBehaviour<EventManager>.Instance.b_cra100)
				{
					i_TimeCra ++;
					if(i_TimeCra >= 1800)
					{
						SingletonMonoBehaviour<EventManager>.Instance.b_cra100 = true;
						i_TimeCra = 0;
					}
				}

				//***********************************
			}
			l_LastSecond = l_NowSecond;
		}
	}
	
	
	/// <summary>
	/// Unity calls this every frame, but TimeUpdate limits the real work to once per second.
	/// </summary>
	private void Update()
	{
		if(!b_start)return;
		
		TimeUpdate();

	}

	//アプリがポーズになったとき
	void OnApplicationPause(bool pauseStatus)
	{
		// On pause, data is saved only in RoomScene. On resume, the reload in RoomScene passes
		// through TimeCalc, so the time spent in the background is credited, and EsaReBirth then
		// runs on the restored state.
		if(pauseStatus)
		{
			//セーブ
			if(Application.loadedLevelName == "RoomScene")	SaveData();
		}else{
			//ロード-->Startだとポーズを認識できずにオーバーレイしてしまう
			if(DataCheck() && Application.loadedLevelName == "RoomScene") {LoadData();SingletonMonoBehaviour<EventManager>.Instance.EsaReBirth();}
			
			//インタースティ
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// No interstitial is shown while a purchase menu or purchase button is on screen.
				if(GameObject.Find("BuyMenuBack") != null)
				{
					return ;
				}
				//**********************
				//ショップの購入告知に反応してしまうので
				if(GameObject.Find("ExeBuyBtn") != null)
				{
					return;
				}
				
				// A resume after sharing never shows an ad. If the touch layer is 0, quests are
				// checked and the share flag is cleared. Otherwise the flag stays set for a later
				// resume.
				if(SingletonMonoBehaviour<EventManager>.Instance.b_share)
				{
					//シェア終了
					if(SingletonMonoBehaviour<TouchManager>.Instance.i_Layer == 0)
					{
						SingletonMonoBehaviour<QuestManager>.Instance.checkQuest ();
						SingletonMonoBehaviour<EventManager>.Instance.b_share = false;
					}
					return;
				}
				//*******************
				
				ShowInter();
			}
		}
	}
	
	/// <summary>
	/// Shows an interstitial only when running on Android.
	/// </summary>
	public void GoodAdShow_PIC()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Application.platform == RuntimePlatform.Android)NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
		}
	}
	
	public void ShowInter_lib()
	{
		Debug.Log("AD SHOW");
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Application.loadedLevelName != "RoomScene")
			{
				
				// Shows an ad only outside RoomScene. Random.Range(0,8) yields 0 to 7. Case 0
				// shows on both platforms, and cases 1 and 2 show on Android only, so the chance
				// is 3 in 8 on Android and 1 in 8 on iOS.
				int a = UnityEngine.Random.Range(0,8);
				
				switch(a)
				{
					case 0:
						NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
						break;
					case 1:
						if(Application.platform == RuntimePlatform.Android)NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
						break;
					case 2:
						if(Application.platform == RuntimePlatform.Android)NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
						break;
					default:
						break;
				}
			}
			
			Debug.Log("AD SHOWED");
			
		}
	}
	
	public void ShowInter()
	{
		Debug.Log("AD SHOW");
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Application.loadedLevelName == "RoomScene")
			{
				
				// Shows an ad only inside RoomScene. Range(0,4) yields 0 to 3, giving a 3 in 4
				// chance on Android and 1 in 4 on iOS.
				int a = UnityEngine.Random.Range(0,4);
				
				switch(a)
				{
					case 0:
						NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
						break;
					case 1:
						if(Application.platform == RuntimePlatform.Android)NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
						break;
					case 2:
						if(Application.platform == RuntimePlatform.Android)NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
						break;
					default:
						break;
				}
			}
			
			Debug.Log("AD SHOWED");
		}
	}

	//データ読み込みの準備
	public bool DataCheck()
	{
		
		//データ消失時
		if(PlayerPrefs.GetString("LAST") != string.Empty)
		{
			// PlayerPrefs.GetString returns an empty string for a missing key, so this is true
			// once any SaveData has written "LAST".
			return true;
		}
		return false;        
	}
	
	/// <summary>
	/// Bools are stored as "True"/"False" through string concatenation, and arrays as each element
	/// followed by a comma. For example, an 8-flag array becomes 8 values plus a trailing comma, so
	/// Split later yields 9 parts, and LoadData checks for that.
	/// </summary>
	public void SaveData()
	{
		//基礎ステ
		PlayerPrefs.SetInt("Chara",i_chara);
		PlayerPrefs.SetInt("Level",i_level);
		str_Save = b_happy + string.Empty;
		PlayerPrefs.SetString("HappyFlg",str_Save);
		PlayerPrefs.SetInt("Point",i_point);
		
		PlayerPrefs.SetInt("ExePoint",i_ExcPoint);
		
		PlayerPrefs.SetString("f_Weight",f_weight + string.Empty);
		
		PlayerPrefs.SetInt("TimeCrash",i_TimeCra);
		PlayerPrefs.SetInt("TimeCrashed",i_TimeCrad);
		PlayerPrefs.SetInt("TimeFever",i_TimeFev);
		PlayerPrefs.SetInt("TimeFevered",i_TimeFevd);
		PlayerPrefs.SetInt("TimeExercise",i_TimeExp);
		
		PlayerPrefs.SetString("NAME",t_name);
		
		
		str_Save = string.Empty;
		for (var i=0;i<Ab_Aka_c.Length;i++)
		{
			str_Save = str_Save + Ab_Aka_c[i] +  ",";
		}
		PlayerPrefs.SetString("Akatarou",str_Save);
		
		str_Save = string.Empty;
		for (var i=0;i<Ab_Aka_y.Length;i++)
		{
			str_Save = str_Save + Ab_Aka_y[i] + ",";
		}
		PlayerPrefs.SetString("Yuto",str_Save);
		
		str_Save = string.Empty;
		for (var i=0;i<Ab_Aka_x.Length;i++)
		{
			str_Save = str_Save + Ab_Aka_x[i] + ",";
		}
		PlayerPrefs.SetString("Kai",str_Save);
		
		str_Save = string.Empty;
		for (var i=0;i<Ab_Aka_r.Length;i++)
		{
			str_Save = str_Save + Ab_Aka_r[i] + ",";
		}
		PlayerPrefs.SetString("Raw",str_Save);
		
		str_Save = string.Empty;
		for (var i=0;i<Ab_Esa.Length;i++)
		{
			str_Save = str_Save + Ab_Esa[i] + ",";
		}
		PlayerPrefs.SetString("Esa",str_Save);
		
		str_Save = string.Empty;
		for (var i=0;i<Ab_Exercise.Length;i++)
		{
			str_Save = str_Save + Ab_Exercise[i] + ",";
		}
		PlayerPrefs.SetString("Exercise",str_Save);
		
		PlayerPrefs.SetInt("EsaLV",i_ESAVLV);
		PlayerPrefs.SetInt("EsaMAX",i_MAXESA);
		
		NowDateTime = System.DateTime.Now;
		l_NowTime = NowDateTime.Ticks;
		// "LAST" is stamped with the current ticks during every save, and TimeCalc measures the
		// offline gap from this value.
		s_TimeLastPlay = l_NowTime.ToString();
		PlayerPrefs.SetString("LAST",s_TimeLastPlay);
		
		str_Save = string.Empty;
		//例では配列代入なんでforで
		for (var i = 0;i<Ai_Use.Length;i++)
		{
			str_Save = str_Save + Ai_Use[i] + ",";
		}
		PlayerPrefs.SetString("Usemono",str_Save);
		
		str_Save = string.Empty;
		//例では配列代入なんでforで
		for (var i = 0;i<Ai_Goh.Length;i++)
		{
			str_Save = str_Save + Ai_Goh[i] + ",";
		}
		PlayerPrefs.SetString("Gohoubi",str_Save);
		
		PlayerPrefs.SetString("ANS1",b_answer1 + string.Empty);
		PlayerPrefs.SetString("ANS2",b_answer2 + string.Empty);
		PlayerPrefs.SetString("ANS3",b_answer3 + string.Empty);
		PlayerPrefs.SetString("ANS4",b_answer4 + string.Empty);
		PlayerPrefs.SetString("ANS5",b_answer5 + string.Empty);
		
		PlayerPrefs.SetInt("QAKA",i_akaTap);
		PlayerPrefs.SetInt("QESA",i_esaGet);
		PlayerPrefs.SetInt("QEXE",i_exeCnt);
		PlayerPrefs.SetString("QREV",b_review + string.Empty);
		PlayerPrefs.SetString("QTWE",b_tweet + string.Empty);
		
		PlayerPrefs.SetInt("PPOINT",i_PlusPoint);
		PlayerPrefs.SetInt("LPOINT",i_LoginAP);
		PlayerPrefs.SetInt("UPOINT",i_UseAP);
		
		PlayerPrefs.SetString("B_FIRST",b_FirstTime + string.Empty);
		
		PlayerPrefs.SetString("B_SUKA",b_SukaFirst + string.Empty);
		
		str_Save = string.Empty;
		for(var i=0;i<Ai_Aka.Length;i++)
		{
			str_Save = str_Save + Ai_Aka[i] + ",";
		}
		PlayerPrefs.SetString("LibAka",str_Save);
		
		//ここで見えてるエサの数ひっぱってこよう(再配置)
		if(Application.loadedLevelName == "RoomScene")
		{
			// Outside RoomScene "DISPESA" is not rewritten, so the previously saved count stays.
			// Inside RoomScene it is taken from the number of objects tagged Esa.
			SingletonMonoBehaviour<DataManager>.Instance.i_dispEsa = GameObject.FindGameObjectsWithTag("Esa").Length;
			
			PlayerPrefs.SetInt("DISPESA",i_dispEsa);
		}
		
		PlayerPrefs.SetString("NAMED",b_named + string.Empty);
		PlayerPrefs.SetString("MISSION",b_MissionFirst + string.Empty);
		
		PlayerPrefs.SetInt("FEVAD",i_FevAD);
		PlayerPrefs.SetInt("FEVLVAD",i_TimeLvAd);
		// This save value lives in EventManager rather than here, so EventManager must exist when
		// saving and loading.
		PlayerPrefs.SetString("LVTW2",SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet2 + string.Empty);
	}
	
	/// <summary>
	/// The arrays must already be allocated by Inithialize, because every list is checked against
	/// their lengths. GetInt returns 0 for missing keys. A bool key that is not exactly "True" or
	/// "False" is skipped and its field keeps its current value.
	/// </summary>
	public void LoadData()
	{
		//基礎ステ
		i_chara = PlayerPrefs.GetInt("Chara");
		i_level = PlayerPrefs.GetInt("Level");
		if(PlayerPrefs.GetString("HappyFlg") == "True" || PlayerPrefs.GetString("HappyFlg") == "False"){
			b_happy = bool.Parse(PlayerPrefs.GetString("HappyFlg"));
		}else{
			Debug.Log("OOPS!");
		}
		i_point = PlayerPrefs.GetInt("Point");
		i_ExcPoint = PlayerPrefs.GetInt("ExePoint");
		
		if(PlayerPrefs.GetString("f_Weight") != string.Empty){
			f_weight = float.Parse(PlayerPrefs.GetString("f_Weight"));
		}else{
			Debug.Log("OOPS!");
		}
		
		t_name = PlayerPrefs.GetString("NAME");
		
		i_TimeCra = PlayerPrefs.GetInt("TimeCrash");
		i_TimeCrad = PlayerPrefs.GetInt("TimeCrashed");
		i_TimeFev = PlayerPrefs.GetInt("TimeFever");
		i_TimeFevd = PlayerPrefs.GetInt("TimeFevered");
		i_TimeExp = PlayerPrefs.GetInt("TimeExercise");
		
		//赤タロー結果反映
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("Akatarou");
		
		//結果は","で分かれてるので分ける
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		
		// A saved list is applied only when its part count minus the trailing empty part equals
		// the array length. Otherwise the whole array keeps the defaults from Inithialize.
		if(Astr_Load.Length-1 == Ab_Aka_c.Length)
		{
			for(var i = 0;i<Ab_Aka_c.Length;i++)
			{
				if(Astr_Load[i] == "True" || Astr_Load[i] == "False"){
					Ab_Aka_c[i] = bool.Parse(Astr_Load[i]);
				}else{
					Debug.Log("OOPS!");
				}
			}
		}else{
			Debug.Log("OOPS!");
		}
		
		//赤ユウト結果反映
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("Yuto");
		
		//結果は","で分かれてるので分ける
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		if(Astr_Load.Length-1 == Ab_Aka_y.Length)
		{
			for(var i = 0;i<Ab_Aka_y.Length;i++)
			{
				if(Astr_Load[i] == "True" || Astr_Load[i] == "False"){
					Ab_Aka_y[i] = bool.Parse(Astr_Load[i]);
				}else{
					Debug.Log("OOPS!");
				}
			}
		}else{
			Debug.Log("OOPS!");
		}
		
		//赤カイ結果反映
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("Kai");
		
		//結果は","で分かれてるので分ける
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		
		if(Astr_Load.Length-1 == Ab_Aka_x.Length)
		{
			for(var i = 0;i<Ab_Aka_x.Length;i++)
			{
				if(Astr_Load[i] == "True" || Astr_Load[i] == "False"){
					Ab_Aka_x[i] = bool.Parse(Astr_Load[i]);
				}else{
					Debug.Log("OOPS!");
				}
			}
		}else{
			Debug.Log("OOPS!");
		}
		
		//赤シオ結果反映
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("Raw");
		
		//結果は","で分かれてるので分ける
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		
		if(Astr_Load.Length-1 == Ab_Aka_r.Length)
		{
			for(var i = 0;i<Ab_Aka_r.Length;i++)
			{
				if(Astr_Load[i] == "True" || Astr_Load[i] == "False"){
					Ab_Aka_r[i] = bool.Parse(Astr_Load[i]);
				}else{
					Debug.Log("OOPS!");
				}
			}
		}else{
			Debug.Log("OOPS!");
		}
		
		//エサ反映
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("Esa");
		
		//結果は","で分かれてるので分ける
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		
		if(Astr_Load.Length-1 == Ab_Esa.Length)
		{
			for(var i = 0;i<Ab_Esa.Length;i++)
			{
				if(Astr_Load[i] == "True" || Astr_Load[i] == "False"){
					Ab_Esa[i] = bool.Parse(Astr_Load[i]);
				}else{
					Debug.Log("OOPS!");
				}
			}
		}else{
			Debug.Log("OOPS!");
		}
		//運動反映
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("Exercise");
		
		//結果は","で分かれてるので分ける
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		
		if(Astr_Load.Length-1 == Ab_Exercise.Length)
		{
			for(var i = 0;i<Ab_Exercise.Length;i++)
			{
				if(Astr_Load[i] == "True" || Astr_Load[i] == "False"){
					Ab_Exercise[i] = bool.Parse(Astr_Load[i]);
				}else{
					Debug.Log("OOPS!");
				}
			}
		}else{
			Debug.Log("OOPS!");
		}
		
		i_ESAVLV = PlayerPrefs.GetInt("EsaLV");
		i_MAXESA = PlayerPrefs.GetInt("EsaMAX");
		
		s_TimeLastPlay = PlayerPrefs.GetString("LAST");
		
		
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("Usemono");
		
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		
		if(Astr_Load.Length - 1 == Ai_Use.Length)
		{
			for(var i = 0;i<Ai_Use.Length;i++)
			{
				// Empty entries are skipped, but int.Parse still throws on any non-numeric text.
				if(Astr_Load[i] != string.Empty){
					Ai_Use[i] = int.Parse(Astr_Load[i]);
				}else{
					Debug.Log("OOPS!");
				}
			}
		}else{
			Debug.Log("OOPS!");
		}
		
		
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("Gohoubi");
		
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		if(Astr_Load.Length- 1==Ai_Goh.Length){
			for(var i = 0;i<Ai_Goh.Length;i++)
			{
				if(Astr_Load[i] != string.Empty){
					Ai_Goh[i] = int.Parse(Astr_Load[i]);
				}else{
					Debug.Log("OOPS!");
				}
			}
		}else{
			Debug.Log("OOPS!");
		}
		
		if(PlayerPrefs.GetString("ANS1") == "True" || PlayerPrefs.GetString("ANS1") == "False"){
			b_answer1 = bool.Parse(PlayerPrefs.GetString("ANS1"));
		}else{
			Debug.Log("OOPS!");
		}
		if(PlayerPrefs.GetString("ANS2") == "True" || PlayerPrefs.GetString("ANS2") == "False"){
			b_answer2 = bool.Parse(PlayerPrefs.GetString("ANS2"));
		}else{
			Debug.Log("OOPS!");
		}
		if(PlayerPrefs.GetString("ANS3") == "True" || PlayerPrefs.GetString("ANS3") == "False"){
			b_answer3 = bool.Parse(PlayerPrefs.GetString("ANS3"));
		}else{
			Debug.Log("OOPS!");
		}
		if(PlayerPrefs.GetString("ANS4") == "True" || PlayerPrefs.GetString("ANS4") == "False"){
			b_answer4 = bool.Parse(PlayerPrefs.GetString("ANS4"));
		}else{
			Debug.Log("OOPS!");
		}
		if(PlayerPrefs.GetString("ANS5") == "True" || PlayerPrefs.GetString("ANS5") == "False"){
			b_answer5 = bool.Parse(PlayerPrefs.GetString("ANS5"));
		}else{
			Debug.Log("OOPS!");
		}
		
		i_akaTap = PlayerPrefs.GetInt("QAKA");
		i_esaGet = PlayerPrefs.GetInt("QESA");
		i_exeCnt = PlayerPrefs.GetInt("QEXE");

		if(PlayerPrefs.GetString("QREV") == "True" || PlayerPrefs.GetString("QREV") == "False"){
			b_review = bool.Parse(PlayerPrefs.GetString("QREV"));
		}else{
			Debug.Log("OOPS!");
		}
		if(PlayerPrefs.GetString("QTWE") == "True" || PlayerPrefs.GetString("QTWE") == "False"){
			b_tweet = bool.Parse(PlayerPrefs.GetString("QTWE"));
		}else{
			Debug.Log("OOPS!");
		}
		
		// The restored count is the baseline to which TimeCalc then adds the offline food.
		i_dispEsa = PlayerPrefs.GetInt("DISPESA");
		
		i_PlusPoint = PlayerPrefs.GetInt("PPOINT");
		
		i_LoginAP = PlayerPrefs.GetInt("LPOINT");
		i_UseAP = PlayerPrefs.GetInt("UPOINT");
		
		if(PlayerPrefs.GetString("B_FIRST") == "True" || PlayerPrefs.GetString("B_FIRST") == "False"){
			b_FirstTime = bool.Parse(PlayerPrefs.GetString("B_FIRST"));
		}else{
			Debug.Log("OOPS!");
		}
		
		if(PlayerPrefs.GetString("B_SUKA") == "True" || PlayerPrefs.GetString("B_SUKA") == "False"){
			b_SukaFirst = bool.Parse(PlayerPrefs.GetString("B_SUKA"));
		}else{
			Debug.Log("OOPS!");
		}
		
		str_Load = string.Empty;
		str_Load = PlayerPrefs.GetString("LibAka");
		
		Astr_Load = str_Load.Split(new string[] {","},System.StringSplitOptions.None);
		if(Astr_Load.Length-1 == Ai_Aka.Length)
		{
			for (var i = 0;i<Ai_Aka.Length;i++)
			{
				if(Astr_Load[i] != string.Empty)
				{
					Ai_Aka[i] = int.Parse(Astr_Load[i]);
				}else	Debug.Log("OOPS!");
			}
			
		}else Debug.Log("OOPS!");
		
		if(PlayerPrefs.GetString("NAMED") == "True" || PlayerPrefs.GetString("NAMED") == "False"){
			b_named = bool.Parse(PlayerPrefs.GetString("NAMED"));
		}else{
			Debug.Log("OOPS!");
		}
		
		if(PlayerPrefs.GetString("MISSION") == "True" || PlayerPrefs.GetString("MISSION") == "False"){
			b_MissionFirst = bool.Parse(PlayerPrefs.GetString("MISSION"));
		}else{
			Debug.Log("OOPS!");
		}
		
		i_FevAD = PlayerPrefs.GetInt("FEVAD");
		
		i_TimeLvAd = PlayerPrefs.GetInt("FEVLVAD");
		
		if(PlayerPrefs.GetString("LVTW2") == "True" || PlayerPrefs.GetString("LVTW2") == "False"){
			SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet2 = bool.Parse(PlayerPrefs.GetString("LVTW2"));
		}else{
			Debug.Log ("OOPS!");
		}

		// TimeCalc runs last so the offline gap is applied on top of the restored counters rather
		// than being overwritten by them.
		TimeCalc();
	}
	
	/// <summary>
	/// On the first call ever, FirstTimeCheck stores now under "FIRST", clears b_FirstTime and
	/// returns. Later calls work out the next 5:00 after the stored time and compare it with
	/// NowDateTime, which must already be refreshed by TimeUpdate, TimeCalc or SaveData.
	/// </summary>
	public void FirstTimeCheck()
	{
		
		s_TimeFirstPlay = PlayerPrefs.GetString("FIRST");
		
		System.DateTime now = System.DateTime.Now;
		
		
		if(s_TimeFirstPlay == string.Empty)
		{
			s_TimeFirstPlay = now.Ticks.ToString();
			PlayerPrefs.SetString("FIRST",s_TimeFirstPlay);
			SingletonMonoBehaviour<DataManager>.Instance.b_FirstTime = false;
			return;
		}
		
		l_FirstTime = System.Convert.ToInt64(s_TimeFirstPlay);
		
		System.DateTime t_target = new System.DateTime(l_FirstTime);
		System.TimeSpan t_aday = new System.TimeSpan(24,00,00); //24h*1day
		// A stored time before 5:00 uses 5:00:01 of the same day as the boundary, and any other
		// time uses 5:00 the next day. For example, stored at 22:00, a check at 4:00 the next day
		// is false, while one at 6:00 is true.
		if(t_target.Hour < 5) t_aday = new System.TimeSpan(00,00,1);
		
		System.DateTime targetTime = new System.DateTime(t_target.Year,t_target.Month,t_target.Day,5,0,0);
		Debug.Log(targetTime + t_aday + "<>" + NowDateTime);
		if((targetTime + t_aday) <= NowDateTime)
		{
			// Storing today's 5:00 makes the next boundary tomorrow at 5:00, so b_FirstTime turns
			// true at most once per day boundary.
			s_TimeFirstPlay = new System.DateTime(System.DateTime.Now.Year,System.DateTime.Now.Month,System.DateTime.Now.Day,5,0,0).Ticks.ToString();
			PlayerPrefs.SetString("FIRST",s_TimeFirstPlay);
			SingletonMonoBehaviour<DataManager>.Instance.b_FirstTime = true;
			Debug.Log("::::::::::today's first play");
		}else{
			Debug.Log("::::::::::::::::::::::::::no first 2");
		}
	}
	
}
