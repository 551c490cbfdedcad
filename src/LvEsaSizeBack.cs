/*
 * Builds twenty upgrade rows named "0" to "19" under Content. Row i offers raising the food limit
 * to 5+i, is labeled level i+1, and costs Ai_EsaVVal[i]; for example i=0 shows "【5】" and "Lv.1".
 * i_now is reused for both numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvEsaSizeBack : MonoBehaviour {

	public GameObject g_Parts;

	void Start () {
		UIManager.Instance.BannerPosDefault();
		GameObject content		= GameObject.Find("Content");
		GameObject g;
		int i_now				= 0;
		for( int i = 0; i < 20; i++ ){
			g						= Instantiate( g_Parts, Vector2.zero, Quaternion.identity ) as GameObject;
			g.transform.SetParent( content.transform );
			Tools.setLocalScale( g, Vector3.zero );
			g.name					= i + "";
			i_now					= 5 + i;

			g.transform.FindChild("Main").GetComponent<Text>().text		= "餌の最大表示数を\n【" + i_now + "】にする。";
			i_now					= i + 1;
			g.transform.FindChild("Level").GetComponent<Text>().text	= "Lv." + i_now;
			g.transform.FindChild("Price").GetComponent<Text>().text	= string.Format("{0:#,#}", DataManager.Instance.Ai_EsaVVal[ i ] ) + "AP";
		}

	}

	void Update () {
	}

}
