/*
 * Handles a tap on a collectible character. A trigger from an object tagged Touch removes the menu
 * mover. A coroutine then blocks further taps, plays a sound, and starts a reward movie only when
 * AdfuriManager reports FINISH. It then spawns the point window under FadeBlack. On Android the
 * window appears after a fixed 0.3 second wait. On other platforms the coroutine polls
 * AdfuriManager's status each frame until it reaches 4 or more. It ends by showing the banner and
 * destroying this object's parent and the object named akatarou.
 */
using UnityEngine;
using System.Collections;

public class LibAkatarouCtrl : MonoBehaviour {
    public GameObject g_getwin;
    
    void Start ()
    {
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Touch") {
            TapAction();
        }
    }

    void TapAction() {
        // The mover is disabled before Destroy because Destroy only takes effect at the end of the
        // frame, so this stops it running in between.
        GameObject.Find("lvmenuaka").GetComponent<lvAkaMoveCtrl>().enabled = false;
        Destroy(GameObject.Find("lvmenuaka").GetComponent<lvAkaMoveCtrl>());
        StartCoroutine(ie_TapAction());
    }

    IEnumerator ie_TapAction() {
        //タッチ不可
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        //SE
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(8);
		yield return null;
        //広告表示
        if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH) {
            //BGMを止める
            SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
            //バナー非表示
            SingletonMonoBehaviour<UIManager>.Instance.BannerHide();
            AdfurikunMovieRewardUtility.instance.playMovieReward();
        }
        if (Application.platform == RuntimePlatform.Android) {
            yield return new WaitForSeconds(0.3f);
            SingletonMonoBehaviour<EventManager>.Instance.kiraStop1();
            SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
            GameObject obj = (GameObject)GameObject.Instantiate(g_getwin, Vector3.zero, Quaternion.identity);
            obj.name = "GetPointWin";
            Tools.setPapa(obj, GameObject.Find("FadeBlack"));
            Tools.setLocalPosition(obj, Vector3.zero);
            Tools.setLocalScale(obj, Vector3.one * 1f);
            SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
            SingletonMonoBehaviour<EventManager>.Instance.i_tapLvBtn = 0;
        }
        else {
            // This loop has no timeout, so the window appears only once the status reaches 4 or
            // higher.
            while (true) {
                if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status >= 4) {
                    SingletonMonoBehaviour<EventManager>.Instance.kiraStop1();
                    SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
                    GameObject obj = (GameObject)GameObject.Instantiate(g_getwin, Vector3.zero, Quaternion.identity);
                    obj.name = "GetPointWin";
                    Tools.setPapa(obj, GameObject.Find("FadeBlack"));
                    Tools.setLocalPosition(obj, Vector3.zero);
                    Tools.setLocalScale(obj, Vector3.one * 1f);
                    SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
                    SingletonMonoBehaviour<EventManager>.Instance.i_tapLvBtn = 0;
                    break;
                }
                yield return null;
            }
        }
        //消去
        SingletonMonoBehaviour<UIManager>.Instance.BannerShow();
        // Both branches reach this point. Destroying the parent also destroys this child object,
        // and with it this coroutine.
        Destroy(gameObject.transform.parent.gameObject);
        Destroy(GameObject.Find("akatarou"));
    }
	
	void Update ()
    {
        // Keeps this object pinned to its parent's origin every frame.
        Tools.setLocalPosition(gameObject, Vector3.zero);
	}
}
