/*
 * Shows how many rewards are at status 2 or higher by counting Ai_Goh entries above 1 against a
 * fixed total of 20, writing the result into two text objects after resetting the banner position.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibGohoubiBack : MonoBehaviour {

	void Start () {
        SingletonMonoBehaviour<UIManager>.Instance.BannerPosDefault();
        GameObject obj = GameObject.Find("Complete");
        GameObject obj2 = GameObject.Find("Complete_");
        int complete = 0;
        int all = 20;
        foreach(int n in SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh){
            if (n > 1) {
                complete++;
            }
        }
        obj.GetComponent<Text>().text = complete + "／" + all;
        obj2.GetComponent<Text>().text = complete + "／" + all;
	}

	void Update () {
	}
}
