/*
 * Fills ten pre-placed slots, found by the names "0" to "9", with each food's name image, its
 * price followed by "AP", and its food image tinted solid black as a silhouette; the food image's
 * scale is reset to one after resizing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvEsaKindBack : MonoBehaviour {

	public GameObject g_lvEsaKindPage;
	

	void Start () {
		for( int i = 0; i < 10; i++ ){
			GameObject g = GameObject.Find(i + "");
			//	名前の画像
			Tools.SpriteResize( g.transform.FindChild("Name").gameObject, LibraryManager.Instance.As_ShopEsaName[i] );
			// "{0:#,#}" adds thousands separators, so 1500 becomes "1,500", but it turns 0 into an
			// empty string.
			g.transform.FindChild("Price").GetComponent<Text>().text		= string.Format("{0:#,#}", DataManager.Instance.Ai_EsaKVal[i] ) + "AP";

			//	餌の画像
			Tools.SpriteResize( g.transform.FindChild("Esa").gameObject, LibraryManager.Instance.As_ShopEsa[i] );
			Tools.setLocalScale( g.transform.FindChild("Esa").gameObject, Vector3.one );

			//	塗りつぶし
			g.transform.FindChild("Esa").GetComponent<Image>().color		= new Color(0f, 0f, 0f, 1f);
		}
	}




	void Update () {
	}

}
