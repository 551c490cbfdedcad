/*
 * Fills the confirmation for the size upgrade, proposing i_MAXESA+1 as the new limit and showing
 * points before and after paying Ai_EsaVVal[i_select], both unformatted.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvEsaSizeCofirmBack : MonoBehaviour {

	void Start () {
		int i_select			= DataManager.Instance.i_select;
		int i_size				= DataManager.Instance.i_MAXESA + 1;
		int next				= DataManager.Instance.i_point - DataManager.Instance.Ai_EsaVVal[ i_select ];

		transform.FindChild("Name").GetComponent<Text>().text		= "餌の最大表示数を" + i_size + "にしますか？";
		transform.FindChild("Price").GetComponent<Text>().text		= DataManager.Instance.i_point + " AP → " + next + " AP";
	}

	void Update () {
		//	なにも入っていない
	}

}
