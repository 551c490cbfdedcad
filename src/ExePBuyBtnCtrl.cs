/*
 * Lays out a dialog once at start from the i_ExcPoint count and the ad state. With points left,
 * the close button and this button are destroyed. With zero points, an ad that is ready only
 * resizes and scales the Title sprite. Otherwise this button is moved, given the s_buy2 sprite,
 * and becomes the only one left after ExeDoBtn and CloseBtn are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExePBuyBtnCtrl : MonoBehaviour {
    public Sprite s_cap2;
    public Sprite s_buy2;

	// Use this for initialization
	void Start () {
        if (SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint == 0) {
            // Four conditions must all hold: an ad obtained, no fever ad showing, a network value
            // other than 0, and status FINISH.
            if(SingletonMonoBehaviour<EventManager>.Instance.b_AdGet
               && !SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow
               && SingletonMonoBehaviour<AdfuriManager>.Instance.i_network != 0
               && SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH){

                Tools.SpriteResize(GameObject.Find("Title"),s_cap2);
                Tools.setLocalScale(GameObject.Find("Title"), Vector3.one * 0.9f);
            }else{
                Tools.setLocalPosition(gameObject,new Vector3(-85,-208));
                Tools.SpriteResize(gameObject,s_buy2);
                Destroy(GameObject.Find("ExeDoBtn"));
                Destroy(GameObject.Find("CloseBtn"));
            }
        } else {
            Destroy(GameObject.Find("CloseBtn"));
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
