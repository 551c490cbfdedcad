/*
 * Sets up a screen whose Start starts background music and records a reached ending in
 * DataManager. It also starts a reward once every Ai_Aka entry is non-negative, and it may show an
 * after-ending overlay. A touch collider entering it picks the next scene from saved progress and
 * fades to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TopBackCtrl : MonoBehaviour
{
	//エンディングエフェクトのPrefab
	public GameObject g_EndAfter;
	//OnTrigger二重発火対策
	private bool b_tap = false;
	
	// Use this for initialization
	void Start ()
    {
		StartCoroutine (ie_playBGM ());
		SingletonMonoBehaviour<DataManager>.Instance.f_esaNokori = 0.0f;

		// Level 14 or more counts as a reached ending: the happy flag picks slot 9 (14−5),
		// otherwise slot 6 (14−8), in the character's Ab_Aka array, and the matching Ai_Aka entry
		// is set to 1 if still negative. Character 1 uses Ai_Aka 17 or 14, character 2 uses 27 or
		// 24, and character 3 uses 37 or 34; any other character records nothing but still resets
		// level and character to 0.
		if (SingletonMonoBehaviour<DataManager>.Instance.i_level >= 14)
		{
			int i_bedNo = 14;
			bool b_happy = SingletonMonoBehaviour<DataManager>.Instance.b_happy;

			switch(SingletonMonoBehaviour<DataManager>.Instance.i_chara)
			{
				case 1:
					if(b_happy)
					{
						SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_y[i_bedNo-5] = true;
						if(SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+3] < 0)
							SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+3] = 1;
					}
					else
					{
						SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_y[i_bedNo-8] = true;
						if(SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo] < 0)
							SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo] = 1;
					}
					break;

				case 2:
					if(b_happy)
					{
						SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_x[i_bedNo-5] = true;
						if(SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+10+3] < 0)
							SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+10+3] = 1;
					}
					else
					{
						SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_x[i_bedNo-8] = true;
						if(SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+10] < 0)
							SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+10] = 1;
					}
					break;

				case 3:
					if(b_happy)
					{
						SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r[i_bedNo-5] = true;
						if(SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+20+3] < 0)
							SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+20+3] = 1;
					}
					else
					{
						SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r[i_bedNo-8] = true;
						if(SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+20] < 0)
							SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_bedNo+20] = 1;
					}
					break;

			}
			SingletonMonoBehaviour<DataManager>.Instance.i_level = 0;
			SingletonMonoBehaviour<DataManager>.Instance.i_chara = 0;
		}


		// 現在のネットワークの状態を取得
		NetworkReachability reachability = Application.internetReachability;
		
		// Reachability is only logged; no branch changes behavior.
		if (reachability == NetworkReachability.NotReachable) 
		{
			// ネットワークには到達不可
			Debug.Log("ネットワークには到達不可");
		}else if (reachability == NetworkReachability.ReachableViaCarrierDataNetwork) 
		{
			// キャリアデータネットワーク経由で到達可能
			Debug.Log("キャリアデータネットワーク経由で到達可能");
		}else if (reachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			// Wifiまたはケーブル経由で到達可能
			Debug.Log("Wifiまたはケーブル経由で到達可能");
		}

		// Movie rewards are initialized only on Android and iPhone players.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		AdfurikunMovieRewardUtility.instance.initializeMovieReward ();

		GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject obj in objs)
		{
			// Each Player-tagged particle system gets its own speed between 0.1 and 0.5.
			obj.GetComponent<ParticleSystem>().playbackSpeed = Random.Range(0.1f,0.5f);
		}

		//全員分のエンディングを見終わっていて、
		//ごほうびを開始してない場合、開始する。
		bool b_complate = true;
		// Any negative Ai_Aka entry blocks the reward, and an empty array counts as complete;
		// Ai_Goh[20] becomes 2 only while it is still negative.
		foreach(int i in SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka)
		{
			if(i < 0)
			b_complate = false;
		}
		if(b_complate && SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[20] < 0)
			SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[20] = 2;
			

		// The flag is cleared before the coroutine starts, so the overlay runs once per setting of
		// the flag.
		if(SingletonMonoBehaviour<EventManager>.Instance.b_endingAfter)
		{
			SingletonMonoBehaviour<EventManager>.Instance.b_endingAfter = false;
			StartCoroutine(ie_endingAfter());
		}
    }

	IEnumerator ie_endingAfter()
	{
		bool b_complate = true;
		// All three arrays are checked up to Ab_Aka_r's length; if every flag is set, the overlay
		// is skipped.
		for(int i = 0; i < SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r.Length;i++)
		{
			if(!SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_y[i])
			b_complate = false;
			if(!SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_x[i])
			b_complate = false;
			if(!SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r[i])
			b_complate = false;
		}

		if(b_complate)
		yield break;
		
		// The screen is grayed, then the overlay is parented under FadeBlack with zero position
		// and unit scale.
		SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
		GameObject obj = Instantiate (g_EndAfter, Vector3.zero, Quaternion.identity) as GameObject;
		obj.name = "EndAfter";
		Tools.setPapa (obj, GameObject.Find("FadeBlack"));
		Tools.setLocalPosition (obj, Vector3.zero);
		Tools.setLocalScale (obj, Vector3.one);
		SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();

		yield return null;
	}

	IEnumerator ie_Kirari()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");

		int i_rnd = 0;
		int i_cnt = 0;

		while(true)
		{
			foreach(GameObject obj in objs)
			{
				obj.GetComponent<ParticleSystemRenderer>().enabled = false;
			}

			// Each cycle lights 3 to 6 random picks (repeats possible) for 0.1 s, then keeps all
			// of them hidden for 0.5 to 1 s.
			i_cnt = Random.Range(3,7);
			for(int i = 0; i < i_cnt;i++)
			{
				i_rnd = Random.Range(0,objs.Length);
				objs[i_rnd].GetComponent<ParticleSystemRenderer>().enabled = true;
			}
			yield return new WaitForSeconds (0.1f);

			foreach(GameObject obj in objs)
			{
				obj.GetComponent<ParticleSystemRenderer>().enabled = false;
			}

			yield return new WaitForSeconds (Random.Range(0.5f,1f));
		}
	}

	IEnumerator ie_playBGM()
	{

		// Music starts after one second at half volume; TriggerAction raises it back to 1.
		yield return new WaitForSeconds(1f);
		SingletonMonoBehaviour<SoundManager> .Instance.PlayBGM (3);
		SingletonMonoBehaviour<SoundManager> .Instance.volume.BGM = 0.5f;
	}
	
	void TriggerAction()
	{
		if(b_tap)
		return;
		
		if(SingletonMonoBehaviour<DataManager>.Instance.DataCheck())
		{
			// At level 7 with none of answers 1 to 3, or at level 11 with neither answer 4 nor 5,
			// the level steps back by one and the novel scene plays again.
			if(SingletonMonoBehaviour<DataManager>.Instance.i_level == 7 && 
			!SingletonMonoBehaviour<DataManager>.Instance.b_answer1 && !SingletonMonoBehaviour<DataManager>.Instance.b_answer2 && !SingletonMonoBehaviour<DataManager>.Instance.b_answer3)
			{
				SingletonMonoBehaviour<DataManager>.Instance.i_level = 6;
				SingletonMonoBehaviour<DataManager>.Instance.i_chara = 0;
				SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("NovelScene", 1.0f, true);	
				b_tap = true;

			}else if(SingletonMonoBehaviour<DataManager>.Instance.i_level == 11 && 
			         !SingletonMonoBehaviour<DataManager>.Instance.b_answer4 && !SingletonMonoBehaviour<DataManager>.Instance.b_answer5){

				// This branch, unlike the others, leaves b_tap false.
				SingletonMonoBehaviour<DataManager>.Instance.i_level = 10;
				SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("NovelScene", 1.0f, true);	
			}else
			{
				SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("RoomScene",1.0f,true);
				b_tap = true;
			}
		}else{
			// When DataCheck fails, the character is set to −1 before the novel scene loads.
			SingletonMonoBehaviour<DataManager>.Instance.i_chara = -1;
			SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("NovelScene",1.0f,true);
			b_tap = true;
		}

		// Runs whichever scene was chosen.
		SingletonMonoBehaviour<UIManager>.Instance.BannerShow();
		SingletonMonoBehaviour<SoundManager> .Instance.volume.BGM = 1;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Only objects tagged Touch trigger this, and only while no fade is running.
		if(col.gameObject.tag == "Touch" && !SingletonMonoBehaviour<FadeManager>.Instance.b_isfade)
		TriggerAction();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
