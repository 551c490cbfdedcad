/*
 * Follows the pointer each frame and zeroes DataManager.i_ShowAD every frame. On release of the
 * primary mouse button it destroys all objects tagged Touch, the tag BtnBannerCtrl's trigger
 * checks.
 */
using UnityEngine;

public class TouchObjCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
    
	}

    void OnTriggerEnter2D(Collider2D col) {
    }

	// Update is called once per frame
	void Update () {

        SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;

        //ポジション取得
        GetComponent<RectTransform>().localPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonUp(0)) {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Touch");
            foreach(var obj in objs) {
                Destroy(obj);
            }
        }
    }
}
