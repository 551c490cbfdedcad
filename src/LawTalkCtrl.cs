/*
 * Drives the per-line visuals of a scripted conversation: an external caller passes a story number
 * and a touch counter, and TalkSwitcher swaps the background and character sprites, toggles and
 * moves the character image, plays music, or opens a two-choice question. TalkEndGimic is the
 * second hook for a few lines; it stops music or starts a background transition. Both the
 * transition and the question set DataManager's b_novelStop, so the novel pauses while they run.
 * The transition coroutine clears the flag itself and then calls TriggerAction on the
 * NovelTextCtrl attached to the same GameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LawTalkCtrl : MonoBehaviour {

	/// <summary>
	/// Character sprite sets, one per story number. Only the indices named in the switches below
	/// are read, so each array must be at least that long.
	/// </summary>
	public Sprite[] As_Law08;
	public Sprite[] As_Law09;
	public Sprite[] As_Law10;
	public Sprite[] As_Law11;
	public Sprite[] As_Law12;
	public Sprite[] As_Law13;
	public Sprite[] As_Law14;
	public Sprite[] As_Law15;
	public Sprite[] As_Law16;
	public Sprite[] As_Law17;

	/// <summary>
	/// Background sprites; indices 0 to 5 are used across the stories.
	/// </summary>
	public Sprite[] As_room;

	/// <summary>
	/// Selects between the two branches of stories 12, 13 and 14. Nothing in this class sets it.
	/// </summary>
	public bool b_happy;

	/// <summary>
	/// Prefab cloned under "BackGround" by ShowQuestion; it must contain objects named AText and
	/// BText with Text components.
	/// </summary>
	public GameObject question;
	/// <summary>
	/// Prefab for the full-screen overlay that fades the background in and out; it needs an Image
	/// component.
	/// </summary>
	public GameObject black;
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Only the listed touch counters change anything; every other counter leaves the sprites,
	/// visibility and position as the last matching case left them. Counter 0 is the setup for each
	/// story.
	/// </summary>
	public void TalkSwitcher(int i_storyNo,int i_touchConter,GameObject aka,GameObject back) {
		switch (i_storyNo) {
		case 8:
			switch (i_touchConter) {
			case 0:
				Tools.SpriteResize(back, As_room[0]);
				// The character stays hidden until counter 1 assigns its sprite and enables it.
				aka.GetComponent<Image>().enabled = false;
				break;
			case 1:
				Tools.SpriteResize(aka, As_Law08[0]);
				aka.GetComponent<Image>().enabled = true;
				break;
			}
			break;
			
		case 9:
			switch (i_touchConter) {
			case 0:
				Tools.SpriteResize(back, As_room[1]);
				Tools.SpriteResize(aka, As_Law09[0]);
				break;
			case 12:
				Tools.SpriteResize(aka, As_Law09[1]);
				break;
			case 13:
				Tools.SpriteResize(aka, As_Law09[1]);
				ShowQuestion(i_storyNo);
				break;
			case 15:
				Tools.SpriteResize(aka, As_Law09[2]);
				break;
			case 18:
				Tools.SpriteResize(aka, As_Law09[1]);
				break;
			}
			break;

		case 10:
			switch (i_touchConter) {
			case 0:
				// Resets the offset at the start of each story, because stories 12 to 14 move the
				// character to (0,125,0) or (0,100,0).
				Tools.setLocalPosition(aka, new Vector3(20, 0, 0));
				Tools.SpriteResize(back, As_room[0]);
				aka.GetComponent<Image>().enabled = false;
				break;
			case 1:
				Tools.SpriteResize(aka, As_Law10[0]);
				aka.GetComponent<Image>().enabled = true;
				break;
			case 7:
				Tools.SpriteResize(aka, As_Law10[1]);
				break;
			case 10:
				aka.GetComponent<Image>().enabled = false;
				break;
			case 11:
				Tools.SpriteResize(aka, As_Law10[1]);
				aka.GetComponent<Image>().enabled = true;
				break;
			case 18:
				aka.GetComponent<Image>().enabled = false;
				break;
			case 19:
				aka.GetComponent<Image>().enabled = true;
				Tools.SpriteResize(aka, As_Law10[2]);
				break;
			}
			break;

		case 11:
			switch (i_touchConter) {
			case 0:
				Tools.setLocalPosition(aka, new Vector3(20, 0, 0));
				Tools.SpriteResize(back, As_room[2]);
				aka.GetComponent<Image>().enabled = false;
				break;
			case 2:
				Tools.SpriteResize(aka, As_Law11[0]);
				aka.GetComponent<Image>().enabled = true;
				break;
			case 4:
				Tools.SpriteResize(aka, As_Law11[1]);
				break;
			case 10:
				aka.GetComponent<Image>().enabled = false;
				ShowQuestion(i_storyNo);
				break;
			case 11:
				Tools.SpriteResize(aka, As_Law11[1]);
				aka.GetComponent<Image>().enabled = true;
				break;
			case 12:
				Tools.SpriteResize(aka, As_Law11[0]);
				break;
			case 15:
				Tools.SpriteResize(aka, As_Law11[1]);
				break;
			case 16:
				Tools.SpriteResize(aka, As_Law11[2]);
				break;
			case 18:
				Tools.SpriteResize(aka, As_Law11[3]);
				break;
			case 21:
				Tools.SpriteResize(aka, As_Law11[1]);
				aka.GetComponent<Image>().enabled = true;
				break;
			case 22:
				Tools.SpriteResize(aka, As_Law11[2]);
				break;
			case 25:
				Tools.SpriteResize(aka, As_Law11[3]);
				break;
			}
			break;

		case 12:
			// When b_happy is true, story 12 uses As_Law12; otherwise it uses As_Law15, and story
			// 13 uses As_Law16.
			if(b_happy) {
				switch (i_touchConter) {
				case 0:
					Tools.setLocalPosition(aka, new Vector3(20, 0, 0));
					Tools.SpriteResize(back, As_room[3]);
					Tools.SpriteResize(aka, As_Law12[0]);
					break;
				case 5:
					Tools.SpriteResize(aka, As_Law12[1]);
					break;
				case 8:
					Tools.SpriteResize(aka, As_Law12[0]);
					break;
				case 10:
					Tools.SpriteResize(aka, As_Law12[2]);
					break;
				}
			}
			else {
				switch (i_touchConter) {
				case 0:
					Tools.setLocalPosition(aka, new Vector3(20, 0, 0));
					Tools.SpriteResize(back, As_room[3]);
					aka.GetComponent<Image>().enabled = false;
					break;
				case 3:
					aka.GetComponent<Image>().enabled = true;
					Tools.SpriteResize(aka, As_Law15[0]);
					break;
				case 5:
					Tools.SpriteResize(aka, As_Law15[1]);
					break;
				case 9:
					Tools.SpriteResize(aka, As_Law15[0]);
					break;
				case 11:
					aka.GetComponent<Image>().enabled = false;
					break;
				case 15:
					Tools.SpriteResize(aka, As_Law15[2]);
					// The character is moved upward here. It stays there until a later story's
					// counter 0 sets the position again.
					Tools.setLocalPosition(aka, new Vector3(0, 125, 0));
					aka.GetComponent<Image>().enabled = true;
					break;
				case 16:
					aka.GetComponent<Image>().enabled = false;
					break;
				}
			}
			break;

		case 13:
			if(b_happy) {
				switch (i_touchConter) {
				case 0:
					Tools.setLocalPosition(aka, new Vector3(20, 0, 0));
					SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Happy02);
					Tools.SpriteResize(back, As_room[3]);
					aka.GetComponent<Image>().enabled = false;
					Tools.SpriteResize(aka, As_Law13[3]);
					break;
				case 1:
					aka.GetComponent<Image>().enabled = false;
					break;
				case 2:
					Tools.SpriteResize(aka, As_Law13[0]);
					aka.GetComponent<Image>().enabled = true;
					break;
				case 4:
					Tools.SpriteResize(aka, As_Law13[1]);
					break;
				case 6:
					Tools.SpriteResize(aka, As_Law13[2]);
					break;
				case 7:
					aka.GetComponent<Image>().enabled = false;
					break;
				case 8:
					aka.GetComponent<Image>().enabled = true;
					Tools.SpriteResize(aka, As_Law13[3]);
					break;
				case 10:
					Tools.SpriteResize(aka, As_Law13[4]);
					break;
				case 16:
					Tools.SpriteResize(aka, As_Law13[5]);
					break;
				}
			}
			else {
				switch (i_touchConter) {
				case 0:
					Tools.setLocalPosition(aka, new Vector3(20, 0, 0));
					SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Calm02);
					Tools.SpriteResize(back, As_room[3]);
					aka.GetComponent<Image>().enabled = false;
					break;
				case 2:
					Tools.SpriteResize(aka, As_Law16[0]);
					aka.GetComponent<Image>().enabled = true;
					break;
				case 7:
					Tools.SpriteResize(aka, As_Law16[1]);
					break;
				case 10:
					Tools.SpriteResize(aka, As_Law16[2]);
					break;
				case 15:
					Tools.SpriteResize(aka, As_Law16[1]);
					break;
				case 17:
					aka.GetComponent<Image>().enabled = false;
					break;
				case 20:
					Tools.SpriteResize(aka, As_Law16[3]);
					Tools.setLocalPosition(aka, new Vector3(0, 100, 0));
					aka.GetComponent<Image>().enabled = true;
					break;
				case 21:
					aka.GetComponent<Image>().enabled = false;
					break;
				case 22:
					// TalkEndGimic also fades to this same room sprite at counter 22.
					Tools.SpriteResize(back, As_room[4]);
					break;
				}
			}
			break;
			
		// In the b_happy branch only counter 0 is handled, so the character stays hidden for the
		// whole story.
		case 14:
			if(b_happy) {
				switch (i_touchConter) {
				case 0:
					SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Sunny03);
					Tools.SpriteResize(back, As_room[5]);
					aka.GetComponent<Image>().enabled = false;
					break;
				}
			}
			else {
				switch (i_touchConter) {
				case 0:
					SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Calm01);
					// This branch starts at (0,100,0) instead of the usual (20,0,0).
					Tools.setLocalPosition(aka, new Vector3(0, 100, 0));
					Tools.SpriteResize(back, As_room[4]);
					aka.GetComponent<Image>().enabled = false;
					break;
				case 3:
					Tools.SpriteResize(aka, As_Law17[0]);
					aka.GetComponent<Image>().enabled = true;
					break;
				case 7:
					Tools.SpriteResize(aka, As_Law17[3]);
					break;
				case 9:
					Tools.SpriteResize(aka, As_Law17[4]);
					break;
				case 14:
					aka.GetComponent<Image>().enabled = true;
					Tools.SpriteResize(aka, As_Law17[1]);
					aka.GetComponent<Image>().enabled = true;
					break;
				case 19:
					Tools.SpriteResize(aka, As_Law17[4]);
					break;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Runs only for story 10 at counter 19, and for story 13 at counters 8 and 22 when b_happy is
	/// false. Every other combination does nothing.
	/// </summary>
	public void TalkEndGimic(int i_storyNo,int i_touchConter,GameObject aka,GameObject back) {
		switch (i_storyNo) {
		case 10:
			switch (i_touchConter) {
			case 19:
				ChangeBG(back, As_room[1]);
				break;
			}
			break;

		case 13:
			if(!b_happy) {
				switch (i_touchConter) {
				case 8:
					SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
					break;
				case 22:
					ChangeBG(back, As_room[4]);
					break;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Sets b_novelStop before starting the coroutine, so the novel is paused from this call until
	/// the fade finishes.
	/// </summary>
	void ChangeBG(GameObject back,Sprite spr) {
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;
		StartCoroutine(ie_ChangeBG(back, spr));
	}

	IEnumerator ie_ChangeBG(GameObject back,Sprite spr) {
		// A click in the first 0.3 seconds is not counted, because GetMouseButtonDown is only true
		// in the frame the button goes down.
		yield return new WaitForSeconds(0.3f);
		
		while (true) {
			// The transition starts on the first left click that lands while EventManager reports
			// b_onetalkend.
			if(Input.GetMouseButtonDown(0) && SingletonMonoBehaviour<EventManager>.Instance.b_onetalkend) {
				break;
			}
			yield return null;
		}
		
		TalkBackCtrl.SetActive(false);
		
		Vector3 fop = new Vector3(0, 0, 0);
		Vector3 top = new Vector3(1, 1, 1);
		
		// The overlay is parented to the object named "BackGround" and starts fully transparent.
		GameObject obj = Instantiate(black, Vector3.zero, Quaternion.identity) as GameObject;
		obj.name = "Black";
		Tools.setPapa(obj, GameObject.Find("BackGround"));
		Tools.setLocalPosition(obj, Vector3.zero);
		Tools.setLocalScale(obj, Vector3.zero);
		obj.GetComponent<Image>().color = new Color(0, 0, 0, 0);
		
		float s_t = Time.time;
		float m_t = 0.7f;
		
		while (true) {
			// The fade lasts m_t seconds. For example, 0.35 s after s_t, t is 0.5 and alpha is
			// 0.5. Vector3.Lerp clamps t to 0..1, so on the final frame, where t is above 1, alpha
			// stays at exactly 1.
			float t = ((Time.time - s_t) / m_t);
			obj.GetComponent<Image>().color = new Color(0, 0, 0, Vector3.Lerp(fop, top, t).x);
			if (1 < t) break;
			yield return null;
		}
		
		// The background is swapped while the overlay is opaque, so the change itself is hidden.
		Tools.SpriteResize(back,spr);
		
		fop = new Vector3(1, 1, 1);
		top = new Vector3(0, 0, 0);
		
		// Restarting the clock with the endpoints reversed fades the overlay back from opaque to
		// clear over the same 0.7 s.
		s_t = Time.time;
		while (true) {
			float t = ((Time.time - s_t) / m_t);
			obj.GetComponent<Image>().color = new Color(0, 0, 0, Vector3.Lerp(fop, top, t).x);
			if (1 < t) break;
			yield return null;
		}
		
		Destroy(obj);
		// The novel is unpaused and the talk panel shown again before TriggerAction is called, so
		// the next step starts in a running state.
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
		TalkBackCtrl.SetActive(true);
		gameObject.GetComponent<NovelTextCtrl>().TriggerAction();
	}

	
	/// <summary>
	/// Leaves b_novelStop set; this method never clears it. The prefab's own local position is
	/// copied to the clone.
	/// </summary>
	void ShowQuestion(int ilevel) {
		SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;
		string atext = string.Empty;
		string btext = string.Empty;
		GameObject g = Instantiate(question, Vector3.zero, Quaternion.identity) as GameObject;
		g.name = "question";
		g.transform.SetParent(GameObject.Find("BackGround").transform);
		Tools.setLocalScale(g, Vector3.zero);
		Tools.setLocalPosition(g, question.GetComponent<RectTransform>().localPosition);
		// Only levels 9 and 11 have choice texts; any other level shows the question with both
		// labels empty.
		switch (ilevel) {
		case 9:
			atext = "A.「不器用だなぁ」";
			btext = "B.「こっち向いてよ」";
			break;
		case 11:
			atext = "A.「高すぎない？」";
			btext = "B.「ロウが喜んでくれるなら」";
			break;
		}
		// GameObject.Find searches active objects by name, so this relies on the new clone being
		// active with children called AText and BText.
		GameObject.Find("AText").GetComponent<Text>().text = atext;
		GameObject.Find("BText").GetComponent<Text>().text = btext;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
