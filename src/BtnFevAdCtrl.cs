/*
 * Drives the fever ad button. Start shows its image, with a one-time sparkle, only when the shared
 * flags and the ad loader's status allow it. The button handler plays a rewarded movie and then
 * clears the fever-ad flags on DataManager and EventManager, so other scripts see the result. On
 * Android the flags are cleared as soon as playback is requested. On other platforms a coroutine
 * polls the ad status each frame, first for completion or failure and then for dismissal.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BtnFevAdCtrl : MonoBehaviour {
    

    public GameObject g_par;

    bool b_kirakira = false;

	// Use this for initialization
	void Start () {

        // All four must hold: any object named HAISUIKOU in the scene, a false show flag, an
        // unfinished load or a zero network value hides the image instead.
        if (GameObject.Find("HAISUIKOU") == null  //背水出居ないとき
            && SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow == true //表示切替がONのとき
            && SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH   //読み込み完了時
            && SingletonMonoBehaviour<AdfuriManager>.Instance.i_network != 0  //ネット接続が成功している
        ){
            GetComponent<Image>().enabled = true;

            //初回キラキラ
            if (!b_kirakira) {
                kiarkira();
                b_kirakira = true;
            }
            
        } else {
            GetComponent<Image>().enabled = false;
        }
    }
    public void kiarkira()
    {
        StartCoroutine(ie_kirakira_2());
    }

    IEnumerator ie_kirakira_2() {

        //既にやってたら何もしない
        if (SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow2) { yield break; }

        // b_FeverAdShow2 is shared on EventManager, so once any instance has run this sparkle,
        // later ones skip it. The flag is set only after the one-second wait.
        SingletonMonoBehaviour<EventManager>.Instance.kiraStart1(gameObject, 0.1f);
        yield return new WaitForSeconds(1f);
        SingletonMonoBehaviour<EventManager>.Instance.kiraStop1();
        SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow2 = true;
    }

    IEnumerator ie_kirakira() {

        yield return new WaitForSeconds(1f);
       

		// Parents the particle prefab under BtnFevAd, turns its first child's renderer off and on
		// for half a second each, and destroys it after 2.5 s in all. That child must carry a
		// ParticleSystem and its renderer.
		GameObject obj = Instantiate(g_par, Vector3.zero, Quaternion.identity) as GameObject;
        obj.name = "kiraPar";
        GameObject kira = obj.transform.GetChild(0).gameObject;
        //親子関係
        Tools.setPapa(obj, GameObject.Find("BtnFevAd"));
        Tools.setLocalPosition(obj, Vector3.zero);
        Tools.setLocalScale(obj, Vector3.one);
        kira.GetComponent<ParticleSystem>().playbackSpeed = 0.5f;

        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(16);

        yield return new WaitForSeconds(0.5f);
        kira.GetComponent<ParticleSystemRenderer>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        kira.GetComponent<ParticleSystemRenderer>().enabled = true;
        kira.GetComponent<ParticleSystem>().playbackSpeed = 0.5f;
        yield return new WaitForSeconds(0.5f);
        Destroy(obj);
    }

    public void FevAdStartBtn() { StartCoroutine(ie_fevAdStart()); }

    IEnumerator ie_fevAdStart() {

        yield return null;

        // Playback is requested only when loading has finished, with BGM and the banner stopped
        // first. Every path that ends this coroutine shows the banner again.
        if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH) {
            Debug.Log("fev::再生");
            SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
            SingletonMonoBehaviour<UIManager>.Instance.BannerHide();
            AdfurikunMovieRewardUtility.instance.playMovieReward();
        }

        //1回のみなので、終了してもチェックしない。
        if (Application.platform == RuntimePlatform.Android) {
            // Android does not wait for the result: the button is disabled, the flags cleared and
            // the FEV flow started right after the request, before the common tail.
            gameObject.GetComponent<Button>().interactable = false;
            SingletonMonoBehaviour<DataManager>.Instance.i_FevAD = 0;
            SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow = false;
            SingletonMonoBehaviour<EventManager>.Instance.FlowHaisuikou((int)HAISUIKOU_NO.FEV);
        } else {
            // COMPLETE and FAILED are checked on alternate frames. A failure shows the banner and
            // exits, leaving the button interactable and the flags as they were.
            while (true) {
                yield return null;
                if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.COMPLETE) {
                    Debug.Log("fev::完了");
                    gameObject.GetComponent<Button>().interactable = false;
                    SingletonMonoBehaviour<DataManager>.Instance.i_FevAD = 0;
                    SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow = false;
                    break;
                }
                yield return null;
                //再生失敗時
                if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FAILED) {
                    Debug.Log("fev::失敗");
                    SingletonMonoBehaviour<UIManager>.Instance.BannerShow();
                    yield break;
                }
            }
            // The JYUYO flow starts only after the status reaches DISMISSED.
            while (true) {
                if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.DISMISSED) {
                    SingletonMonoBehaviour<EventManager>.Instance.FlowHaisuikou((int)HAISUIKOU_NO.JYUYO);
                    Debug.Log("fev::閉じる");
                    break;
                }
                yield return null;
            }
        }

        // Common tail: restores the banner, hides the image and clears the fever-ad flags.
        SingletonMonoBehaviour<UIManager>.Instance.BannerShow();
        GetComponent<Image>().enabled = false;
        SingletonMonoBehaviour<DataManager>.Instance.i_FevAD = 0;
        SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow = false;
    }
    	
	// Update is called once per frame
	void Update () {

    }
}
