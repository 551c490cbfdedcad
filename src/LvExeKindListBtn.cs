/*
 * Drives the buy button on one exercise-item row and learns its index from the parent's name. It
 * reads DataManager.Ab_Exercise for that index: a bought item is greyed, marked as bought and has
 * its image tint reset to white, and Update redraws the row when the flag changes. A short tap on
 * an item not yet bought checks the balance and, if it is enough, opens the confirm window.
 * Otherwise it plays a different sound.
 */
using UnityEngine;

public class LvExeKindListBtn : MonoBehaviour {

	/// <summary>
	/// Public, but Start always overwrites it from the parent's name.
	/// </summary>
	public int i_thisNo;
	bool b_start;
	/// <summary>
	/// Last purchase flag seen, so the row redraws only on a change.
	/// </summary>
	bool b_old;
	
	Transform	papa;		//親のトランスフォーム
	
	public GameObject	ConfirmWin;				//なかみ部分
	bool b_touch;

	// Use this for initialization
	void Start () {
		//親を保存
		papa	= transform.parent;
		//すなわち識別
		i_thisNo	= int.Parse(papa.name);
		//状態管理
		ChangeStatus();
		// Cached after the first draw, so Update does not redraw the row again at once.
		b_old	= SingletonMonoBehaviour<DataManager>.Instance.Ab_Exercise[i_thisNo];
		b_start = true;
	}
	
	//状態チェック（状態制御）
	void ChangeStatus(){
		//すでに購入していた場合
		if(SingletonMonoBehaviour<DataManager>.Instance.Ab_Exercise[i_thisNo]) {
			//クリック消す
			GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<UnityEngine.UI.Image>().color	= Color.gray;
			papa.FindChild("Price").GetComponent<UnityEngine.UI.Text>().text = "購入済み";
			papa.FindChild("Name").GetComponent<UnityEngine.UI.Image>().color = Color.gray;
			papa.FindChild("Price").GetComponent<UnityEngine.UI.Text>().color = Color.white;
			// White removes the dark tint the list builder put on unbought items.
			papa.FindChild("Esa_mask").FindChild("Esa").GetComponent<UnityEngine.UI.Image>().color
				= new Color(1.0f,1.0f,1.0f,1.0f);
		}
		//ポイント表示
		if(SingletonMonoBehaviour<DataManager>.Instance.i_point == 0) {
			(GameObject.Find("AiPoint").GetComponent<UnityEngine.UI.Text>()).text =
			(SingletonMonoBehaviour<DataManager>.Instance.i_point) + "AP";
		}
		else {
			GameObject.Find("AiPoint").GetComponent<UnityEngine.UI.Text>().text =
				string.Format("{0:#,#}",SingletonMonoBehaviour<DataManager>.Instance.i_point) + "AP";
		}

	}
	
	//ドラッグに反応
	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "Touch") {
			if(SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime < 0.3f) {
				b_touch = true;
			}
		}
	}
	
	//クリックを判定した場合の発火処理
	void TriggerAction() {
		//流れをキャンセル
		b_touch = false;
		// The price is indexed by this row, so Ai_ExeKVal needs an entry for it.
		if(SingletonMonoBehaviour<DataManager>.Instance.i_point >= 
		   SingletonMonoBehaviour<DataManager>.Instance.Ai_ExeKVal[i_thisNo]){
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(0);
			//データを渡す
			SingletonMonoBehaviour<DataManager>.Instance.i_select = i_thisNo;
			//ボタンを隠す
			SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
			//グレーを表示
			SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
			//確認ウィンドウ表示
			GameObject window_ins	= Instantiate(ConfirmWin, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			window_ins.name			= "confirm";
			window_ins.transform.SetParent(GameObject.FindWithTag("Canvas").transform);
			Tools.setLocalPosition (window_ins, ConfirmWin.GetComponent<RectTransform>().localPosition);
			// The window starts at zero scale, and CL_Zoom1 is called right after it.
			Tools.setLocalScale (window_ins, Vector3.zero);
			//アニメーションされる
			SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
		}else {
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(28);
		}

	}

	// Update is called once per frame
	void Update () {
		if(!b_start){ return; }
		if(b_old != SingletonMonoBehaviour<DataManager>.Instance.Ab_Exercise[i_thisNo]){
			ChangeStatus();
			b_old	= SingletonMonoBehaviour<DataManager>.Instance.Ab_Exercise[i_thisNo];
		}
		// Clears a pending tap once the touch lasts longer than 0.3 s, so a long press or drag
		// does not buy.
		if(SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime > 0.3f){
			b_touch = false;
		}
		//クリックを判定した場合の発火処理		b_touch
		if(Input.GetMouseButtonUp(0) && b_touch){
			TriggerAction();
		}
	}
}
