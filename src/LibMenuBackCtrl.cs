/*
 * Resets the banner position and replaces a fixed placeholder name in the LibUseIntro text with
 * the player name stored in DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibMenuBackCtrl : MonoBehaviour {

	void Start () {
        SingletonMonoBehaviour<UIManager>.Instance.BannerPosDefault();
        //名前
        GameObject obj = GameObject.Find("LibUseIntro");
        obj.GetComponent<Text>().text = obj.GetComponent<Text>().text.Replace("よし子", SingletonMonoBehaviour<DataManager>.Instance.t_name);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
