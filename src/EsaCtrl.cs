/*
 * Controls one food item that wanders inside the box marked by the BL and TR objects and is eaten
 * when touched. Start runs ie_Move, which keeps picking a random point in that box, gliding there
 * and pausing. A Touch-tagged collider entering while no crash is in progress triggers the eat
 * sequence. The item greys out, plays sound 7, is handed to AkatarouCtrl.EsaEat, turns off its own
 * collider and swaps wandering for a short shake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EsaCtrl : MonoBehaviour
{
    //エサ消滅コルーチン
    IEnumerator ie_doMove;
    public float f_esaPoint;

    /* ログインAP */
    public int i_LoginAP = 300;


    // Use this for initialization
    void Start()
    {
        MoveStart();

    }



    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.tag == "Touch")
        {
            /* 赤太郎が爆発中はエサを食べれない */
            if (!SingletonMonoBehaviour<EventManager>.Instance.b_crash && !SingletonMonoBehaviour<EventManager>.Instance.b_crashed)
            {
                gameObject.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1.0f);

                //エサ効果音再生
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(7);

                GameObject.Find("Akatarou").GetComponent<AkatarouCtrl>().EsaEat(gameObject);



                // With the collider off, later touches raise no trigger events on this item.
                GetComponent<CircleCollider2D>().enabled = false; //タップ判定を先に消す

                MoveStop();

            }
        }
    }

    /* 開始 */
    public void MoveStart()
    {
        ie_doMove = ie_Move();
        StartCoroutine(ie_doMove);
    }

    /* 終了 */
    public void MoveStop()
    {
        // ie_doMove is set only by MoveStart, so calling MoveStop before that does nothing, not
        // even the shake.
        if (ie_doMove != null)
        {
            StopCoroutine(ie_doMove);
            StartCoroutine(ie_shake());
        }
    }

    /* 揺れ */
    IEnumerator ie_shake()
    {
        // Scale pulses 1.1, 0.92, 0.98 and back to 1.0, 0.1 seconds apart, ending at normal size
        // after 0.3 seconds.
        GetComponent<RectTransform>().localScale = new Vector3(1.1f, 1.1f, 1.1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<RectTransform>().localScale = new Vector3(0.92f, 0.92f, 0.92f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<RectTransform>().localScale = new Vector3(0.98f, 0.98f, 0.98f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /* 移動 */
    IEnumerator ie_Move()
    {

        /* 左下、右上のゲームオブジェクトの位置を取得 */
        Vector3 blp = GameObject.Find("BL").GetComponent<RectTransform>().localPosition;
        // The corner positions are read once, so moving BL or TR later does not change the wander
        // area.
        Vector3 trp = GameObject.Find("TR").GetComponent<RectTransform>().localPosition;

        while (true)
        {
            //始点の設定
            Vector3 fop = GetComponent<RectTransform>().localPosition;

            //終点の設定
            Vector3 top = new Vector3(UnityEngine.Random.Range(blp.x, trp.x), UnityEngine.Random.Range(blp.y, trp.y), 0.0f);

            float s_t = Time.time;
            float m_t = UnityEngine.Random.Range(0.5f, 1.0f); //着くまでに掛かる時間

            /* 0～1までを時間で経過させて線形補完で移動 */
            while (true)
            {
                // t runs from 0 to past 1 over m_t seconds; for example, m_t 0.8 gives t 0.5 after
                // 0.4 seconds, the midpoint. Lerp clamps t, so on the frame where t passes 1 the
                // item is placed exactly on top before the loop ends.
                float t = (Time.time - s_t) / m_t;
                GetComponent<RectTransform>().localPosition = Vector3.Lerp(fop, top, t);
                if (t > 1.0f)
                {
                    break;
                }
                yield return null;
            }

            /* 終点に着いてから指定秒まで待機 */
            yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f, 2.0f));
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
