/*
 * Each frame after Start, fills the Slider with the percentage of the current level's weight range
 * already gained. It also writes the total weight to WeightTxt, with one decimal and a g suffix.
 */
using UnityEngine;

using UnityEngine.UI;

public class WeightGaugeCtrl : MonoBehaviour
{

    public float f_MAX;
    float f_WEIGHT;

    Text t_weight;
    bool b_start;

    // Use this for initialization
    void Start()
    {
        t_weight = GameObject.Find("WeightTxt").GetComponent<Text>();

        b_start = true;
    }

    /* 最大値を変更して割合を計算 */
    void ChangeScale()
    {
        int lv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
        int lv_pre = lv - 1;
        if (lv == 0)
        {
            f_WEIGHT = SingletonMonoBehaviour<DataManager>.Instance.f_weight; 
            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(lv);
        }
        else
        {
            // f_weight counts from the previous level's threshold: with thresholds 100 and 250 at
            // level 1 and f_weight 30, the text shows 130.0g, f_MAX is 150 and i_Weight becomes
            // 20.
            f_WEIGHT = SingletonMonoBehaviour<DataManager>.Instance.f_weight + SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(lv_pre);
            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(lv) - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(lv_pre);
        }
        // Negative percentages are stored as 0; there is no upper cap here.
        if ( Mathf.RoundToInt(SingletonMonoBehaviour<DataManager>.Instance.f_weight / f_MAX * 100) < 0){
            SingletonMonoBehaviour<DataManager>.Instance.i_Weight = 0;
        }
        else
        {
            SingletonMonoBehaviour<DataManager>.Instance.i_Weight = Mathf.RoundToInt(SingletonMonoBehaviour<DataManager>.Instance.f_weight / f_MAX * 100);
        }

        t_weight.text = f_WEIGHT.ToString("F1") + "g" ;

        transform.GetComponent<Slider>().value = SingletonMonoBehaviour<DataManager>.Instance.i_Weight;

    }

    // Update is called once per frame
    void Update()
    {
        if (b_start)
        {
            ChangeScale();
        }
    }


}
