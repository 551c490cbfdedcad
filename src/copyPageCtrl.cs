/*
 * Runs on both the Left and Right page buttons of a paged viewer whose panels are children of
 * Scrollbar. A Touch-tagged contact plays sound 0 and shifts every panel 610 up for Right or 610
 * down for Left. The panel sitting at (0, -50) is the page on show. Every frame ChangePage hides
 * and disables Left when Panel1 is on show and Right when Panel8 is, and otherwise enables both.
 */
using UnityEngine;

public class copyPageCtrl : MonoBehaviour {

    GameObject obj;
    bool b_right;
    bool b_last;
    bool b_adshow;

	// Use this for initialization
	void Start () {
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
        obj = GameObject.Find("Scrollbar");
        // The role comes from the object name: only an object named Right moves panels up; any
        // other name acts as Left.
        if (gameObject.name == "Right") {
            b_right = true;
        }
        else
        {
            b_right = false;
        }
        ChangePage();
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Touch")
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(0);
            if (b_right)
            {
                foreach (Transform child in obj.transform)
                {
                    RectTransform r_child = child.GetComponent<RectTransform>();
                    r_child.localPosition = r_child.localPosition + new Vector3(0.0f, 610.0f, 0.0f);
                }

                // When a Right move brings Panel8 to (0, -50), the Button image is shown and
                // GoodAdShow_PIC is called; for example, a panel at y -660 reaches -50 after one
                // press.
                if (GameObject.Find("Panel8").GetComponent<RectTransform>().localPosition == new Vector3(0.0f, -50.0f, 0.0f))
                {
                    GameObject.Find("Button").GetComponent<UnityEngine.UI.Image>().enabled = true;
                    SingletonMonoBehaviour<DataManager>.Instance.GoodAdShow_PIC();
                    Debug.Log("AD SHOW");
                }
            }
            else
            {
                foreach (Transform child in obj.transform)
                {
                    RectTransform r_child = child.GetComponent<RectTransform>();
                    r_child.localPosition = r_child.localPosition + new Vector3(0.0f, -610.0f, 0.0f);
                }
            }
        }
    }

    void ChangePage(){

		if( GameObject.Find("Panel1").GetComponent<RectTransform>().localPosition == new Vector3(0.0f, -50.0f, 0.0f) ){
            /* 1枚目の場合 左ボタン非表示 */
            GameObject.Find("Left").GetComponent<UnityEngine.UI.Image>().enabled = false;
            // Disabling the collider is what stops further presses at either end, since a disabled
            // collider raises no trigger events.
            GameObject.Find("Left").GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (GameObject.Find("Panel8").GetComponent<RectTransform>().localPosition == new Vector3(0.0f, -50.0f, 0.0f))
        {
            /* 8 = 最終ページの場合 右ボタン非表示 */
            GameObject.Find("Right").GetComponent<UnityEngine.UI.Image>().enabled = false;
            GameObject.Find("Right").GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            GameObject.Find("Left").GetComponent<UnityEngine.UI.Image>().enabled = true;
            GameObject.Find("Left").GetComponent<BoxCollider2D>().enabled = true;
            GameObject.Find("Right").GetComponent<UnityEngine.UI.Image>().enabled = true;
            GameObject.Find("Right").GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    // Update is called once per frame
    void Update () {
        ChangePage();
	}
}
