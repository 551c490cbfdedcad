/*
 * Sets up the crash scene for the first placement when the talk panel starts. Start counts the
 * unplaced entries in Ai_Use to decide whether this is the first placement. On the first placement
 * it greys out and locks Akatarou and runs ie_FirstCrash; otherwise it only removes the blink
 * mark. ie_FirstCrash shows the crash message and waits for one press and release. It then unlocks
 * Akatarou, restores the percentage colour and destroys this object. EventManager.b_notRep is true
 * after Start in every case.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CrashTalkCtrl : MonoBehaviour
{

    bool b_first;

    // Use this for initialization
    void Start()
    {
        if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 13 && SingletonMonoBehaviour<DataManager>.Instance.i_chara == 2 && !SingletonMonoBehaviour<DataManager>.Instance.b_happy)
        {
            GameObject.Find("TalkText").GetComponent<Text>().text = "あわわわ・・・\nワシを連続タップしてくれぇ！";
        }

        /* 配置されていない要素だけを調べる */
        int nonReplaceNumber = 0;
        for (int i = 0; i < SingletonMonoBehaviour<DataManager>.Instance.Ai_Use.Length; i++)
        {
            // An entry below zero counts as unplaced; exactly 20 such entries marks the first
            // placement, whatever the array's length.
            if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Use[i] < 0)
            {
                nonReplaceNumber++;
            }
        }
        //配置状態を初配置かどうか判定する (配置されていない数が20個であれば初配置と判定する)
        if (nonReplaceNumber == 20)
        {
            //初配置
            b_first = true;
        }
        else
        {
            //初配置ではない場合に配置数を増やさないようにするフラグを立てる
            SingletonMonoBehaviour<EventManager>.Instance.b_notRep = true;
        }

        /* はじめての爆発 */
        if (b_first && !SingletonMonoBehaviour<EventManager>.Instance.b_notRep)
        {
            GameObject p = GameObject.Find("Percentage");
            p.GetComponent<Text>().color = Color.gray;
            Tools.setPapa(p, GameObject.Find("FadeBlack"));

            //初配置時の爆発で配置公が増えないようにする
            SingletonMonoBehaviour<EventManager>.Instance.b_notRep = true;
            //赤太郎のタップ判定を消して操作できないようにする
            GameObject.Find("Akatarou").GetComponent<BoxCollider2D>().enabled = false;
            GameObject.Find("Akatarou").GetComponent<Image>().color = Color.gray;
            Destroy(GameObject.Find("BlinkMark"));

            StartCoroutine(ie_FirstCrash());
        }
        // BlinkMark is destroyed only here or in the first-crash block, so it stays when b_first
        // is true but b_notRep was already set before Start.
        if (!b_first)
        {
            Destroy(GameObject.Find("BlinkMark"));
        }
    }

    /* はじめての赤太郎爆発 */
    IEnumerator ie_FirstCrash()
    {
        Debug.Log("FirstCrash.");
        // Waiting one frame lets this text replace the level-13 message that Start may have just
        // written.
        yield return null;
        GameObject.Find("TalkText").GetComponent<Text>().text = "なんと！\n垢太郎が崩れてしもうた！\nこねこねして、直すがよい！";

        /* %のテキストと背景色を変更 */
        GameObject per = GameObject.Find("Percentage");
        per.GetComponent<Text>().color = Color.gray;
        Tools.setPapa(per, GameObject.Find("FadeBlack"));

        /* タップ入力 */
        while (true)
        {
            // A complete tap, press then release, is needed before Akatarou becomes tappable
            // again; each loop yields, so the check runs once per frame.
            if (Input.GetMouseButtonDown(0)) { break; }
            yield return null;
        }

        /* リリース入力 */
        while (true)
        {
            if (Input.GetMouseButtonUp(0)) { break; }
            yield return null;
        }

        GameObject.Find("Akatarou").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.Find("Akatarou").GetComponent<Image>().color = Color.white;
        per.GetComponent<Text>().color = Color.white;
        Destroy(gameObject);

    }


    // Update is called once per frame
    void Update()
    {


    }
}
