/*
 * Drives the point-purchase menu: ShowBuyMenuBack opens the menu under the Canvas, buyBtnCtrl maps
 * a tier button to a point amount and a store product ID, and buyConfirmShow spawns a confirmation
 * popup inside the menu carrying that text and ID. BuyYESBtn and BuyNOBtn act on that popup: the
 * first disables the popup's own buttons, and the second restores the menu's buttons and colours
 * and destroys the popup. The menu is found by the name "BuyMenuBack" rather than by reference, so
 * it must exist before a tier or No button is pressed.
 */
using UnityEngine;

public class BuyPointButtons : MonoBehaviour {

	public GameObject g_BuyMenuBack;
	public GameObject g_BuyMenuBackAnd;
	public GameObject g_BuyConfirm;
	/// <summary>
	/// Set by buyBtnCtrl from the chosen tier, then copied by buyConfirmShow onto the YesBtn
	/// instance of this same class in the new popup.
	/// </summary>
	string str_ID = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// TESTBUY
	/// </summary>
	public void TESTBUY() {
		
	}
	/// <summary>
	/// Showの処理
	/// </summary>
	public void ShowBuyMenuBack() {
		SingletonMonoBehaviour<FadeManager>.Instance.GlayON ();

		//メニューバックを親名前をつくる
		GameObject g_BuyMenuWindow = Instantiate(g_BuyMenuBackAnd, Vector3.zero, Quaternion.identity) as GameObject;
		// buyConfirmShow and BuyNOBtn find the menu by this exact name, and
		// CloseButtons.CloseSubWindow compares parent names against it.
		g_BuyMenuWindow.name = "BuyMenuBack";

		//Canvasに親をつけてやる
		g_BuyMenuWindow.transform.SetParent(GameObject.Find("Canvas").transform);

		//正しい位置にセットする
		Tools.setLocalPosition(g_BuyMenuWindow, g_BuyMenuBack.GetComponent<RectTransform>().localPosition);

		//スケールをゼロにする
		Tools.setLocalScale(g_BuyMenuWindow, Vector3.zero);

		//ボタンとアチーブタグを非表示
		SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);

		//タッチ状態変更
		SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();

	}
	/// <summary>
	/// Opens the purchase view through AppC; points are credited later, when
	/// CloseButtons.CloseBuyConfirm reads the consumable item counts.
	/// </summary>
	public void buyBtnAndCtrl(){
		Debug.Log ("OPENPURCHASE");

		Debug.Log (AppC.GetConsumableItemCount ("com.chip.akapuri.id_120"));
		AppC.OpenPurchaseView ();

	}
	/// <summary>
	/// YESの処理（まだ）
	/// </summary>
	public void BuyYESBtn() {

		GameObject g_papa = transform.parent.gameObject;


		//親の子を順番に見ていくよ
		foreach (Transform tran in g_papa.transform)
		{
			//もし親の子供が、ボタンコンポーネントを持っていたら
			if (tran.GetComponent<UnityEngine.UI.Button>() != null)
			{
				// Only children that have a Button are touched, so the popup's labels and images
				// keep their state.
				tran.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}
	}
	/// <summary>
	/// NOの処理
	/// </summary>
	public void BuyNOBtn() {
		GameObject g_NO = GameObject.Find ("BuyMenuBack");

		foreach (Transform tran in g_NO.transform)
		{
			//もし親の子供が、ボタンコンポーネントを持っていたら
			if (tran.GetComponent<UnityEngine.UI.Button>() != null)
			{
				tran.GetComponent<UnityEngine.UI.Button>().interactable = true;
			}
		}

		//Insutance
		GameObject clicked = transform.parent.gameObject;
		// When the No button sits directly in the popup, this grandparent is the BuyMenuBack that
		// buyConfirmShow placed the popup under. Its children and its own image are set back to
		// white to undo buyBtnCtrl's grey.
		GameObject g_parent = clicked.transform.parent.gameObject;

		//Image変更
		foreach (Transform tran in g_parent.transform)
		{
			if (tran.GetComponent<UnityEngine.UI.Image> () != null) {
				tran.GetComponent<UnityEngine.UI.Image> ().color = Color.white;
			}
		}
		//カーテンの色変更
		g_parent.GetComponent<UnityEngine.UI.Image> ().color = Color.white;

		//Destroy
		Destroy (transform.parent.gameObject);
	}

	/// <summary>
	/// BuyConfirmダイアログを生成して、文字列を入れる
	/// </summary>
	public void buyConfirmShow(string s_ap, string s_en, string s_id) {

		//文字列組み立てるよー！
		string s_item = s_ap + "を\n" + s_en + "で購入しますか？";

		//Instantiate
		GameObject popConf = Instantiate(g_BuyConfirm, Vector3.zero, Quaternion.identity) as GameObject;

		//命名
		popConf.name = "buyconfirm";

		//親の位置を子のローカルポジションゼロに
		Tools.setPapa(popConf, GameObject.Find("BuyMenuBack"));

		//正しい位置にセットする
		Tools.setLocalPosition(popConf, Vector3.zero);

		//スケールをゼロにする
		Tools.setLocalScale(popConf, Vector3.one);



		//intro取得
		popConf.transform.FindChild("intro").GetComponent<UnityEngine.UI.Text>().text = s_item;

		//YESボタン取得
		popConf.transform.FindChild("YesBtn").GetComponent<BuyPointButtons>().str_ID = s_id;
	}
	/// <summary>
	/// Apoint購入ボタンのコントロール
	/// </summary>
	public void buyBtnCtrl() {

		//ボタンの名前で桁取得
		string name = this.name;
		// The fourth character of this button's name picks the tier. For example, a '3' there
		// gives 130000 points. A digit outside 1 to 5 leaves str_ID and i_BuyPoint as they were,
		// and a non-digit makes int.Parse throw.
		int num = int.Parse (name.Substring (3, 1));

		//親の子を順番に見ていくよ
		foreach (Transform tran in transform.parent.transform)
		{
			
			//もし親の子供が、ボタンコンポーネントを持っていたら
			if (tran.GetComponent<UnityEngine.UI.Button>() != null)
			{
				// Every button beside this one is disabled and greyed at 0.5 while the confirm
				// popup is up; BuyNOBtn re-enables them and restores white.
				tran.GetComponent<UnityEngine.UI.Button>().interactable = false;
				tran.GetComponent<UnityEngine.UI.Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
		}

		transform.parent.gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color(0.5f, 0.5f, 0.5f, 1f);

		//桁に応じて処理を振り分ける
		switch (num){
		case 1: 

			SingletonMonoBehaviour<DataManager> .Instance.i_BuyPoint = 20000;
			str_ID = "com.chip.akapuri.id_120";
			break;
		case 2:
			SingletonMonoBehaviour<DataManager> .Instance.i_BuyPoint = 70000;
			str_ID = "com.chip.akapuri.id_360";
			break;
		case 3: 
			SingletonMonoBehaviour<DataManager> .Instance.i_BuyPoint = 130000;
			str_ID = "com.chip.akapuri.id_600";
			break;
		case 4:
			SingletonMonoBehaviour<DataManager> .Instance.i_BuyPoint = 300000;
			str_ID = "com.chip.akapuri.id_1200";
			break;
		case 5: 
			SingletonMonoBehaviour<DataManager> .Instance.i_BuyPoint = 500000;
			str_ID = "com.chip.akapuri.id_2400";
			break;
		}

		// The popup text is built from this button's "Apoint" and "price" child labels, so every
		// tier button needs both children.
		buyConfirmShow (transform.FindChild ("Apoint").GetComponent<UnityEngine.UI.Text>().text, transform.FindChild ("price").GetComponent<UnityEngine.UI.Text>().text, str_ID);

	}

	void Update () {

	}
}
