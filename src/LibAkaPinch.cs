/*
 * Scales this UI element with a two-finger pinch. Update arms the pinch when either of two touches
 * begins and passes both positions to posUpd each frame. posUpd records the starting distance and
 * scale once, then sets the scale to the distance ratio times that starting scale, kept within
 * 0.24 to 1.10. Lifting a finger resets both flags, so the next pinch starts fresh.
 */
using UnityEngine;

public class LibAkaPinch : MonoBehaviour
{

    bool b_pinchStart;//タッチ中
    bool b_firstTouch;//初回タッチ
    float f_firstDistance;//初回タッチの時の距離
    float f_fitstScale;//初回タッチ時のスケール

    Touch t1;
    Touch t2;


    // Use this for initialization
    void Start()
    {

    }

    void posUpd(Vector2 t1, Vector2 t2)
    {
        Vector3 t1_pos = t1;
        Vector3 t2_pos = t2;

        if (!b_firstTouch)
        {
            /* Localscale (ローカルスケール)と transform.lossyScale(絶対的なスケール) の違い
             * Localscaleは自分の親からの倍率。lossylossy(ロッシースケール)は継承元含めた親の全ての倍率を合計した絶対的なスケールになるとの事
            */

            f_fitstScale = this.gameObject.GetComponent<RectTransform>().localScale.x;
            f_firstDistance = Vector3.Distance(t1_pos, t2_pos);
            b_firstTouch = true;
        }

        //変形中に最小値を下回った場合は最小値に戻す
        if (this.gameObject.GetComponent<RectTransform>().localScale.x < 0.24f)
        {
            this.gameObject.GetComponent<RectTransform>().localScale = Vector3.one * 0.24f;
            return;
        }

        // For example, with a starting scale of 0.5 at 200 pixels apart and fingers now 300 apart:
        // 300 / 200 * 0.5 = 0.75.
        float f_scale = (Vector3.Distance(t1_pos, t2_pos) / f_firstDistance) * f_fitstScale;

        if (f_scale < 0.24f || f_scale > 1.10f)
        {

            // Out-of-range results are ignored rather than clamped, so the scale stays at its last
            // accepted value.
            return;
        }

        this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(f_scale, f_scale, f_scale);
    }


    // Update is called once per frame
    void Update()
    {
        //ピンチ
        if (Input.touchCount == 2)
        {
            //タッチ情報を取得
            t1 = Input.touches[0];
            t2 = Input.touches[1];

            if (t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began)
            {
                b_pinchStart = true;
            }
            if (b_pinchStart)
            {
                posUpd(t1.position, t2.position);
            }
        }

        if (Input.touchCount < 2)
        {
            b_pinchStart = false;
            b_firstTouch = false;
        }
    }
}
