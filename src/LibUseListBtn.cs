/*
 * Handles one usable-item button. Its index is its object name minus one, a New badge is added for
 * entries in the NEW state, and entries at -1 are blacked out and made untappable. A tap works as
 * a short touch followed by a mouse release, and TriggerAction then opens the zoom view for this
 * index.
 */
using UnityEngine;

public class LibUseListBtn : MonoBehaviour {
    private int thisNo;
    private bool b_touch;
    public GameObject zoomObj;
    public GameObject mark;

	void Start () {
        // Names here are 1-based, so an object named 1 reads Ai_Use[0].
        thisNo = int.Parse(name) - 1;
        if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Use[thisNo] == (int)DataManager.LIB_STATUS.NEW) {
            //NEWマーク挿入
            GameObject obj = (GameObject)GameObject.Instantiate(mark, Vector3.zero, Quaternion.identity);
            obj.name = "New";
            Tools.setPapa(obj, gameObject);
            Tools.setLocalScale(obj, Vector3.one * 0.7f);
            Tools.setLocalPosition(obj, new Vector3(42, 42, 0f));
        }
        // The first child's image becomes a black silhouette, and the collider is disabled so the
        // button cannot be tapped.
        if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Use[thisNo] == -1) {
            transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = Color.black;
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Touch" && SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime < 0.3f) {
            //レイを消す
            if (GameObject.FindWithTag("Touch") != null) {
                Destroy(GameObject.FindWithTag("Touch"));
            }
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(0);
            b_touch = true;
        }
    }

    void TriggerAction() {
        b_touch = false;
        SingletonMonoBehaviour<LibraryManager>.Instance.i_index = thisNo;
        SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
        GameObject g_zoom = (GameObject)Instantiate(zoomObj, Vector3.zero, Quaternion.identity);
        g_zoom.name = "zoom";
        g_zoom.transform.SetParent(GameObject.Find("FadeBlack").transform);
        Tools.setLocalPosition(g_zoom, zoomObj.GetComponent<RectTransform>().localPosition);
        Tools.setLocalScale(g_zoom, Vector3.zero);
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
        // The badge exists only for NEW entries, so the state is changed to 2 only on the first
        // view.
        if (transform.FindChild("New") != null) {
            Destroy(transform.FindChild("New").gameObject);
            SingletonMonoBehaviour<DataManager>.Instance.Ai_Use[thisNo] = 2;
        }
    }

    //スクロールバー触ったらタッチキャンセル
    void ResetTouch(Vector2 vec2) {
        b_touch = false;
    }
    
	void Update () {
        // A touch lasting 0.3 seconds or more cancels any pending tap.
        if (SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime >= 0.3f) {
            b_touch = false;
        }
        if (Input.GetMouseButtonUp(0) && b_touch) {
            TriggerAction();
        }
	}
}
