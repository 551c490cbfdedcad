/*
 * Each frame after Start, sets whether ExeDoBtn is interactable from the i_ExcPoint count and the
 * ad flag. It then writes DataManager's i_TimeExp seconds into this object's Text as hours,
 * minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExeciseTimeCtrl : MonoBehaviour {
    private int Hour;
    private int Minitue;
    private int Second;

    private bool b_start;

	// Use this for initialization
	void Start () {
        b_start = true;
	}

    private void UpDateDisplay()
    {
        if (SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint == 0) {
            // With zero points and an ad obtained, the button is left as it is. With zero points
            // and no ad, it is disabled if it still exists.
            if(SingletonMonoBehaviour<EventManager>.Instance.b_AdGet){

            }else{
                if (GameObject.Find("ExeDoBtn") != null) {
                    GameObject.Find("ExeDoBtn").GetComponent<Button>().interactable = false;
                }
            }
        } else if (Application.loadedLevelName != "TutrialScene" && GameObject.Find("ExeDoBtn") != null) {
            // Outside the tutorial the do button is enabled again, unless the buy layout removed it.
            GameObject.Find ("ExeDoBtn").GetComponent<Button>().interactable = true;
        }
        // Hours are not wrapped, and D2 only pads to two digits, so 360000 seconds prints 100
        // hours.
        Hour = SingletonMonoBehaviour<DataManager>.Instance.i_TimeExp / 3600;
        Minitue = SingletonMonoBehaviour<DataManager>.Instance.i_TimeExp / 60;
        Second = SingletonMonoBehaviour<DataManager>.Instance.i_TimeExp % 60;

        // Total minutes wrap into 0 to 59. For example, 3725 seconds gives 1 hour, 62 % 60 = 2
        // minutes and 5 seconds, shown as 01:02:05.
        Minitue = Minitue%60;
        gameObject.GetComponent<Text>().text = string.Format("回復まで：{0:D2}:{1:D2}:{2:D2}",Hour,Minitue,Second);
    }

    // Update is called once per frame
    void Update () {
        if (!b_start) {
            return;
        }
        UpDateDisplay();
    }
}
