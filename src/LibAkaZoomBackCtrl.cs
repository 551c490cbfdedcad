/*
 * Fills the zoom view for one library entry by reading the selected index from LibraryManager and
 * copying the zoom sprite, plus that index's intro and name strings, into scene objects found by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibAkaZoomBackCtrl : MonoBehaviour {

	void Start () {
        int i_n = SingletonMonoBehaviour<LibraryManager>.Instance.i_index;
        //ズーム用赤太郎画像挿入
        GameObject.Find("ZoomAka").GetComponent<Image>().sprite = SingletonMonoBehaviour<LibraryManager>.Instance.s_zoomSp;
        //文章挿入
        GameObject.Find("IntroText").GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaIntro[i_n];
        GameObject.Find("NameText").GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName[i_n];
	}
	
	// Update is called once per frame
	void Update () {
	}
}
