/*
 * Stages talk scenes eight to fourteen in the same way as the controller for stories one to seven.
 * TalkSwitcher maps each story number and touch count to sprite, visibility and BGM changes.
 * TalkEndGimic starts background fades or the FadeImage sequence in ie_FinWhite. For stories 12 to
 * 14, b_happy picks between two branches, each with its own sprite set and music. ShowQuestion,
 * ie_ChangeBG and ie_FinWhite all set DataManager's b_novelStop. The two coroutines clear it and
 * then call TriggerAction on this object's NovelTextCtrl.
 */
using UnityEngine;
using System.Collections;

public class KaiTalkCtrl : MonoBehaviour {

	/// <summary>
	/// Sprite sets per story, indexed by touch count; the not-happy branches of stories 12, 13 and
	/// 14 read As_Kai15, As_Kai16 and As_Kai17. As_Kai11 needs six entries.
	/// </summary>
	public Sprite[] As_Kai08;
	public Sprite[] As_Kai09;
	public Sprite[] As_Kai10;
	public Sprite[] As_Kai11;
	public Sprite[] As_Kai12;
	public Sprite[] As_Kai13;
	public Sprite[] As_Kai14;
	public Sprite[] As_Kai15;
	public Sprite[] As_Kai16;
	public Sprite[] As_Kai17;
	/// <summary>
	/// Backgrounds for stories 8 to 14; TalkEndGimic reads index 5, so six entries are needed.
	/// </summary>
	public Sprite[] As_room;
	public GameObject question;
	/// <summary>
	/// Chooses the branch for stories 12, 13 and 14 in both switchers; nothing in this class sets
	/// it.
	/// </summary>
	public bool b_happy;
	public GameObject black;

	void Start () {
		
	}
	
	//os_storyNo = 話の番号ex チュートリアル用など
	//os_touchConter = 進行度合い ex 次の効果音に何回目に変える、など
	public void TalkSwitcher(int i_storyNo,int i_touchConter,GameObject aka,GameObject back){
		
		// Stories and counts that are not listed change nothing.
		switch(i_storyNo){
			
			
		case 8:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[0]);
				Tools.SpriteResize(aka,As_Kai08[0]);
				break;
				
			case 11:
				Tools.SpriteResize(aka,As_Kai08[1]);
				break;
				
			
			}
			break;

		case 9:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[0]);
				// Story 9 hides the character at counts 0 and 4, and brings As_Kai09[0] back at
				// counts 2 and 7.
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
				break;
				
			case 2:
				Tools.SpriteResize(aka,As_Kai09[0]);
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
				break;
				
			case 4:
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
				break;

			case 7:
				Tools.SpriteResize(aka,As_Kai09[0]);
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
				break;
				
			case 12:
				Tools.SpriteResize(aka,As_Kai09[1]);
				// The answer panel for story 9 opens with As_Kai09[1] already set.
				ShowQuestion(i_storyNo);
				break;
				
			case 14:
				Tools.SpriteResize(aka,As_Kai09[2]);
				break;
				
			case 16:
				Tools.SpriteResize(aka,As_Kai09[1]);
				break;
				
			}
			break;

		case 10:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[1]);
				Tools.SpriteResize(aka,As_Kai10[0]);
				// Story 10 uses As_room[1]; the character hides at count 9 and returns with
				// As_Kai10[1] at count 11.
				break;
				
			case 9:
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
				break;
				
			case 11:
				Tools.SpriteResize(aka,As_Kai10[1]);
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
				break;
				
			case 13:
				Tools.SpriteResize(aka,As_Kai10[2]);
				break;

			case 14:
				Tools.SpriteResize(aka,As_Kai10[0]);
				break;

			case 20:
				Tools.SpriteResize(aka,As_Kai10[3]);
				break;

				
			}
			break;
			
			
		case 11:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[1]);
				Tools.SpriteResize(aka,As_Kai11[0]);
				break;
				
			case 5:
				Tools.SpriteResize(aka,As_Kai11[1]);
				break;
				
			case 8:
				Debug.Log(11);
				ShowQuestion(i_storyNo);
				break;
				
			case 10:
				Tools.SpriteResize(aka,As_Kai11[2]);
				break;
				
			case 13:
				Tools.SpriteResize(aka,As_Kai11[3]);
				break;
				
			case 15:
				Tools.SpriteResize(aka,As_Kai11[4]);
				break;
				
			case 17:
				Tools.SpriteResize(aka,As_Kai11[0]);
				break;
				
			case 21:
				// Counts 21 and 33 hide the character, and counts 22 and 34 show As_Kai11[5];
				// TalkEndGimic fades the background to As_room[2] at counts 22 and 34.
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
				break;
				
			case 22:
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
				Tools.SpriteResize(aka,As_Kai11[5]);
				break;
				
			case 26:
				Tools.SpriteResize(aka,As_Kai11[4]);
				break;
				
			case 29:
				Tools.SpriteResize(aka,As_Kai11[0]);
				break;
				
			case 33:
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
				break;
				
			case 34:
				aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
				Tools.SpriteResize(aka,As_Kai11[5]);
				break;
				
			}
			break;
			
			
		case 12:
			// In the happy branch the room is As_room[3] with the character hidden until count 1;
			// otherwise As_Kai15 is shown from count 0.
			if(b_happy == true){
				switch(i_touchConter){
				case 0:
					Tools.SpriteResize(back,As_room[3]);
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
					break;
					
				case 1:
					Tools.SpriteResize(aka,As_Kai12[0]);
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
					break;
					
				case 4:
					Tools.SpriteResize(aka,As_Kai12[1]);
					break;

				case 8:
					Tools.SpriteResize(aka,As_Kai12[0]);
					break;
					
				case 13:
					Tools.SpriteResize(aka,As_Kai12[2]);
					break;
					
				case 15:
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
					break;
					
				case 19:
					Tools.SpriteResize(aka,As_Kai12[3]);
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
					break;
				}
			}else{
				switch(i_touchConter){
				case 0:
					Tools.SpriteResize(back,As_room[3]);
					Tools.SpriteResize(aka,As_Kai15[0]);
					break;

				case 13:
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
					break;
					
				case 14:
					Tools.SpriteResize(aka,As_Kai15[1]);
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
					break;
				
				case 18:
					Tools.SpriteResize(aka,As_Kai15[2]);
					break;
				}

			}
			break;

		case 13:
			if(b_happy == true){
				switch(i_touchConter){
				case 0:
					Tools.SpriteResize(back,As_room[3]);
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
					break;
					
				case 3:
					Tools.SpriteResize(aka,As_Kai13[0]);
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
					break;
					
				case 4:
					// Happy story 13 hides the character at counts 4, 7 and 18 and shows it at 5
					// and 9; count 9 reuses whichever sprite was set last.
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
					break;
					
				case 5:
					// Calm02 starts at count 5 of this branch.
					SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Calm02);
					Tools.SpriteResize(aka,As_Kai13[1]);
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
					break;
					
				case 7:
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
					break;
					
				case 9:
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = true;
					break;
					
				case 12:
					Tools.SpriteResize(aka,As_Kai13[2]);
					break;
					
				case 18:
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
					break;
					
				case 20:
					break;
					
				}
			}else{

				switch(i_touchConter){
				case 0:
					// The not-happy branch stops the BGM at count 0 and uses As_room[2] with
					// As_Kai16.
					SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
					Tools.SpriteResize(back,As_room[2]);
					Tools.SpriteResize(aka,As_Kai16[0]);
					break;
					
				case 1:
					Tools.SpriteResize(aka,As_Kai16[1]);
					break;
					
				case 3:
					Tools.SpriteResize(aka,As_Kai16[0]);
					break;
				}

			}
			break;

		case 14:
			if(b_happy == true){
				switch(i_touchConter){
				case 0:
					// Stops whatever BGM is playing, such as Calm02 from happy story 13; Sunny03
					// follows at count 5.
					SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
					Tools.SpriteResize(back,As_room[3]);
					aka.GetComponent<UnityEngine.UI.Image> ().enabled = false;
					break;
					
				case 5:
					SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Sunny03);
					
					break;
				}

			}else{

				switch(i_touchConter){
				case 0:
					// The not-happy branch plays Calm02 from count 0, stops it at count 12 and
					// switches to Sunny03 at count 13, the count at which TalkEndGimic starts
					// ie_FinWhite.
					SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Calm02);
					Tools.SpriteResize(back,As_room[2]);
					Tools.SpriteResize(aka,As_Kai17[0]);
					break;
					
				case 5:
					Tools.SpriteResize(aka,As_Kai17[1]);
					break;
					
				case 6:
					Tools.SpriteResize(aka,As_Kai17[0]);
					break;
					
				case 12:
					SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
					break;
					
				case 13:
					SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Sunny03);
					Tools.SpriteResize(aka,As_Kai17[2]);
					break;
				
				case 15:
					Tools.SpriteResize(aka,As_Kai17[3]);
					break;
					
				case 17:
					Tools.SpriteResize(aka,As_Kai17[4]);
					break;
					
				case 21:
					Tools.SpriteResize(aka,As_Kai17[5]);
					break;

				}
			}
			break;
			
		}
	}

	//os_storyNo = 話の番号ex チュートリアル用など
	//os_touchConter = 進行度合い ex 次の効果音に何回目に変える、など
	public void TalkEndGimic(int i_storyNo,int i_touchConter,GameObject aka,GameObject back){

		// Logs the story and count on every call, including calls that match no case.
		Debug.Log("kai" + i_storyNo + "TALK::" + i_touchConter + "end");
		switch(i_storyNo){

		//アオミ展開
		case 11:
			switch(i_touchConter){
			case 22:
				ChangeBG(back,As_room[2]);
				break;

			case 34:
				ChangeBG(back,As_room[2]);
				break;
			}
			break;


			//カイ展開
		case 13:
			// Happy story 13: count 1 stops the BGM and plays sound effect 13, and count 20 fades
			// to As_room[4]; the other branch does nothing here.
			if(b_happy == true){	

				switch(i_touchConter){
				case 1:
					SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
					SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(13);
					break;

				case 20:
					ChangeBG(back,As_room[4]);
					break;
				}

			}else{
			
			}
			break;


		case 14:
			switch(i_touchConter){
			case 5:
				// Count 5 of happy story 14 fades to As_room[5], the same count at which
				// TalkSwitcher starts Sunny03.
				if(b_happy == true){
					ChangeBG(back,As_room[5]);
				}else{

				}
				break;

			case 13:
				if(b_happy == true){
				}else{
				
					// The hold is set here rather than inside ie_FinWhite, so it is in force
					// during that coroutine's first 1 s wait.
					SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;
					StartCoroutine(ie_FinWhite());
				}
				break;

		}
			break;

	}
}

	/// <summary>
	/// Sets the hold before starting ie_ChangeBG, which clears it when done.
	/// </summary>
	private void ChangeBG(GameObject back,Sprite spr){
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;

		StartCoroutine(ie_ChangeBG(back,spr));

	}

	private IEnumerator ie_ChangeBG(GameObject back,Sprite spr){
		// Waits 0.3 s, then polls each frame for a mouse press made while EventManager's
		// b_onetalkend is set; any other press is ignored.
		yield return new WaitForSeconds(0.3f);
		
		while(true){
			
			if(Input.GetMouseButtonDown(0)) {
				if(SingletonMonoBehaviour<EventManager>.Instance.b_onetalkend)break;
				
			}
			
			yield return null;
		}
		
		TalkBackCtrl.SetActive(false);
		
		//黒を時間をかけて表示
		GameObject cloneblack = Instantiate
			(black, Vector3.zero , Quaternion.identity) as GameObject;
		cloneblack.name = "Black";		//クローン生成
		
		Tools.setPapa(cloneblack,GameObject.Find("BackGround"));
		Tools.setLocalPosition(cloneblack,Vector3.zero);
		Tools.setLocalScale(cloneblack,Vector3.zero);
		cloneblack.GetComponent<UnityEngine.UI.Image>().color = new Color(0f,0f,0f,0f);
		
		
		Vector3 vor = new Vector3(0f,0f,0f);
		Vector3 vop = new Vector3(1f,1f,1f);
		
		float fStart = Time.time;
		// Each fade here takes 0.7 s, and fMax is reused for the fade-out. Lerp clamps t, so 0.35
		// s in gives alpha 0.5, and alpha reaches exactly 1 before the loop exits.
		float fMax = 0.7f;
		while(true){
			float t =(Time.time - fStart) / fMax;
			cloneblack.GetComponent<UnityEngine.UI.Image>().color = new Color(0f,0f,0f,Vector3.Lerp (vor,vop,t).x);
			if(1f < t ){
				break;
			}
			yield return null;
		}


		//背景をかえる
		Tools.SpriteResize(back,spr);
		
		//黒を時間をかけて消す
		vor = new Vector3(1f,1f,1f);
		vop = new Vector3(0f,0f,0f);
		
		// The fade-out restarts the clock and runs from alpha 1 to 0 over the same 0.7 s; while
		// the overlay was opaque only the sprite of back changed, not its scale or position.
		fStart = Time.time;
		while(true){
			float t =(Time.time - fStart) / fMax;
			cloneblack.GetComponent<UnityEngine.UI.Image>().color = new Color(0f,0f,0f,Vector3.Lerp (vor,vop,t).x);
			if(1f < t ){
				break;
			}
			yield return null;
		}


		Destroy(cloneblack);
		
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
		TalkBackCtrl.SetActive(true);
		// Needs a NovelTextCtrl on this same GameObject; it is called after the hold is released
		// and the talk back is enabled again.
		gameObject.GetComponent<NovelTextCtrl>().TriggerAction();
	}


	/// <summary>
	/// Waits 1 s, runs FadeImage over 0.3 s with the first flag true, releases the hold, waits 0.5
	/// s, runs FadeImage with that flag false, and then calls TriggerAction. Unlike ie_ChangeBG,
	/// this releases the hold before the second fade.
	/// </summary>
	IEnumerator ie_FinWhite(){
		
		yield return new WaitForSeconds(1f);
		
		SingletonMonoBehaviour<FadeManager>.Instance.FadeImage(0.3f,true,false);
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
		yield return new WaitForSeconds(0.5f);
		SingletonMonoBehaviour<FadeManager>.Instance.FadeImage(0.3f,false,false);
		
		transform.GetComponent<NovelTextCtrl>().TriggerAction();
	}

	/// <summary>
	/// Sets up the panel the same way as the other controller's ShowQuestion, but with a single
	/// prefab and two labels. Texts exist only for stories 9 and 11, and other stories leave the
	/// labels empty. Nothing here clears b_novelStop.
	/// </summary>
	private void ShowQuestion(int ilevel){
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;
		
		string sA = string.Empty;
		string sB = string.Empty;
		
		//クローン生成
		GameObject clonequestion = Instantiate
			(question, Vector3.zero , Quaternion.identity) as GameObject;

		clonequestion.name = "question";		//クローン生成
		clonequestion.transform.SetParent(GameObject.Find("BackGround").transform);	//BackGroundの子要素になる
		Tools.setLocalScale(clonequestion,Vector3.zero);
		// The clone is placed at the prefab's own local position under BackGround.
		Tools.setLocalPosition(clonequestion,question.GetComponent<RectTransform>().localPosition);
		
		switch(ilevel){
		case 9:
			sA = "A.「勝手に出歩いちゃダメじゃない」";
			sB = "B.「ありがとう」";
			break;
		case 11:
			sA = "A.「まさか、病気！？」";
			sB = "B.「恋だ」";
			break;

			
			
		default: 	break;
		}

		// The labels are looked up by name after the clone is created.
		GameObject.Find("AText").GetComponent<UnityEngine.UI.Text>().text = sA;
		GameObject.Find("BText").GetComponent<UnityEngine.UI.Text>().text = sB;
		

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
