/*
 * Makes one page in the reward list tappable. A short touch arms b_touch, and the next mouse
 * release opens the zoom view for this page's index. The armed tap is cleared by a touch held 0.3
 * seconds or longer, by any scroll movement of ScrollView, or by overlapping HeaderPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibGohListBtn : MonoBehaviour {
    private int thisNo;

    private bool b_touch;
    public GameObject zoomObj;
    ScrollRect scroll;

    // Use this for initialization
	void Start () {
        scroll = GameObject.Find("ScrollView").GetComponent<ScrollRect>();
        // LibGohBack names pages by their 0-based index, so no offset is subtracted here, unlike
        // the scene item controller.
        thisNo = int.Parse(name);
        scroll.onValueChanged.AddListener(ResetTouch);
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Touch" && SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime < 0.3f) {
            //レイを消す
            if (GameObject.FindWithTag("Touch") != null) {
                Destroy(GameObject.FindWithTag("Touch"));
            }
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(0);
            b_touch = true;
        }
    }

    void OnTriggerStay2D(Collider2D col) {
        // Prevents a page scrolled under the header from opening when the touch is released there.
        if (col.gameObject.name == "HeaderPanel") {
            b_touch = false;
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
        if (transform.FindChild("New") != null) {
            Destroy(transform.FindChild("New").gameObject);
            // Storing 3 keeps the New badge away the next time the list is built.
            SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[thisNo] = 3;
        }
    }

    //スクロールバー触ったらタッチキャンセル
    void ResetTouch(Vector2 vec2) {
        b_touch = false;
    }

    void Update() {
        if (SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime >= 0.3f) {
            b_touch = false;
        }
        if (Input.GetMouseButtonUp(0) && b_touch) {
            TriggerAction();
        }
    }
}
