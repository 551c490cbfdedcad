/*
 * Builds the exercise-item shop list by placing ten copies of g_Part under "Content". Each copy is
 * named with its index, which LvExeKindListBtn parses to find its data. Name, price and weight
 * come from LibraryManager and DataManager arrays. The item image is tinted dark, and the button
 * script turns it white once the item is bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvExeKindBack : MonoBehaviour {

	public GameObject	g_Part;

	// Use this for initialization
	void Start () {
		SingletonMonoBehaviour<UIManager>.Instance.BannerPosDefault();
		//ボード取得
		GameObject	board = GameObject.Find("Content");
		//中身作成
		for(int i=0;i<10;i++){
			//パート作成
			GameObject part_ins	= Instantiate(g_Part, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			part_ins.transform.SetParent(board.transform);
			Tools.setLocalScale(part_ins, Vector3.zero);
			// The name must be just the index, because the button script parses it with int.Parse.
			part_ins.name	= i+"";
			//テキストなどを調整
			Tools.SpriteResize(part_ins.transform.FindChild("Name").gameObject,
			                   SingletonMonoBehaviour<LibraryManager>.Instance.As_ShopExeName[i]);

			//価格
			part_ins.transform.FindChild("Price").GetComponent<Text>().text = 
				string.Format("{0:#,#}",SingletonMonoBehaviour<DataManager>.Instance.Ai_ExeKVal[i]) + "AP";

			//重量
			part_ins.transform.FindChild("Weight").GetComponent<Text>().text = "+"+
					SingletonMonoBehaviour<DataManager>.Instance.Af_ExcWeight[i].ToString("#.0")+"g";
			Tools.SpriteResize(part_ins.transform.FindChild("Esa_mask").FindChild("Esa").gameObject, SingletonMonoBehaviour<LibraryManager>.Instance.As_ShopExe[i]);
			Tools.setLocalScale (part_ins.transform.FindChild("Esa_mask").FindChild("Esa").gameObject,Vector3.one * 1f );
			// A near-black tint shows the item as a silhouette until it is bought.
			part_ins.transform.FindChild("Esa_mask").FindChild("Esa").GetComponent<Image>().color = new Color(0.1f,0.1f,0.1f,1f);

		}


	}
	
	// Update is called once per frame
	void Update () {

	}

}
