/*
 * Drives one row of the food display-limit upgrade list, whose parent's name is its index. Each
 * row compares its index with DataManager.i_ESAVLV to show itself as bought, as the one that can
 * be bought now, or as locked. Update redraws the row whenever that level changes. A short tap on
 * the buyable row checks the points and, if they are enough, opens the confirm window.
 */
using UnityEngine;

public class LvEsaSizeListBtn : MonoBehaviour {

	//各変数
	bool b_start;
	bool b_touch;
	/// <summary>
	/// Last level seen, so Update redraws only when it changes.
	/// </summary>
	int i_old;
	public GameObject	ConfirmWin;				//なかみ部分

	Transform	papa;		//親のトランスフォーム
	int i_thisNo;			//餌のナンバリング

	void Start() {
		//親を保存
		papa	= gameObject.transform.parent;
		//すなわち識別
		i_thisNo	= int.Parse(papa.name);
		//状態管理
		ChangeStatus();
		// Cached after the first draw, so the first Update does not redraw the row again.
		i_old	= SingletonMonoBehaviour<DataManager>.Instance.i_ESAVLV;
		// Keeps Update idle until Start has set papa and i_thisNo.
		b_start = true;
	}

	//ドラッグに反応
	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "Touch") {
			// A tap counts only if the touch began less than 0.3 s earlier, so drags do not
			// trigger.
			if(SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime < 0.3f) {
				b_touch = true;
			}
		}
	}
	
	//状態チェック（状態制御）
	void ChangeStatus(){
		// Shown limit after the upgrade; with i_MAXESA 5 the text reads 【6】.
		int nxt	= SingletonMonoBehaviour<DataManager>.Instance.i_MAXESA + 1;

		//すでに購入していた場合
		if(SingletonMonoBehaviour<DataManager>.Instance.i_ESAVLV > i_thisNo || i_thisNo == 0){
			//クリック消す
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.GetComponent<UnityEngine.UI.Image>().color	= Color.grey;
			papa.FindChild("Price").GetComponent<UnityEngine.UI.Text>().text = "購入済み";
			papa.FindChild("Price").GetComponent<UnityEngine.UI.Text>().color = Color.white;
			gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
		}

		//直後の場合
		if(SingletonMonoBehaviour<DataManager>.Instance.i_ESAVLV == i_thisNo){
			//指定して中身を表示する
			gameObject.GetComponent<BoxCollider2D>().enabled = true;
			gameObject.GetComponent<UnityEngine.UI.Image>().color	= Color.white;
			papa.FindChild("Main").GetComponent<UnityEngine.UI.Text>().text = "餌の最大表示数を\n【"+nxt+"】にする。";
			gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
			papa.FindChild("Price").GetComponent<UnityEngine.UI.Text>().text =
				string.Format("{0:#,#}",SingletonMonoBehaviour<DataManager>.Instance.Ai_EsaVVal[i_thisNo]) + "AP";
		}
		//未購入の場合
		if(SingletonMonoBehaviour<DataManager>.Instance.i_ESAVLV < i_thisNo){
			//クリック消す
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			// Child 0 is the image shown only on locked rows.
			gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
			papa.FindChild("Main").GetComponent<UnityEngine.UI.Text>().text = "???";
			papa.FindChild("Price").GetComponent<UnityEngine.UI.Text>().text = "???AP";
		}

		//ポイント表示
		if(SingletonMonoBehaviour<DataManager>.Instance.i_point == 0) {
			(GameObject.Find("AiPoint").GetComponent<UnityEngine.UI.Text>()).text =
				SingletonMonoBehaviour<DataManager>.Instance.i_point + "AP";
		}else {
			GameObject.Find("AiPoint").GetComponent<UnityEngine.UI.Text>().text =
				string.Format("{0:#,#}",SingletonMonoBehaviour<DataManager>.Instance.i_point) + "AP";
		}

	}
	
	
	//クリックを判定した場合の発火処理
	void TriggerAction() {
		//流れをキャンセル
		b_touch	= false;
		// The price is read by this row's index, so the array needs an entry for every row.
		if(SingletonMonoBehaviour<DataManager>.Instance.i_point >= 
		   SingletonMonoBehaviour<DataManager>.Instance.Ai_EsaVVal[i_thisNo]){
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
		if(i_old != SingletonMonoBehaviour<DataManager>.Instance.i_ESAVLV){
			ChangeStatus();
			i_old = SingletonMonoBehaviour<DataManager>.Instance.i_ESAVLV;
		}
		//クリックを判定した場合の発火処理		b_touch
		if(Input.GetMouseButtonUp(0) && b_touch) {
			TriggerAction();
		}
	}
}
