/*
 * Shows the stamp image on numbered entries whose Ai_Goh count is 2 or more.
 */
using Holoville.HOTween;
using UnityEngine;

using UnityEngine.UI;

public class GohGetWinBackCtrl : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh.Length - 1; i++)
        {
            //ごう玉がひとつでも入っていたらスタンプを表示する
            if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[i] >= 2)
            {
                // Element i maps to the object named i + 1, so Ai_Goh[0] lights the stamp under
                // object 1; the final element is not checked.
                GameObject.Find("" + (i + 1) + "").transform.FindChild("stamp").GetComponent<Image>().enabled = true;
            }
        }

    }


    // Update is called once per frame
    void Update()
    {


    }
}
