using UnityEngine;
using UnityEngine.UI;

public class BtnExerciseCtrl : MonoBehaviour {
    
    long l_adtime;
    System.DateTime AdDateTime;
    System.DateTime NowDateTime;
    System.TimeSpan tsOneHour;

    bool b_start;

	// Use this for initialization
	void Start () {
        
    }

    // Update is called once per frame
	void Update () {

		// 条件 : ゼロチャージが時間がおわり、且つ運動チャージがゼロ以下
		string str_zcharge = PlayerPrefs.GetString("ADMOVE");
		// ゼロチャージ設定されていないときはスキップする
		if (str_zcharge == string.Empty) {
			// An empty ADMOVE means no zero-charge time was ever stored.
			return;
		}
	
		// real time clock を何々に変換
		l_adtime = System.Convert.ToInt64 (str_zcharge);		
		// string型を日付型に変換
		AdDateTime = new System.DateTime (l_adtime);		
		// 現在時間を取得 
		NowDateTime = System.DateTime.Now;            
		// 比較対象を１時間に設定
		tsOneHour = new System.TimeSpan (1, 0, 0);       

		// Unlocks the ad recharge only after more than an hour has passed since the stored time,
		// and only while exercise points are exactly 0.
		if (AdDateTime + tsOneHour < NowDateTime && SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint == 0) {
			if (!SingletonMonoBehaviour<EventManager>.Instance.b_AdGet) {
				//ゼロチャージ可能にする。
				SingletonMonoBehaviour<EventManager>.Instance.b_AdGet = true;
			}
		} else {
		}
	}

    

}
