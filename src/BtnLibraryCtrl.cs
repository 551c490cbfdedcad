/*
 * Calls EventManager.showLibMark once at start when any of the three shared library arrays has a
 * flagged entry. Use and Aka entries count when equal to LIB_STATUS.NEW, and Goh entries when
 * equal to LIB_STATUS.MOVED, the same tests the per-library buttons use.
 */
using UnityEngine;

public class BtnLibraryCtrl : MonoBehaviour {

    //各動物最新情報
    int[] ai_use;
    int[] ai_aka;
    int[] ai_goh;
    //NEW表示フラグ
    bool b_new = false;
 
    // Use this for initialization
    void Start () {

        //情報更新
        ai_use = SingletonMonoBehaviour<DataManager>.Instance.Ai_Use;
        ai_aka = SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka;
        ai_goh = SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh;

        //全部検索
        foreach (int i_tmp in ai_use) {
            //最新情報なら
            if (i_tmp == (int)DataManager.LIB_STATUS.NEW  && !b_new) {
                b_new = true;
                break;
            }
        }
        foreach (int i_tmp in ai_aka) {
            //最新情報なら
            if (i_tmp == (int)DataManager.LIB_STATUS.NEW && !b_new) {
                b_new = true;
                break;
            }
        }
        // Each loop breaks at its first match, and once b_new is set the later loops find nothing
        // more.
        foreach (int i_tmp in ai_goh) {
            //最新情報なら
            if (i_tmp == (int)DataManager.LIB_STATUS.MOVED && !b_new) {
                b_new = true;
                break;
            }
        }

        if (b_new) {
            SingletonMonoBehaviour<EventManager>.Instance.showLibMark();
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
}
