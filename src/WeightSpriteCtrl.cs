/*
 * Shows the same level-range weight as a bar. Each frame after Start it stretches the first child
 * horizontally by the fraction of the range gained, capped at 1. It writes the total weight to
 * WeightTxt and the grams still needed to Percentage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WeightSpriteCtrl : MonoBehaviour {
    public float f_MAX;
    float f_WEIGHT;

    Text t_weight;
    Text t_percent;
    bool b_start;
    GameObject g_in;

	// Use this for initialization
	void Start () {
        t_weight = GameObject.Find("WeightTxt").GetComponent<Text>();
        t_percent = GameObject.Find("Percentage").GetComponent<Text>();
        g_in = transform.GetChild(0).gameObject;
        b_start = true;
	}

    /* 最大値を変更して割合を計算 */
    void ChangeScale() {
        int lv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
        int lv_pre = lv - 1;
        float d_u = 0.0f; float d_l = 0.0f ;
        if (lv == 0)
        {
            f_WEIGHT = SingletonMonoBehaviour<DataManager>.Instance.f_weight; 
            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(lv);
        }
        else
        {
            f_WEIGHT = SingletonMonoBehaviour<DataManager>.Instance.f_weight + SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(lv_pre);
            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(lv) - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(lv_pre);
        }
        // d_u is computed here but never read.
        d_u = f_MAX * 0.01f;//レベルアップ後の上乗せ量
        /* 最大量超えている場合はスケールを1にする */
        if (SingletonMonoBehaviour<DataManager>.Instance.f_weight / f_MAX > 1)
        {
            // For example, f_MAX 150 and f_weight 30 give d_l 0.2 and 残り:120g; f_weight 180 caps
            // d_l at 1 and shows 残り:0g.
            d_l = 1.0f;
        }else{
            d_l = SingletonMonoBehaviour<DataManager>.Instance.f_weight / f_MAX;
        }

        float d_Remaining = f_MAX - SingletonMonoBehaviour<DataManager>.Instance.f_weight;
        t_weight.text = f_WEIGHT.ToString("F1") + "g" ;
        if (d_Remaining <= 0) {
            t_percent.text = "残り:0g";
        }else{
            // Math.Round keeps one decimal, so 119.96 remaining shows as 120.
            t_percent.text = "残り:" + Math.Round(d_Remaining , 1) + "g";
        }

        // Only x is scaled, so the bar grows along its width while its height stays fixed.
        g_in.GetComponent<RectTransform>().localScale = new Vector3( d_l , 1.0f , 1.0f);

    }
	
	// Update is called once per frame
	void Update () {
        if (!b_start) {
            return;
        }
        ChangeScale();
	}
}
