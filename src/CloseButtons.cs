/*
 * Handles close, share, naming and scene-return buttons for sub-windows; each public method is a
 * button callback that restores or tears down UI state through the DataManager, EventManager,
 * UIManager, TouchManager and FadeManager singletons. Sharing runs ShowSelectShareWin first.
 * SharePrepare then picks a sprite and a name index and starts the Tweet coroutine, which dims the
 * sibling buttons, posts to Twitter or Line through SocialConnector and restores them. Windows are
 * looked up by given names such as "ConfirmMenu", "BuyMenuBack" and "NameInputBack", or torn down
 * by the "ZoomObj" tag, so renaming or retagging a prefab breaks these lookups. CloseBuyConfirm
 * turns pending store item counts into points and saves them.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// サブウィンドウ用・シーン別デフォルトなどで使う
/// </summary>

public class CloseButtons : MonoBehaviour {

	/// <summary>
	/// ShowSelectShareWin instantiates this prefab and also reads its RectTransform local position,
	/// so it must be a UI object.
	/// </summary>
	public GameObject g_shareSltWin = null;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Despite the name, nothing is closed here; it only opens the share-choice window beside this
	/// button.
	/// </summary>
	public void CloseLvTweetWin() {
		ShowSelectShareWin ();
	}

	//share選択ウィンドウ
	private void ShowSelectShareWin() {
		//メニューバックを親名前をつくる
		GameObject g_sltWindow = Instantiate(g_shareSltWin, Vector3.zero, Quaternion.identity) as GameObject;

		//親の位置を子のローカルポジションゼロに
		Tools.setPapa(g_sltWindow, gameObject.transform.parent.gameObject);

		//正しい位置にセットする
		Tools.setLocalPosition(g_sltWindow, g_shareSltWin.GetComponent<RectTransform>().localPosition);

		//スケールをゼロにする
		Tools.setLocalScale(g_sltWindow, Vector3.zero);

		//命名
		g_sltWindow.name = "ConfirmMenu";

		//親の子を順番に見ていくよ
		foreach (Transform tran in transform.parent)
		{
			//もし親の子供が、ボタンコンポーネントを持っていたら
			if (tran.GetComponent<UnityEngine.UI.Button>() != null)
			{
				// Every Button among the parent's children, this one included, is disabled so the
				// window underneath cannot be pressed while the choice window is up.
				tran.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}
	}

	/// <summary>
	/// つぶやきの準備
	/// </summary>
	public void SharePrepare(bool b_tweet) {
	
		//垢太郎のレベル、絵によってTW用の画像を取得

		int i_level = 0;

		int i_chara = 0;
		bool b_happy = false;
		Sprite[] tweSp = null;
		Sprite tw_trgImage = null;
		int i_GstName = 0;

		//一応色々
		if (Application.loadedLevelName == "RoomScene") {
			// In RoomScene the character state comes from DataManager; any other scene reads the
			// entry selected in LibraryManager.
			i_level = SingletonMonoBehaviour<DataManager>.Instance.i_level;
			i_chara = SingletonMonoBehaviour<DataManager> .Instance.i_chara;
			b_happy = SingletonMonoBehaviour<DataManager>.Instance.b_happy;
		} else {
			i_level = SingletonMonoBehaviour<LibraryManager> .Instance.i_level;

			//個体図鑑は15以上は3つ減らす！
			if (i_level > 14) {
				// Library levels above 14 are shifted down by 3 (16 becomes 13) before the sprite
				// and name arithmetic below, which is shared with the RoomScene values.
				i_level -= 3;
			}
			i_chara = SingletonMonoBehaviour<LibraryManager>.Instance.i_chara;
			b_happy = SingletonMonoBehaviour<LibraryManager>.Instance.b_happy;
		}

		// Picks one of four sprite arrays for characters 0 to 3; any other value leaves tweSp
		// null.
		switch (i_chara) {
		case 0:
			tweSp = SingletonMonoBehaviour<LibraryManager> .Instance.As_Twe_c;
			break;
		case 1:
			tweSp = SingletonMonoBehaviour<LibraryManager> .Instance.As_Twe_y;
			break;
		case 2: 
			tweSp = SingletonMonoBehaviour<LibraryManager> .Instance.As_Twe_x;
			break;
		case 3: 
			tweSp = SingletonMonoBehaviour<LibraryManager> .Instance.As_Twe_r;
			break;
		}

		//垢太郎の絵の添え字（out.areaで13以上は共通に変換）、
		if (i_level < 8) {
			// Sprite index: levels 0–7 map to themselves and 8–12 to level minus 8 (10 gives 2).
			// Above 12, the index is level minus 5 when happy or level minus 8 otherwise (14 gives
			// 9 or 6).
			tw_trgImage = tweSp [i_level];
		} else if (i_level > 12) {
			if (b_happy) {
				tw_trgImage = tweSp [i_level - 5];
			} else {
				tw_trgImage = tweSp [i_level - 8];
			}

			
		} else {
			tw_trgImage = tweSp [i_level - 8];
		}

		//キャラに応じてGstNameを足す（これ個体図鑑用！）
		switch (i_chara) {
		// The name index offsets characters 1, 2 and 3 by 0, 10 and 20, and adds 3 more at level
		// 12 or above when not happy. For example, character 2 at level 13, unhappy, gives 26.
		// Character 0 never gets the extra 3.
		case 0:
			i_GstName = i_level;
			break;
		case 1: 
			if (i_level < 12) {
				i_GstName = i_level;
			} else {
				i_GstName = i_level;
				if (!b_happy) {
					i_GstName = i_level + 3;
				}
			}
			break;
		case 2: 
			if (i_level < 12) {
				i_GstName = i_level + 10;
			} else {
				i_GstName = i_level + 10;
				if (!b_happy) {
					i_GstName = i_level + 10 + 3;
				}
			}
			break;
		case 3: 
			if (i_level < 12) {
				i_GstName = i_level + 20;
			} else {
				i_GstName = i_level + 20;
				if (!b_happy) {
					i_GstName = i_level + 20 + 3;
				}
			}
			break;
		}
		/* <summary>
		 * ツイート呼び出し
		 * </summary>
		 */
		Debug.Log(tw_trgImage);
		// Posting runs as a coroutine so it can pause between the PNG steps and poll for the file
		// across frames.
		StartCoroutine(Tweet (tw_trgImage, i_GstName,b_tweet));
	}

	/// <summary>
	/// Locks and dims the parent's children, posts either an image tweet or a Line text, then
	/// restores them. The Line path additionally closes the window and returns the room to normal
	/// play.
	/// </summary>
	IEnumerator Tweet (Sprite sp, int nameNo, bool b_tweet){

		//ボタンを使用不可にしていく
		foreach (Transform tran in transform.parent.transform)
		{
			//もし親の子供が、ボタンコンポーネントを持っていたら
			if (tran.GetComponent<UnityEngine.UI.Button>() != null)
			{
				tran.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}

		//Imageを暗色に変更
		foreach (Transform tran in transform.parent.transform)
		{
			//もし親の子供が、Imageコンポーネントを持っていたら
			if (tran.GetComponent<UnityEngine.UI.Image>() != null)
			{
				// Grey 0.5 marks the locked siblings; the same children are set back to white
				// after posting.
				tran.GetComponent<UnityEngine.UI.Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}

		//カーテンの色変更
		transform.parent.GetComponent<UnityEngine.UI.Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);

		// Only the Twitter path needs an image. The sprite's whole texture, not just its rect, is
		// written as tweet.png under persistentDataPath, with 0.2-second pauses between steps.
		if (b_tweet) {
			Texture2D tex = sp.texture;
			yield return new WaitForSeconds (0.2f);
			byte[] bytes = tex.EncodeToPNG();
			yield return new WaitForSeconds (0.2f);
			File.WriteAllBytes(Application.persistentDataPath + "/tweet.png", bytes);
			string imagePath = Application.persistentDataPath + "/tweet.png";
			yield return new WaitForSeconds (0.2f);

			// indicatorを表示する
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
			Handheld.StartActivityIndicator();

			long filesize = 0;

			// Waits frame by frame until the written file reports a nonzero length before posting,
			// with the activity indicator shown meanwhile.
			while (filesize == 0) {
				yield return null;
				System.IO.FileInfo fi = new System.IO.FileInfo (imagePath);
				if (fi != null) {
					filesize = fi.Length;
				}
			}

			// indicatorを非表示
			Handheld.StopActivityIndicator();
		}


		string str_line = "＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n┌(┌๑´o`๑)┐\n【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】\nダウンロードURL #垢プリ";
		string dl_URL = string.Empty;

		if (b_tweet) {
			// On Android the tweet path also sets DataManager.b_tweet; other platforms leave it
			// unchanged here.
			if (Application.platform == RuntimePlatform.Android) {
				dl_URL = "https://play.google.com/store/apps/details?id=com.chip.akapuri";
				SingletonMonoBehaviour<DataManager> .Instance.b_tweet = true;
			} else {
				dl_URL = "https://itunes.apple.com/jp/app/gounopurinsu-lianno-ren-ti/id1043824178?l=ja&ls=1&mt=8";
			}
			// The tweet text is makeTweetStr's sentence for the name index plus the store page
			// address and tag, with the saved tweet.png attached.
			SocialConnector.PostMessage (SocialConnector.ServiceType.Twitter, makeTweetStr (nameNo) + "\n【垢のプリンス〜恋の人体錬成〜】"+dl_URL+" \n#垢プリ", "http://app.example/ \n", Application.persistentDataPath + "/tweet.png");
		} else {
			if (Application.platform == RuntimePlatform.Android) {
				// On Android the Line text encodes line breaks as %0D%0A, while the other
				// platform's text keeps \n.
				str_line = "＿人人人人人人人人人＿%0D%0A＞どうも、きみの垢です＜%0D%0A￣Y^Y^Y^ Y^Y^Y^ Y^￣%0D%0A┌(┌๑´o`๑)┐%0D%0A【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】%0D%0A https://play.google.com/store/apps/details?id=com.chip.akapuri #垢プリ";
			} else {
				str_line = "＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n┌(┌๑´o`๑)┐\n【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】\n https://itunes.apple.com/jp/app/gounopurinsu-lianno-ren-ti/id1043824178?l=ja&ls=1&mt=8 #垢プリ";
			}
			SocialConnector.PostMessage (SocialConnector.ServiceType.Line, str_line, string.Empty, string.Empty);
		}


		//終了だお

		yield return null;

		//ボタンを使用可能にしていく
		foreach (Transform tran in transform.parent.transform)
		{
			//もし親の子供が、ボタンコンポーネントを持っていたら
			if (tran.GetComponent<UnityEngine.UI.Button>() != null)
			{
				tran.GetComponent<UnityEngine.UI.Button>().interactable = true;
			}
		}

		//Imageを変更
		foreach (Transform tran in transform.parent.transform)
		{
			//もし親の子供が、Imageコンポーネントを持っていたら
			if (tran.GetComponent<UnityEngine.UI.Image>() != null)
			{
				tran.GetComponent<UnityEngine.UI.Image>().color = Color.white;
			}
		}

		//カーテンの色変更
		transform.parent.GetComponent<UnityEngine.UI.Image>().color = Color.white;


		// b_share makes the next CloseSubWindow skip DataManager.ShowInter; CloseSubWindow clears
		// it again.
		SingletonMonoBehaviour<EventManager> .Instance.b_share = true;

		yield return null;

		//お試しレベルアップツイート表示切る
		if (!b_tweet) {
			// Only the Line path ends the flow here. It sets b_LvTweet2, restores touch and the
			// room buttons, unpauses, destroys this button's parent window and lifts the black
			// fade. The tweet path leaves that window open.
			SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet2 = true;
			//タッチ状態変更
			SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();

			//ボタンとアチーブタグを表示
			SingletonMonoBehaviour<UIManager> .Instance.DispRoomBtns(true);
			SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;

			//親Destroy
			Destroy(gameObject.transform.parent.gameObject);
			SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
			SingletonMonoBehaviour<DataManager> .Instance.b_tweet = true;

			//クエストのチェックやるよ（ラグ 体験用）
			SingletonMonoBehaviour<QuestManager>.Instance.checkQuest();

			yield break;
		}


	}

	/// <summary>
	/// The nameNo that SharePrepare computes indexes Ast_AkaName directly, so it must fall inside
	/// that array.
	/// </summary>
	string makeTweetStr(int i_name) {
		return "【私の垢を見よ】うちの垢太郎が「"+SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName[i_name]+"」になったよ！！";

	}


	/// <summary>
	/// NAMEについてのアレ
	/// </summary>
	public void NameDecisionBtnCtrl() {
		// NameInputBack's children and image are hidden rather than destroyed, so NameNGBtnCtrl
		// can bring the same input back.
		GameObject g_NameWin = GameObject.Find ("NameInputBack");

		//NameInputBackはテキストとボタンを非表示
		foreach (Transform tran in g_NameWin.transform)
		{
			tran.gameObject.SetActive(false);
		}

		//NameInputBackのImageを非表示に
		g_NameWin.GetComponent<UnityEngine.UI.Image>().enabled = false;

		//NameConfirmのパネル表示
		g_NameWin = GameObject.Find ("NameConfirmBack");
		g_NameWin.GetComponent<NameConfirmBackCtrl>().ChangeActive (true);
	}

	public void NameOKBtnCtrl() {
		//データに反映
		SingletonMonoBehaviour<DataManager>.Instance.b_named = true;

		// Accepting the name sets b_named first, then removes the whole window found as "NameWin".
		Destroy (GameObject.Find ("NameWin"));

	}
	/// <summary>
	/// Reverses NameDecisionBtnCtrl: reactivates the input children and image, then hides
	/// NameConfirmBack.
	/// </summary>
	public void NameNGBtnCtrl() {
		GameObject g_NameWin = GameObject.Find ("NameInputBack");

		//NameInputBackの子を表示に
		foreach (Transform tran in g_NameWin.transform)
		{
			tran.gameObject.SetActive(true);
		}

		//NameInputBackのImageを表示に
		g_NameWin.GetComponent<UnityEngine.UI.Image>().enabled = true;

		g_NameWin = GameObject.Find ("NameConfirmBack");
		g_NameWin.GetComponent<NameConfirmBackCtrl>().ChangeActive (false);
	}


	/// <summary>
	/// サブウィンドの閉じるボタン
	/// </summary>
	public void CloseSubWindow() {
		//クリアボタンの閉じるボタンの場合

		if (SingletonMonoBehaviour<EventManager> .Instance.b_LvTweet2) {
			
			// While b_LvTweet2 is set, this branch only lifts the black fade and the interstitial
			// is not shown.
			SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
		}
		//ConfirmMenu以外とLvupWin以外はBarアド表示
		else if (transform.parent.name != "ConfirmMenu" && transform.parent.name != "BuyMenuBack" && transform.parent.name != "LvupWin" && !SingletonMonoBehaviour<EventManager>.Instance.b_share) {
			// The interstitial is skipped for windows whose parent is ConfirmMenu, BuyMenuBack or
			// LvupWin, and for the first close after a share, because Tweet set b_share.
			SingletonMonoBehaviour<DataManager> .Instance.ShowInter ();
		}
		// Cleared on every close, so a share suppresses the interstitial for one close only.
		SingletonMonoBehaviour<EventManager>.Instance.b_share = false;


		//ゲットツイートのはLvupWswin閉じ、b_LvTweet2問題無い時だけ
		if (GameObject.Find ("LvupWin") != null && SingletonMonoBehaviour<DataManager> .Instance.b_tweet) {
			// If LvupWin is still open and b_tweet is set, b_LvTweet2 is raised so a later close
			// takes the fade-only branch above.
			SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet2 = true;
		}

		//ボタンとアチーブタグを表示
		SingletonMonoBehaviour<UIManager> .Instance.DispRoomBtns(true);
		SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;



		//シーンを抜けた時に、垢図鑑でshareしてたら消す
		if (Application.loadedLevelName == "LibAkatarou" && GameObject.Find("ConfirmMenu")) {
			// On LibAkatarou with a share window open, only that window goes: the zoom view's
			// buttons and images are restored and ConfirmMenu is destroyed, leaving "zoom" in
			// place.
			GameObject g_parent = GameObject.Find ("zoom");
			//親の子を順番に見ていくよ
			foreach (Transform tran in g_parent.transform)
			{

				//もし親の子供が、ボタンコンポーネントを持っていたら
				if (tran.GetComponent<UnityEngine.UI.Button>() != null)
				{
					tran.GetComponent<UnityEngine.UI.Button>().interactable = true;
				}
			}

			//みためは・変更しよう
			foreach (Transform tran in g_parent.transform)
			{
				//もし親の子供が、Imageコンポーネントを持っていたら
				if (tran.GetComponent<UnityEngine.UI.Image>() != null)
				{
					tran.GetComponent<UnityEngine.UI.Image>().color = Color.white;
				}
			}

			//カーテン
			g_parent.GetComponent<UnityEngine.UI.Image>().color = Color.white;
			GameObject.Find("ZoomAka").GetComponent<UnityEngine.UI.Image>().color = Color.white;


			Destroy(GameObject.Find ("ConfirmMenu"));
		} else {

			//タッチ状態変更
			SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();

			//黒フェードを外す
			SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();

			//クエストのチェックやるよ（ラグ 体験用）
			SingletonMonoBehaviour<QuestManager>.Instance.checkQuest();

			//親Destroyはすべて削除するため
			GameObject[] goArray = GameObject.FindGameObjectsWithTag("ZoomObj");
			// Otherwise, after touch, fade and quests are reset, every object tagged ZoomObj is
			// destroyed, closing the sub-window whatever its nesting.
			for( var i = 0; i < goArray.Length; i++ ){
				Destroy( goArray[i] );
			}
		}

		//ルームの時のときは、クエストのチェックやるよ
		if (Application.loadedLevelName == "RoomScene") {
			SingletonMonoBehaviour<QuestManager>.Instance.checkQuest();
		}
		if (Application.loadedLevelName == "RoomScene") {
			// b_tweet is cleared in RoomScene, and in LibAkatarou when Ai_Goh[1] is positive;
			// elsewhere it carries over to the next close.
			SingletonMonoBehaviour<DataManager>.Instance.b_tweet = false;
		}
			
		//垢図鑑で故郷見てたら
		if (Application.loadedLevelName == "LibAkatarou" && SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh [1] > 0) {
			SingletonMonoBehaviour<DataManager>.Instance.b_tweet = false;
		}

	
	
	}


	/// <summary>
	/// 垢プリポイント購入用のConfirmウィンドウ閉じる
	/// </summary>
	public void CloseBuyConfirm() {

		//親Destroyはすべて削除するため
		GameObject[] goArray = GameObject.FindGameObjectsWithTag("ZoomObj");
		// Tears down the buy windows by the ZoomObj tag before crediting any purchases.
		for( var i = 0; i < goArray.Length; i++ ){
			Destroy( goArray[i] );
		}

		//ボタンとアチーブタグを表示
		SingletonMonoBehaviour<UIManager> .Instance.DispRoomBtns(true);
		SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;

		//タッチ状態変更
		SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();

		//黒フェードを外す
		SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();

		//程キャラ購入チェック
		// アイテム情報を得る
		if (AppC.GetConsumableItemCount (Settings.STORE_ID.E120) > 0) {
			// Each pending consumable count is multiplied into points and then zeroed, so the same
			// units are not credited again on a later call; two E360 units, for example, add
			// 140000. The rates match buyBtnCtrl's i_BuyPoint tiers.
			SingletonMonoBehaviour<DataManager>.Instance.i_point += 20000 * AppC.GetConsumableItemCount (Settings.STORE_ID.E120);
			AppC.SetItemCount (Settings.STORE_ID.E120, 0);
			Debug.Log ("120yen");

		}
		if (AppC.GetConsumableItemCount (Settings.STORE_ID.E360) > 0) {
			SingletonMonoBehaviour<DataManager>.Instance.i_point += 70000 * AppC.GetConsumableItemCount (Settings.STORE_ID.E360);
			AppC.SetItemCount (Settings.STORE_ID.E360, 0);
			Debug.Log ("360yen");


		}
		if (AppC.GetConsumableItemCount (Settings.STORE_ID.E600) > 0) {
			SingletonMonoBehaviour<DataManager>.Instance.i_point += 130000 * AppC.GetConsumableItemCount (Settings.STORE_ID.E600);
			AppC.SetItemCount (Settings.STORE_ID.E600, 0);
			Debug.Log ("600yen");


		}
		if (AppC.GetConsumableItemCount (Settings.STORE_ID.E1200) > 0) {
			SingletonMonoBehaviour<DataManager>.Instance.i_point += 300000 * AppC.GetConsumableItemCount (Settings.STORE_ID.E1200);
			AppC.SetItemCount (Settings.STORE_ID.E1200, 0);
			Debug.Log ("1200yen");


		}
		if (AppC.GetConsumableItemCount (Settings.STORE_ID.E2400) > 0) {
			SingletonMonoBehaviour<DataManager>.Instance.i_point += 500000 * AppC.GetConsumableItemCount (Settings.STORE_ID.E2400);
			AppC.SetItemCount (Settings.STORE_ID.E2400, 0);
			Debug.Log ("2400yen");


		}
		if (AppC.GetConsumableItemCount (Settings.STORE_ID.E120E) > 0) {
			// This item assigns i_ExcPoint = 3 instead of adding, so any positive count gives 3.
			SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint = 3;
			AppC.SetItemCount (Settings.STORE_ID.E120E, 0);
			Debug.Log ("120yen");

		}

		// SaveData runs after every count has been processed, so the saved points include all
		// credits from this call.
		Debug.Log ("apoint:::" + SingletonMonoBehaviour<DataManager>.Instance.i_point);


		//データセーブ
		SingletonMonoBehaviour<DataManager>.Instance.SaveData();

	}

	/// <summary>
	/// 何かのアイテムの配置写真かと、キャラ移動のタッチ操作以外
	/// </summary>
	public void CloseConfirm() {
		//親Destroyはすべて削除するため
		GameObject[] goArray = GameObject.FindGameObjectsWithTag("ZoomObj");
		// Same teardown as CloseBuyConfirm, without the b_timestop reset or purchase crediting.
		for( var i = 0; i < goArray.Length; i++ ){
			Destroy( goArray[i] );
		}

		//ボタンとアチーブタグを表示
		SingletonMonoBehaviour<UIManager> .Instance.DispRoomBtns(true);

		//黒フェードを外す
		SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();

		//タッチ状態変更
		SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();

	}

	/// <summary>
	/// Closes the library zoom by destroying the object named "zoom", its children included, rather
	/// than by the ZoomObj tag.
	/// </summary>
	public void CloseLibAkaZoom() {
		//黒フェードを外す
		SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();

		//タッチ状態変更
		SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();

		//親Destroyはすべて削除するため
		Destroy(GameObject.Find ("zoom"));
	}

	/// <summary>
	/// エクササイズからルームに戻る処理
	/// </summary>
	public void CloseBackRoom() {

		//戻るボタンを押せないように
		GetComponent<UnityEngine.UI.Button>().interactable = false;

		//ここでPointマネージャのドロップストップを直接呼ぶ
		//nullの時はストップでいい
		SingletonMonoBehaviour<EventManager>.Instance.DropStop();

		//チュートリアルのエクササイズの場合
		if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial && Application.loadedLevelName == "ExerciseScene") {
			// The back button was disabled first so it cannot start a second fade. The tutorial's
			// exercise returns to TutrialScene; every other case clears b_timestop and returns to
			// RoomScene, both with a one-second fade.
			SingletonMonoBehaviour<FadeManager>.Instance.FadeScene ("TutrialScene", 1f, true);
		} else {
			SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;
			SingletonMonoBehaviour<FadeManager>.Instance.FadeScene ("RoomScene", 1f, true);
		}
	}
	/// <summary>
	/// Plays sound effect 0 and makes this button the selected one.
	/// </summary>
	public void PointOn() {
		SingletonMonoBehaviour<SoundManager> .Instance.PlaySE (0);
		GetComponent<UnityEngine.UI.Button>().Select();
	}
	/// <summary>
	/// Moves selection back to the object named "SelectBtn" when one exists; otherwise selection is
	/// left as it is.
	/// </summary>
	public void PointExit() {
	
		if (GameObject.Find ("SelectBtn") != null) {
			GameObject.Find ("SelectBtn").GetComponent<UnityEngine.UI.Button>().Select();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
