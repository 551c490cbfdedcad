/*
 * Controls one reward item placed in a scene. Its index is its object name minus one, and its
 * Ai_Goh state decides whether it gets a New badge and whether it stays at all. OnTriggerEnter2D
 * records a tap only while the touch is still short. Update turns the next mouse release into
 * TriggerAction, which opens the zoom view for this index, clears the badge and marks the entry as
 * seen. A touch held 0.3 seconds or longer cancels the pending tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibGohItemCtrl : MonoBehaviour {
    private int thisNo;

    private bool b_touch;
    public GameObject zoomObj;
    public GameObject mark;
    public Sprite s_makr;

	void Start () {
        // Names here are 1-based, so an object named 5 reads Ai_Goh[4]. A non-numeric name makes
        // int.Parse throw.
        thisNo = int.Parse(name) - 1;
        if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[thisNo] == (int)DataManager.LIB_STATUS.MOVED) {
            //NEWマーク挿入
            GameObject obj = (GameObject)GameObject.Instantiate(mark, Vector3.zero, Quaternion.identity);
            obj.name = "New";
            Tools.setPapa(obj, gameObject);
            Tools.setLocalScale(obj, Vector3.one);
            Tools.setLocalPosition(obj, Vector3.zero);
            Tools.SpriteResize(obj, s_makr);

            // Each index has its own badge offset relative to the item. An index with no case
            // keeps the origin position set above.
            switch (thisNo) {
                case 0: Tools.setLocalPosition(obj, new Vector2(59.6f, 126.7f)); break;
                case 1: Tools.setLocalPosition(obj, new Vector2(45.9f, 25.1f)); break;
                case 2: Tools.setLocalPosition(obj, new Vector2(29.2f, 11.5f)); break;
                case 3: Tools.setLocalPosition(obj, new Vector2(36.4f, -45.3f)); break;
                case 4: Tools.setLocalPosition(obj, new Vector2(14.2f, 33.5f)); break;
                case 5: Tools.setLocalPosition(obj, new Vector2(24.1f, 26f)); break;
                case 6: Tools.setLocalPosition(obj, new Vector2(15.5f, 25.9f)); break;
                case 7: Tools.setLocalPosition(obj, new Vector2(32.9f, 21f)); break;
                case 8: Tools.setLocalPosition(obj, new Vector2(50f, 60f)); break;
                case 9: Tools.setLocalPosition(obj, new Vector2(0, -22.6f)); break;
                case 10: Tools.setLocalPosition(obj, new Vector2(30.4f, 34f)); break;
                case 11: Tools.setLocalPosition(obj, new Vector2(35.3f, 54.9f)); break;
                case 12: Tools.setLocalPosition(obj, new Vector2(42.4f, 20.6f)); break;
                case 13: Tools.setLocalPosition(obj, new Vector2(-92.7f, -33.6f)); break;
                case 14: Tools.setLocalPosition(obj, new Vector2(13f, 24f)); break;
                case 15: Tools.setLocalPosition(obj, new Vector2(13f, 24f)); break;
                case 16: Tools.setLocalPosition(obj, new Vector2(13f, 24f)); break;
                case 17: Tools.setLocalPosition(obj, new Vector2(34.5f, 66.2f)); break;
                case 18: Tools.setLocalPosition(obj, new Vector2(43.1f, 58.8f)); break;
                case 19: Tools.setLocalPosition(obj, new Vector2(8.8f, 76.9f)); break;
                case 20: Tools.setLocalPosition(obj, new Vector2(65f, 7f)); break;
                default: break;
            }
        }
        // Any entry below 2 removes the whole item from the scene, including a badge just created
        // above, so only entries at 2 or higher remain visible.
        if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[thisNo] < 2) {
            Destroy(gameObject);
            return;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Touch" && SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime < 0.3f) {
            //レイを消す
            if (GameObject.FindWithTag("Touch") != null) {
                // Destroying the touch object stops this same touch from entering any other
                // collider.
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
        if (transform.FindChild("New") != null) {
            Destroy(transform.FindChild("New").gameObject);
            // Storing 3 marks the entry as seen, and LibGohBack drops the New badge for that
            // value.
            SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[thisNo] = 3;
        }
        gameObject.GetComponent<Image>().color = Color.white;
    }
	
	void Update () {
        if (SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime >= 0.3f) {
            b_touch = false;
        }
        // A tap fires only on mouse release, and only if nothing has cleared b_touch since the
        // touch began.
        if (Input.GetMouseButtonUp(0) && b_touch) {
            Debug.Log("touch gohoubi!!");
            TriggerAction();
        }
	}
}
