/*
 * Shows a completion count in two text objects as "complete / all", after resetting the banner
 * position; it then resets the touch layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibAkatarouBack : MonoBehaviour {

	void Start () {
        SingletonMonoBehaviour<UIManager>.Instance.BannerPosDefault();
        GameObject obj = GameObject.Find("Complete");
        GameObject obj2 = GameObject.Find("Complete_");
        int complete = 0;
        int all = SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka.Length;
        int[] flag = SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka;
        for (int i = 0; i < all; i++) {
            // Any positive value counts as collected, and zero or negative values do not, so an
            // empty array shows "0 / 0".
            if (flag[i] > 0)
                complete++;
        }
        obj.GetComponent<Text>().text = complete + " / " + all;
        obj2.GetComponent<Text>().text = complete + " / " + all;
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
    }
	
	// Update is called once per frame
	void Update () {
	}
}
