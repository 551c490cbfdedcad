/*
 * At start, adds a NEW mark as a child of this button when any entry of the shared Aka data equals
 * LIB_STATUS.NEW. The mark sits at local position (225, 50) at 1.5 times scale, and the loop stops
 * at the first match.
 */
using UnityEngine;

public class BtnLibAkaCtrl : MonoBehaviour {

    //aka最新情報
    int[] ai_aka;
    //NEW表示フラグ
    bool b_new = false;
    //NEW画像
    public GameObject g_mark;

    // Use this for initialization
    void Start () {

        ai_aka = SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka;

        foreach(int i_tmp in ai_aka) {
            //最新情報なら
            if (i_tmp == (int)DataManager.LIB_STATUS.NEW) {
                b_new = true;
                break;
            }
        }

        if (b_new) {
            GameObject obj = Instantiate(g_mark, Vector3.zero, Quaternion.identity) as GameObject;
            obj.name = "mark";
            Tools.setPapa(obj, gameObject);
            Tools.setLocalPosition(obj, new Vector3(225, 50, 0));
            Tools.setLocalScale(obj, Vector3.one * 1.5f);
        }
    }


    // Update is called once per frame
	void Update () {
    }
}
