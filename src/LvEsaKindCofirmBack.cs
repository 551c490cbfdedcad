/*
 * Fills the purchase confirmation for the food DataManager.Instance.i_select with its name, its
 * weight in grams, the points before and after paying, and its black silhouette.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvEsaKindCofirmBack : MonoBehaviour {


	void Start () {

		int i_select				= DataManager.Instance.i_select;
		int next			= DataManager.Instance.i_point - DataManager.Instance.Ai_EsaKVal[ i_select ];

		transform.FindChild("Name").GetComponent<Text>().text		= "「" + DataManager.Instance.Ast_EsaName[ i_select ] + "」購入";
		transform.FindChild("Weight").GetComponent<Text>().text		= DataManager.Instance.Af_EsaWeight[ i_select ] + "g";
		// "{0:#,#}" turns zero into an empty string, so a zero remainder is printed raw; for
		// example 1,200 AP with a 1,200 price shows "1,200 AP → 0 AP".
		if( next == 0 ){
			transform.FindChild("Price").GetComponent<Text>().text		= string.Format("{0:#,#}", DataManager.Instance.i_point ) + " AP → " + next + " AP";
		} else {
			transform.FindChild("Price").GetComponent<Text>().text		= string.Format("{0:#,#}", DataManager.Instance.i_point ) + " AP → " + string.Format("{0:#,#}", next ) + " AP";

		}
		Tools.SpriteResize( transform.FindChild("Esa").gameObject, LibraryManager.Instance.As_ShopEsa[ i_select ] );
		transform.FindChild("Esa").gameObject.GetComponent<Image>().color	= new Color(0f, 0f, 0f, 1f);
	}



	void Update () {
		//	何も入っていない
	}

}
