/*
 * Fills the purchase confirm window for the exercise item whose index is in DataManager.i_select.
 * It shows the item's name, the weight it adds, the balance before and after buying, and the item
 * image tinted dark. Nothing is charged here; the text only predicts the result.
 */
using UnityEngine;

public class LvExeKindConfirmBack : MonoBehaviour {

	// Use this for initialization
	void Start () {

		int i_num		= SingletonMonoBehaviour<DataManager>.Instance.i_select;	//餌の番号
		// Balance after buying; with 1,500 AP and a price of 1,200 it is 300.
		int i_next	= SingletonMonoBehaviour<DataManager>.Instance.i_point - SingletonMonoBehaviour<DataManager>.Instance.Ai_ExeKVal[i_num];

		//テキストを生産
		transform.FindChild("Name").GetComponent<UnityEngine.UI.Text>().text = "「" + SingletonMonoBehaviour<DataManager>.Instance.Ast_ExeName[i_num]
			+ "」購入";
		// Unlike the list, the weight is printed here without a format string.
		transform.FindChild("Weight").GetComponent<UnityEngine.UI.Text>().text = "+" + SingletonMonoBehaviour<DataManager>.Instance.Af_ExcWeight[i_num] + "g";
		// "{0:#,#}" prints zero as an empty string, so an exact-balance purchase writes 0
		// directly.
		if(i_next == 0) {
			transform.FindChild("Price").GetComponent<UnityEngine.UI.Text>().text =
				string.Format("{0:#,#}",SingletonMonoBehaviour<DataManager>.Instance.i_point) + " AP → " + i_next + " AP";
		}else {
			transform.FindChild("Price").GetComponent<UnityEngine.UI.Text>().text =
				string.Format("{0:#,#}",SingletonMonoBehaviour<DataManager>.Instance.i_point) + " AP → " + string.Format("{0:#,#}",i_next) + " AP";
		}
		Tools.SpriteResize(transform.FindChild("ExeBG").GetChild(0).gameObject,
		                   SingletonMonoBehaviour<LibraryManager>.Instance.As_ShopExe[i_num]);
		Tools.setLocalScale (transform.FindChild("ExeBG").GetChild(0).gameObject,Vector3.one);
		transform.FindChild("ExeBG").GetChild(0).GetComponent<UnityEngine.UI.Image>().color = new Color(0.1f,0.1f,0.1f,1f);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
