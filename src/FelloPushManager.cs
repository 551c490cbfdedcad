using UnityEngine;
using System;

public class FelloPushManager : SingletonMonoBehaviour<FelloPushManager>
{

    public void Awake()
    {

        // Counts every tagged manager. A duplicate destroys itself here, and the original persists
        // across scene loads.
        GameObject[] obj = GameObject.FindGameObjectsWithTag("FelloManager");
        //FelloManagerが２個以上あれば消す
        if (obj.Length > 1)
        {
            Destroy(gameObject);
        }
        //自身を破壊しない
        else
        {
            DontDestroyOnLoad(gameObject);
        }
        //自分がインスタンスでなければ削除
        if (this != SingletonMonoBehaviour<FelloPushManager>.Instance)
        {
            Destroy(this.gameObject);
            return;
        }
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    /// <summary>
    /// プッシュ通知：全回復
    /// </summary>
    /// <param name="pauseStatus"></param>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Three points is treated as full, and no notification is scheduled.
            if (SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint >= 3) {
                return;
            }

            int i_excp = SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint;
            // Remaining time is i_TimeExp, the countdown to the next point, plus one hour for each
            // missing point after it. With 1 point and 600 s left that is 600 + 1 × 3600 = 4200 s.
            int i_time = SingletonMonoBehaviour<DataManager>.Instance.i_TimeExp + (2 - i_excp) * 3600;

            FelloPush felloPush = gameObject.GetComponent<FelloPush>();

            DateTime time = DateTime.Now;
			time = time.AddSeconds (i_time);

			Debug.Log(DateTime.Now + ":::" + time);

            // The "excp_max" identifier is passed on every pause.
            felloPush.ScheduleLocalNotification("うんどうが全回復したぞよ。れっつらスポーツじゃ～！", time, "excp_max");
        }
        else
        {
           
        }
    }


}
