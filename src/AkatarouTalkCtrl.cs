/*
 * Drives the staging of talk scenes one to seven: for each story number and touch count it swaps
 * the background and character sprites, hides or shows the character, zooms the background, and at
 * set counts opens an answer panel. TalkSwitcher handles the per-count changes, while TalkEndGimic
 * handles the counts that need a background swap behind a black fade. The question panel and the
 * fade both set DataManager's b_novelStop. The fade coroutine clears it again and calls
 * TriggerAction on the NovelTextCtrl of this same GameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AkatarouTalkCtrl : MonoBehaviour {

	/// <summary>
	/// One sprite array per story, indexed by touch count in TalkSwitcher; story 5 reads index 3,
	/// so As_aka05 needs four entries.
	/// </summary>
	public Sprite[] As_aka01;
	public Sprite[] As_aka02;
	public Sprite[] As_aka03;
	public Sprite[] As_aka04;
	public Sprite[] As_aka05;
	public Sprite[] As_aka06;
	public Sprite[] As_aka07;
	/// <summary>
	/// question is the answer panel for stories 2 and 4, and question2 is the one for story 7; the
	/// local position of question is used to place either clone.
	/// </summary>
	public GameObject question;
	public GameObject question2;
	/// <summary>
	/// Backgrounds shared by all seven stories: TalkSwitcher reads indices 0 to 3 and TalkEndGimic
	/// reads index 4, so five entries are needed.
	/// </summary>
	public Sprite[] As_room;
	/// <summary>
	/// Prefab for the overlay that ie_ChangeBG clones and fades.
	/// </summary>
	public GameObject black;

	void Start () {
	}

	//os_storyNo = 話の番号ex チュートリアル用など
	//os_touchConter = 進行度合い ex 次の効果音に何回目に変える、など
	public void TalkSwitcher(int i_storyNo,int i_touchConter,GameObject aka,GameObject back){
		// Story numbers outside 1 to 7, and counts not listed in a story's inner switch, change
		// nothing.
		switch(i_storyNo){

		case 1:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[0]);
				Tools.SpriteResize(aka,As_aka01[0]);
				break;
		
			case 4:
				Tools.SpriteResize(aka,As_aka01[1]);
				break;

			case 9:
				Tools.SpriteResize(aka,As_aka01[0]);
				break;
			
			}
			break;

		case 2:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[1]);
				Tools.SpriteResize(aka,As_aka02[0]);
				break;
				
				
			case 4:
				Tools.SpriteResize(aka,As_aka02[1]);
				break;
				
			case 5:
				Tools.SpriteResize(aka,As_aka02[2]);
				break;
				
			case 8:
				ShowQuestion(i_storyNo);
				break;

			case 9:
				break;
				
			}
			break;

		case 3:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[1]);
				// From story 3 on, count 0 hides the character Image so the room shows alone until
				// a later count enables it and sets the sprite.
				aka.GetComponent<Image>().enabled = false;
				break;

			case 8:
				aka.GetComponent<Image>().enabled = true;
				Tools.SpriteResize(aka,As_aka03[0]);
				break;
				
			case 12:
				Tools.SpriteResize(aka,As_aka03[1]);
				break;
				
			}
			break;

		case 4:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[2]);
				aka.GetComponent<Image>().enabled = false;
				break;
			case 5:
				aka.GetComponent<Image>().enabled = true;
				Tools.SpriteResize(aka,As_aka04[0]);
				break;
				
				
			case 11:
				Tools.SpriteResize(aka,As_aka04[1]);
				ShowQuestion(i_storyNo);
				break;
				
			case 19:
				Tools.SpriteResize(aka,As_aka04[2]);
				break;
				
				
			}
			break;

		case 5:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[2]);
				aka.GetComponent<Image>().enabled = false;
				break;
			case 2:
				aka.GetComponent<Image>().enabled = true;
				Tools.SpriteResize(aka,As_aka05[0]);
				break;
				
				
			case 6:
				Tools.SpriteResize(aka,As_aka05[1]);
				break;
				
			case 7:
				Tools.SpriteResize(aka,As_aka05[2]);
				break;
				
			case 8:
				Tools.SpriteResize(aka,As_aka05[1]);
				break;
				
			case 14:
				Tools.SpriteResize(aka,As_aka05[2]);
				break;
				
			case 17:
				Tools.SpriteResize(aka,As_aka05[3]);
				break;
				
			}
			break;

		case 6:
			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[3]);
				aka.GetComponent<Image>().enabled = false;
				break;
			case 2:
				break;
			case 3:
				aka.GetComponent<Image>().enabled = false;
				// The Image stays disabled after this sprite change; it is next enabled at count
				// 12.
				Tools.SpriteResize(aka,As_aka06[0]);
				break;
				
			case 5:
				// Counts 5, 10 and 11 move TalkBack under Canvas and zoom the background: 1.7x
				// offset by (-40, 100), then 2x at (-319, -448), then 2x at (291, -478).
				Tools.setPapa(GameObject.Find("TalkBack"),GameObject.Find("Canvas"));
				Tools.setLocalScale(back,new Vector3(1.7f,1.7f,1.7f));
				Tools.setLocalPosition(back,new Vector3(-40.0f,100.0f,0.0f));
				break;
				
			case 7:
				aka.GetComponent<Image>().enabled = false;
				break;
			case 9:

				break;
				
			case 10:
				Tools.setPapa(GameObject.Find("TalkBack"),GameObject.Find("Canvas"));
				Tools.setLocalScale(back,new Vector3(2f,2f,2f));
				Tools.setLocalPosition(back,new Vector3(-319.0f,-448.0f,0.0f));
				break;
				
			case 11:
				Tools.setPapa(GameObject.Find("TalkBack"),GameObject.Find("Canvas"));
				Tools.setLocalScale(back,new Vector3(2f,2f,2f));
				Tools.setLocalPosition(back,new Vector3(291.0f,-478.0f,0.0f));
				break;
				
			case 12:
				// Count 12 ends the zoom sequence: back returns to the origin and TalkBack goes
				// back under BackGround before the character reappears.
				Tools.setLocalScale(back,Vector3.zero);
				Tools.setLocalPosition(back,new Vector3(0.0f,0.0f,0.0f));
				Tools.setPapa(GameObject.Find("TalkBack"),GameObject.Find("BackGround"));

				aka.GetComponent<Image>().enabled = true;
				Tools.SpriteResize(aka,As_aka06[1]);
				break;
				
			case 14:
				Tools.SpriteResize(aka,As_aka06[2]);
				break;
				
			}
			break;


		case 7:

			switch(i_touchConter){
			case 0:
				Tools.SpriteResize(back,As_room[3]);
				aka.GetComponent<Image>().enabled = false;
				break;
			case 2:
				aka.GetComponent<Image>().enabled = true;
				Tools.SpriteResize(aka,As_aka07[0]);
				break;
				
			case 4:
				Tools.SpriteResize(aka,As_aka07[1]);
				break;
				
			case 8:
				Tools.SpriteResize(aka,As_aka07[2]);
				break;
				
			case 11:
				ShowQuestion(i_storyNo);
				break;
				
			case 24:
				Tools.SpriteResize(aka,As_aka07[0]);
				break;
				
			}
			break;
		}
	}


	//os_storyNo = 話の番号ex チュートリアル用など
	//os_touchConter = 進行度合い ex 次の効果音に何回目に変える、など
	public void TalkEndGimic(int i_storyNo,int i_touchConter,GameObject aka,GameObject back){
		// Only story 6 has effects here: count 2 fades to As_room[4], and count 12 fades back to
		// As_room[3], the room that count 0 of TalkSwitcher set.
		switch(i_storyNo){
		case 6:
			switch(i_touchConter){
			case 2:
				ChangeBG(back,As_room[4]);
				break;

			case 12:
				ChangeBG(back,As_room[3]);
				break;
			}
			break;
		}
	}


	private void ChangeBG(GameObject back,Sprite spr){
		// The hold is set before the coroutine starts so it is in force during the coroutine's
		// waits; ie_ChangeBG clears it at the end.
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;

		StartCoroutine(ie_ChangeBG(back,spr));

	}

	private IEnumerator ie_ChangeBG(GameObject back,Sprite spr){
		// After a 0.3 s pause the loop polls every frame and proceeds only on a mouse press made
		// while EventManager reports b_onetalkend; a press at any other time is ignored.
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
		// Vector3.zero gives the overlay its natural scale (Tools.setLocalScale).
		Tools.setLocalScale(cloneblack,Vector3.zero);
		// The clone starts fully transparent so the fade-in begins from nothing.
		cloneblack.GetComponent<Image>().color = new Color(0f,0f,0f,0f);


		Vector3 vor = new Vector3(0f,0f,0f);
		Vector3 vop = new Vector3(1f,1f,1f);
		
		float fStart = Time.time;
		float fMax = 0.5f;
		while(true){
			// t is the elapsed time over 0.5 s, and Vector3.Lerp clamps it to 0..1, so 0.25 s
			// gives alpha 0.5. The color is written before the exit check, so the last frame shows
			// alpha exactly 1.
			float t =(Time.time - fStart) / fMax;
			cloneblack.GetComponent<Image>().color = new Color(0f,0f,0f,Vector3.Lerp (vor,vop,t).x);
			if(1f < t ){
				break;
			}
			yield return null;
		}


		//背景をかえる
		Tools.setLocalScale(back,Vector3.one);
		// Together with the scale reset just above, this undoes the story 6 zoom while the overlay
		// is opaque, and then the sprite is swapped.
		Tools.setLocalPosition(back,Vector3.zero);
		Tools.SpriteResize(back,spr);

		//黒を時間をかけて消す
		vor = new Vector3(1f,1f,1f);
		// The same 0.5 s timing runs in reverse, from alpha 1 down to 0.
		vop = new Vector3(0f,0f,0f);
		
		fStart = Time.time;
		fMax = 0.5f;
		while(true){
			float t =(Time.time - fStart) / fMax;
			cloneblack.GetComponent<Image>().color = new Color(0f,0f,0f,Vector3.Lerp (vor,vop,t).x);

			if(1f < t ){
				break;
			}
			yield return null;
		}

		// One overlay clone is created per fade and removed here once it is transparent.
		Destroy(cloneblack);

		// Text input is freed only after the fade out, as in KaiTalkCtrl.
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
		TalkBackCtrl.SetActive(true);
		// This needs a NovelTextCtrl on this same GameObject, and hands control back to it once
		// the hold is released and the talk back is active again.
		gameObject.GetComponent<NovelTextCtrl>().TriggerAction();
	}


	/// <summary>
	/// Sets the hold, clones the answer panel under BackGround and fills its labels; ilevel is the
	/// story number. Nothing here clears b_novelStop.
	/// </summary>
	private void ShowQuestion(int ilevel){
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;

		string sA = string.Empty;
		string sB = string.Empty;
		string sC = string.Empty;

		//クローン生成
		GameObject clonequestion;

		if(ilevel == 7){
			clonequestion = Instantiate
				(question2, Vector3.zero , Quaternion.identity) as GameObject;
		}else{
			clonequestion = Instantiate
				(question, Vector3.zero , Quaternion.identity) as GameObject;
		}

		clonequestion.name = "question";		//クローン生成
		clonequestion.transform.SetParent(GameObject.Find("BackGround").transform);	//BackGroundの子要素になる
		Tools.setLocalScale(clonequestion,Vector3.zero);
		// Both prefabs are placed at the local position of question; story 7 then overrides this
		// with the origin.
		Tools.setLocalPosition(clonequestion,question.GetComponent<RectTransform>().localPosition);

		switch(ilevel){
		case 2:
			sA = "A.「そんなに動いたら危ないよ！」";
			sB = "B.「そんなに嬉しいの？」";
			break;
		case 4:
			sA = "A.「声が小さいよ！」";
			sB = "B.「じょうず！」";
			break;
		case 7:
			Tools.setLocalPosition(clonequestion,Vector3.zero);
			sA = "A.「そんな事ないよ」";
			sB = "B.「そうかもしれないね」";
			sC = "C.「腹筋すごいね」";

			// Only story 7 has a third choice, so CText is filled just in that case.
			GameObject.Find("CText").GetComponent<Text>().text = sC;
			break;
		default: 	break;
		}

		// The labels are looked up by name after the clone exists; for any story other than 2, 4
		// or 7 both stay empty.
		GameObject.Find("AText").GetComponent<Text>().text = sA;
		GameObject.Find("BText").GetComponent<Text>().text = sB;


	}

	// Update is called once per frame
	void Update () {
	
	}
}
