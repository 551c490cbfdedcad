/*
 * Gives the cues for stories 8 to 14 in the same before-and-after scheme as the prologue.
 * TalkSwitcher chooses by i_storyNo and then by touch counter. From story 12 on, the public
 * b_happy flag picks between two branches with their own sprite arrays. Cues swap the character
 * and background sprites, show or hide the character, and start or stop background music.
 * TalkEndGimic starts background fades through ChangeBG, and ShowQuestion pauses the novel and
 * spawns a two-choice panel. Both set b_novelStop; only the fade coroutine clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class YutoTalkCtrl : MonoBehaviour {
    public Sprite[] As_Yto08; //As_Yto08[0] normal As_Yto08[1] smile
    public Sprite[] As_Yto09;
    public Sprite[] As_Yto10;
    public Sprite[] As_Yto11;
    public Sprite[] As_Yto12;
    public Sprite[] As_Yto13;
    public Sprite[] As_Yto14;
    public Sprite[] As_Yto15;
    public Sprite[] As_Yto16;
    public Sprite[] As_Yto17;

    public Sprite[] As_room; //As_room[1] ユートの部屋 As_room[2] ステージセレクト As_room[3] 放課後の教室 As_room[4] 待合室 As_room[5] スタジアム左袖 As_room[6] 試合会場前 As_room[7] コンテスト会場前

    /// <summary>
    /// Prefab for the two-choice panel. Its own RectTransform localPosition is reused as the
    /// position of each spawned copy.
    /// </summary>
    public GameObject question;

    /// <summary>
    /// Picks the branch for stories 12, 13 and 14 in both TalkSwitcher and TalkEndGimic. It is not
    /// assigned in this class.
    /// </summary>
    public bool b_happy;

    /// <summary>
    /// Overlay prefab that ie_ChangeBG instantiates for each background fade.
    /// </summary>
    public GameObject black;

	// Use this for initialization
	void Start () {

    }
	
	/// <summary>
	/// 開始前イベント
	/// </summary>
	/// <param name="i_storyNo">I story no.</param>
	/// <param name="i_touchConter">I touch conter.</param>
	/// <param name="aka">Aka.</param>
	/// <param name="back">Back.</param>
	public void TalkSwitcher(int i_storyNo,int i_touchConter, GameObject aka,GameObject back)
    {
        // The outer switch picks the story and the inner switch picks the touch counter. Counters
        // that are not listed change nothing, so each sprite stays until a later cue replaces it.
        switch (i_storyNo) { //シーン決め
            case 8:
            // Story 8 hides the character on background As_room[0] at step 0 and shows it at step
            // 2. Its expression changes at steps 4, 7, 8 and 12, so As_Yto08 needs three entries.
            switch (i_touchConter) {
            case 0:
                Tools.SpriteResize(back,As_room[0]);
                aka.GetComponent<Image>().enabled = false;
                break;
            case 2:
                aka.GetComponent<Image>().enabled = true;
                Tools.SpriteResize(aka,As_Yto08[0]);
                break;
            case 4:
                Tools.SpriteResize(aka,As_Yto08[1]);
                break;
            case 7:
                Tools.SpriteResize(aka,As_Yto08[0]);
                break;
            case 8:
                Tools.SpriteResize(aka,As_Yto08[1]);
                break;
            case 12:
                Tools.SpriteResize(aka,As_Yto08[2]);
                break;
			default:
				break;
			}
			break;

        case 9:
            // Story 9 follows the same pattern and also opens the question panel at step 11 with
            // the story 9 choice texts.
            switch (i_touchConter) {
            case 0:
                Tools.SpriteResize(back,As_room[0]);
                aka.GetComponent<Image>().enabled = false;
                break;
            case 2:
                aka.GetComponent<Image>().enabled = true;
                Tools.SpriteResize(aka,As_Yto09[0]);
                break;
            case 10:
                Tools.SpriteResize(aka,As_Yto09[1]);
                break;
            case 11:
                ShowQuestion(i_storyNo);
                break;
            case 13:
                Tools.SpriteResize(aka,As_Yto09[0]);
                break;
            case 20:
                Tools.SpriteResize(aka,As_Yto09[2]);
                break;
            case 22:
                Tools.SpriteResize(aka,As_Yto09[0]);
                break;
			default:
				break;
			}
			break;

        case 10:
            // Story 10 starts on As_room[1]. It hides the character at steps 6 and 18 and brings
            // it back at 9 and 19. At step 9 the character keeps whatever sprite it last had.
            switch (i_touchConter) {
            case 0:
                Tools.SpriteResize(back,As_room[1]);
                aka.GetComponent<Image>().enabled = false;
                break;
            case 2:
                aka.GetComponent<Image>().enabled = true;
                Tools.SpriteResize(aka,As_Yto10[1]);
                break;
            case 5:
                Tools.SpriteResize(aka,As_Yto10[0]);
                break;
            case 6:
                aka.GetComponent<Image>().enabled = false;
                break;
            case 9:
                aka.GetComponent<Image>().enabled = true;
                break;
            case 15:
                Tools.SpriteResize(aka,As_Yto10[1]);
                break;
            case 18:
                aka.GetComponent<Image>().enabled = false;
                break;
            case 19:
                aka.GetComponent<Image>().enabled = true;
                Tools.SpriteResize(aka,As_Yto10[2]);
                break;
			default:
				break;
			}
			break;

        case 11:
            // Story 11 never turns the character on or off, so it keeps whatever visibility it had
            // before step 0. Step 16 sets As_Yto11[3] and opens the question panel with the story
            // 11 texts.
            switch (i_touchConter) {
            case 0:
                Tools.SpriteResize(back,As_room[1]);
                Tools.SpriteResize(aka,As_Yto11[0]);
                break;
            case 3:
                Tools.SpriteResize(aka,As_Yto11[1]);
                break;
            case 5:
                Tools.SpriteResize(aka,As_Yto11[0]);
                break;
            case 11:
                Tools.SpriteResize(aka,As_Yto11[1]);
                break;
            case 13:
                Tools.SpriteResize(aka,As_Yto11[2]);
                break;
            case 16:
                Tools.SpriteResize(aka,As_Yto11[3]);
                ShowQuestion(i_storyNo);
                break;
            case 18:
                Tools.SpriteResize(aka,As_Yto11[0]);
                break;
            case 24:
                Tools.SpriteResize(aka,As_Yto11[4]);
                break;
            case 26:
                Tools.SpriteResize(aka,As_Yto11[0]);
                break;
			default:
				break;
			}
			break;

        case 12:
            // With b_happy the sprites come from As_Yto12, otherwise from As_Yto15. Both branches
            // start on As_room[3].
            if (b_happy) {
                switch (i_touchConter) {
                case 0:
                    Tools.SpriteResize(back,As_room[3]);
                    Tools.SpriteResize(aka,As_Yto12[0]);
                    break;
                case 1:
                    Tools.SpriteResize(aka,As_Yto12[1]);
                    break;
                case 3:
                    Tools.SpriteResize(aka,As_Yto12[2]);
                    break;
                case 7:
                    Tools.SpriteResize(aka,As_Yto12[3]);
                    break;
                case 11:
                    Tools.SpriteResize(aka,As_Yto12[4]);
                    break;
				default:
					break;
				}
			} else {
                switch (i_touchConter) {
                case 0:
                    Tools.SpriteResize(back,As_room[3]);
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 1:
                    Tools.SpriteResize(aka,As_Yto15[0]);
                    aka.GetComponent<Image>().enabled = true;
                    break;
                case 5:
                    Tools.SpriteResize(aka,As_Yto15[1]);
                    break;
                case 6:
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 12:
                    aka.GetComponent<Image>().enabled = true;
                    Tools.SpriteResize(aka,As_Yto15[0]);
                    break;
                case 16:
                    Tools.SpriteResize(aka,As_Yto15[2]);
                    break;
                case 18:
                    Tools.SpriteResize(aka,As_Yto15[0]);
                    break;
				default:
					break;
				}
			}
			break;

        case 13:
            // The happy branch uses As_Yto13 on As_room[3]. The other branch uses As_Yto16 on
            // As_room[0] and hides the character between steps 5 and 6.
            if (b_happy) {
                switch (i_touchConter) {
                case 0:
                    Tools.SpriteResize(back,As_room[3]);
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 1:
                    Tools.SpriteResize(aka,As_Yto13[0]);
                    aka.GetComponent<Image>().enabled = true;
                    break;
                case 8:
                    Tools.SpriteResize(aka,As_Yto13[1]);
                    break;
                case 10:
                    aka.GetComponent<Image>().enabled = false;
                    break;
				default:
					break;
				}
			} else {
                switch (i_touchConter) {
                case 0:
                    Tools.SpriteResize(back,As_room[0]);
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 2:
                    Tools.SpriteResize(aka,As_Yto16[0]);
                    aka.GetComponent<Image>().enabled = true;
                    break;
                case 5:
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 6:
                    aka.GetComponent<Image>().enabled = true;
                    Tools.SpriteResize(aka,As_Yto16[1]);
                    break;
                case 7:
                    Tools.SpriteResize(aka,As_Yto16[0]);
                    break;
                case 8:
                    Tools.SpriteResize(aka,As_Yto16[1]);
                    break;
                case 16:
                    Tools.SpriteResize(aka,As_Yto16[0]);
                    break;
				default:
					break;
				}
			}
			break;

        case 14:
            // Both branches start the Calm02 music at step 0. The happy branch plays Happy02
            // before step 8, and TalkEndGimic stops the music after step 8.
            if (b_happy) {
                switch (i_touchConter) {
                case 0:
                    SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Calm02);
                    Tools.SpriteResize(back,As_room[5]);
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 8:
                    SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Happy02);
                    break;
                case 9:
                    Tools.SpriteResize(aka,As_Yto14[0]);
                    aka.GetComponent<Image>().enabled = true;
                    break;
                case 12:
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 13:
                    Tools.SpriteResize(aka,As_Yto14[1]);
                    aka.GetComponent<Image>().enabled = true;
                    break;
                case 14:
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 16:
                    break;
				default:
					break;
				}
			} else {
                // The other branch uses As_room[4] and As_Yto17. It stops the music before step 22
                // and plays Sunny03 at step 24 as the character returns.
                switch (i_touchConter) {
                case 0:
                    SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Calm02);
                    Tools.SpriteResize(back,As_room[4]);
                    Tools.SpriteResize(aka,As_Yto17[0]);
                    break;
                case 2:
                    Tools.SpriteResize(aka,As_Yto17[1]);
                    break;
                case 4:
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 7:
                    break;
                case 8:
                    aka.GetComponent<Image>().enabled = true;
                    Tools.SpriteResize(aka,As_Yto17[2]);
                    break;
                case 16:
                    aka.GetComponent<Image>().enabled = false;
                    break;
                case 22:
                    SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
                    break;
                case 24:
                    SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.BGM.Sunny03);
                    aka.GetComponent<Image>().enabled = true;
                    Tools.SpriteResize(aka,As_Yto17[3]);
                    break;
                case 27:
                    Tools.SpriteResize(aka,As_Yto17[4]);
                    break;
				default:
					break;
				}
			}
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// 終了後に何かさせたい時
    /// </summary>
    /// <param name="i_storyNo">I story no.</param>
    /// <param name="i_touchConter">I touch conter.</param>
    /// <param name="aka">Aka.</param>
    /// <param name="back">Back.</param>
	public void TalkEndGimic(int i_storyNo,int i_touchConter,GameObject aka,GameObject back)
    {
        // Stories and counters that are not listed do nothing. Every ChangeBG call waits for a
        // further click before its fade begins.
        switch (i_storyNo) {
        case 10:
            switch (i_touchConter) {
            case 19:
                // After step 19 of story 10, the background fades to As_room[2].
                ChangeBG(back,As_room[2]);
                break;
			default:
				break;
			}
			break;

        case 13:
            // In story 13 the happy branch stops the music after step 11, and the other branch
            // fades to As_room[2] after step 6.
            if (b_happy) {
                switch (i_touchConter) {
                case 11:
                    SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
                    break;
				default:
					break;
				}
			} else {
                switch (i_touchConter) {
                case 6:
                    ChangeBG(back,As_room[2]);
                    break;
				default:
					break;
				}
			}
			break;

        case 14:
            // In story 14 the happy branch fades to As_room[7] after step 16. The other branch
            // fades after steps 7, 22 and 24, to As_room[2], [6] and [1]. As_room therefore needs
            // eight entries.
            if (b_happy) {
                switch (i_touchConter) {
                case 8:
                    SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
                    break;
                case 16:
                    ChangeBG(back,As_room[7]);
                    break;
				default:
					break;
				}
			} else {
                switch (i_touchConter) {
                case 7:
                    ChangeBG(back,As_room[2]);
                    break;
                case 22:
                    ChangeBG(back,As_room[6]);
                    break;
                case 24:
                    ChangeBG(back,As_room[1]);
                    break;
				default:
					break;
				}
			}
			break;
		}
	}

    /// <summary>
    /// 会話ごとのギミック
    /// </summary>
    /// <param name="back">Back.</param>
    /// <param name="spr">Spr.</param>
    private void ChangeBG(GameObject back, Sprite spr)
    {
        // The novel is paused before the coroutine starts and stays paused until the fade
        // coroutine clears the flag.
        SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;
        StartCoroutine(ie_ChangeBG(back,spr));
    }

    IEnumerator ie_ChangeBG(GameObject back, Sprite spr)
    {
        // After a 0.3 s delay, checks every frame for a left click while b_onetalkend is set.
        yield return new WaitForSeconds(0.3f);

        while (true) {
            if (Input.GetMouseButtonDown(0) && SingletonMonoBehaviour<EventManager>.Instance.b_onetalkend) {
                break;
            }

            yield return 0;
        }

        // The talk panel's children stay hidden until the overlay is gone.
        TalkBackCtrl.SetActive(false);

        // A fresh overlay goes under BackGround and starts fully transparent.
        GameObject obj = Instantiate(black, Vector3.zero, Quaternion.identity) as GameObject;
        obj.name = "Black";
        Tools.setPapa(obj,GameObject.Find("BackGround"));
        Tools.setLocalPosition(obj, Vector3.zero);
        Tools.setLocalScale(obj, Vector3.zero);
        obj.GetComponent<Image>().color = new Color(0,0,0,0);

        Vector3 fop = new Vector3(0,0,0);
        Vector3 top = new Vector3(1,1,1);
        float s_t = Time.time;
        float m_t = 0.7f;

        while (true) {
            // t is the elapsed time over 0.7 s, and Lerp clamps it. At 0.7 s the alpha reaches 1,
            // and the loop ends on the next frame, when t passes 1.
            float t = (Time.time - s_t) / m_t;
            obj.GetComponent<Image>().color = new Color(0,0,0,(Vector3.Lerp(fop,top,t).x));
            if (1 < t) {
                break;
            }

            yield return 0;
        }

        // Unlike the prologue version, the character image is left untouched; only the background
        // sprite changes while the screen is black.
        Tools.SpriteResize(back,spr);

        // Same 0.7 s timing in reverse, with the alpha going from 1 to 0.
        fop = new Vector3(1,1,1);
        top = new Vector3(0,0,0);
        s_t = Time.time;

        while (true) {
            float t = (Time.time - s_t) / m_t;
            obj.GetComponent<Image>().color = new Color(0,0,0,(Vector3.Lerp(fop,top,t).x));
            if (1 < t) {
                break;
            }

            yield return 0;
        }
        // The overlay is removed before the pause is cleared and the panel children come back.
        // After that, NovelTextCtrl continues the text.
        Destroy(obj);
        SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
        TalkBackCtrl.SetActive(true);
        gameObject.GetComponent<NovelTextCtrl>().TriggerAction();
    }

    private void ShowQuestion(int ilevel){
        // Pauses the novel; nothing in this method clears b_novelStop again.
        SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;

        string str1 = string.Empty;
        string str2 = string.Empty;

        // The panel is parented to BackGround and placed at the prefab's own local position.
        GameObject g = Instantiate(question, Vector3.zero, Quaternion.identity) as GameObject;
        g.name = "question";
        g.transform.SetParent(GameObject.Find("BackGround").transform);
        Tools.setLocalScale(g, Vector3.zero);
        Tools.setLocalPosition(g,question.GetComponent<RectTransform>().localPosition);
		// Only stories 9 and 11 have choice texts; for any other value both labels are set to
		// string.Empty.
		switch (ilevel) {
		case 9:
			str1 = "A.「私より格段に上手いね」";
			str2 = "B.「いいお婿さんになるよ」";
			break;
		case 11:
			str1 = "A.「何がいいかな…」";
			str2 = "B.「ユートにしよう！」";
			break;
		default:
			break;
		}
		// GameObject.Find looks up AText and BText across the scene by name, so the labels written
		// are the active objects found under those names.
		GameObject.Find ("AText").GetComponent<Text> ().text = str1;
		GameObject.Find ("BText").GetComponent<Text> ().text = str2;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
