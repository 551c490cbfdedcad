/*
 * Fills the zoom view for the selected reward, using LibraryManager's i_index to pick the sprite,
 * name image, intro text and quest condition. The reward image is then shrunk to fit inside
 * ZoomGohBack and reduced by a further 10 percent. Any mouse release closes the view by resetting
 * the touch layout and fade, requesting an interstitial through DataManager, and destroying the
 * object named zoom.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibGohZoomBack : MonoBehaviour {

	void Start () {
        int n = SingletonMonoBehaviour<LibraryManager>.Instance.i_index;
        GameObject obj_Name = transform.FindChild("Name").gameObject;
        GameObject obj_GohoubiZoom = transform.FindChild("ZoomGohBack").FindChild("ZoomGoh").gameObject;
        GameObject obj_ZoomGohBack = transform.FindChild("ZoomGohBack").gameObject;
        GameObject obj_IntroBack = transform.FindChild("IntroBack").FindChild("Introduction").gameObject;
        GameObject obj_Condition = obj_Name.transform.FindChild("condition").gameObject;
        //ズーム用ご褒美画像挿入
        Tools.SpriteResize(obj_GohoubiZoom, SingletonMonoBehaviour<LibraryManager>.Instance.As_Gohoubi[n]);
        //名前画像挿入
        Tools.SpriteResize(obj_Name, SingletonMonoBehaviour<LibraryManager>.Instance.As_GohName[n]);
        //ご褒美紹介文挿入
        obj_IntroBack.GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_GohIntro[n];
        //獲得条件記入
        obj_Condition.GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_GohQuest[n] + "！";
        //画像のサイズ調整
        float scaleX = 0;
        float scaleY = 0;
        //横が大きい場合
        if (obj_ZoomGohBack.GetComponent<RectTransform>().sizeDelta.x < obj_GohoubiZoom.GetComponent<RectTransform>().sizeDelta.x) {
            scaleX = obj_ZoomGohBack.GetComponent<RectTransform>().sizeDelta.x / obj_GohoubiZoom.GetComponent<RectTransform>().sizeDelta.x;
            Tools.setLocalScale(obj_GohoubiZoom, Vector3.one * scaleX);
        }
        //縦が大きい場合
        if (obj_ZoomGohBack.GetComponent<RectTransform>().sizeDelta.y < obj_GohoubiZoom.GetComponent<RectTransform>().sizeDelta.y) {
            scaleY = obj_ZoomGohBack.GetComponent<RectTransform>().sizeDelta.y / obj_GohoubiZoom.GetComponent<RectTransform>().sizeDelta.y;
            Tools.setLocalScale(obj_GohoubiZoom, Vector3.one * scaleY);
        }
        //両方大きい場合
        if (scaleX != 0 && scaleY != 0) {
            if (scaleX > scaleY) {
                Tools.setLocalScale(obj_GohoubiZoom, Vector3.one * scaleY);
            }
            else {
                Tools.setLocalScale(obj_GohoubiZoom, Vector3.one * scaleX);
            }
        }
        // In that example the final scale is 0.45. An image that already fits keeps its current
        // scale times 0.9.
        Tools.setLocalScale(obj_GohoubiZoom, obj_GohoubiZoom.GetComponent<RectTransform>().localScale * 0.9f);
    }

    void TriggerAction() {
        Debug.Log(1);
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
        Debug.Log(2);
        SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
        Debug.Log(3);
        SingletonMonoBehaviour<DataManager>.Instance.ShowInter_lib();
        Debug.Log(4);
        Destroy(GameObject.Find("zoom"));
        Debug.Log(5);
    }

    void Update() {
        if (Input.GetMouseButtonUp(0)) {
            TriggerAction();
        }
    }
}
