/*
 * Drives the prologue's visual cues by touch counter. TalkSwitcher runs before a step and
 * TalkEndGimic after it; between them they swap character and background sprites and start flashes
 * and fades. TalkSwitcher stores the counter and the character object, and the background
 * coroutine reads both later. ChangeBG pauses the novel through b_novelStop and waits for a click
 * once the line has ended. It then fades a black overlay in over 0.7 s, swaps the background,
 * fades the overlay out again, and resumes the novel through NovelTextCtrl.TriggerAction.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PrologueTalkCtrl : MonoBehaviour {
    public Sprite akatarou;
    public Sprite akatarou_flare;
    public Sprite haisuikou;

    public Sprite[] As_room;

    public GameObject black;

    private GameObject Aka;
    private int i_touch;

    // Use this for initialization
    void Start () {
        // Outside replay, entering the prologue resets i_level to 0.
        if (!SingletonMonoBehaviour<DataManager>.Instance.b_replay) {
            SingletonMonoBehaviour<DataManager>.Instance.i_level = 0;
        }
    }
	
	/// <summary>
	/// 実行前に何かさせたい時
	/// </summary>
	/// <param name="i_storyNo">I story no.</param>
	/// <param name="i_touchConter">I touch conter.</param>
	/// <param name="aka">Aka.</param>
	/// <param name="back">Back.</param>
	public void TalkSwitcher(int i_storyNo,int i_touchConter,GameObject aka,GameObject back)
    {
        // Kept for ie_ChangeBG. Aka is hidden once the screen is black, and an i_touch of 10 at
        // that point shows Akatarou again with the flare sprite.
        i_touch = i_touchConter;
        Aka = aka;

        switch (i_touchConter) {
        case 0:
            aka.GetComponent<Image>().enabled = false;
            Tools.SpriteResize(back,As_room[0]);
            break;
        case 5:
            break;
        case 11:
            SingletonMonoBehaviour<FadeManager>.Instance.FlashBegin();
            // Moves FadeImage into Akatarou's transform hierarchy after the flash starts.
            GameObject.Find("FadeImage").transform.SetParent(GameObject.Find("Akatarou").transform);
            Tools.SpriteResize(aka,akatarou_flare);
            aka.GetComponent<Image>().enabled = true;
            
            break;
        case 12:
            SingletonMonoBehaviour<FadeManager>.Instance.FlashStop();
            SingletonMonoBehaviour<FadeManager>.Instance.FadeImage(0.5f,true,false);
            // FadeBlack is moved under Akatarou in the same way as FadeImage at step 11.
            GameObject.Find("FadeBlack").transform.SetParent(GameObject.Find("Akatarou").transform);

            break;
        case 13:
            SingletonMonoBehaviour<FadeManager>.Instance.FadeImage(0.5f,false,false);
            SingletonMonoBehaviour<FadeManager>.Instance.FadeImage(0.5f,false,false);
                aka.GetComponent<Image>().enabled = true;
                Tools.SpriteResize(aka,akatarou);
                break;
        case 15:
            break;
        case 16:
            aka.GetComponent<Image>().enabled = true;
            Tools.SpriteResize(aka, haisuikou);
            break;
		default:
			break;
		}
	}

    /// <summary>
	/// 実行後に何かさせたい時
    /// </summary>
    /// <param name="i_storyNo">I story no.</param>
    /// <param name="i_touchConter">I touch conter.</param>
    /// <param name="aka">Aka.</param>
    /// <param name="back">Back.</param>
    public void TalkEndGimic(int i_storyNo,int i_touchConter,GameObject aka,GameObject back)
    {
        // After-step cues: steps 5 and 16 fade to As_room[1] and step 11 fades to As_room[2], so
        // As_room needs at least three entries.
        switch (i_touchConter) {
        case 5:
            ChangeBG(back,As_room[1]);
            break;
        case 11:
            ChangeBG(back,As_room[2]);
            break;
        case 12:
            break;
        case 16:
            ChangeBG(back,As_room[1]);
            break;
		default:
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
        // Set before the coroutine starts, so the novel stays paused through the whole transition;
        // ie_ChangeBG clears it at the end.
        SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = true;
        StartCoroutine(ie_ChangeBG(back,spr));
    }

    IEnumerator ie_ChangeBG(GameObject back, Sprite spr)
    {
        // Waits 0.3 s, then checks every frame until a left click comes while b_onetalkend is set.
        yield return new WaitForSeconds(0.3f);

        while (true) {
            if (Input.GetMouseButtonDown(0) && SingletonMonoBehaviour<EventManager>.Instance.b_onetalkend) {
                break;
            }

            yield return 0;
        }

        // Hides the talk panel's children during the fade; they are shown again after the overlay
        // is destroyed.
        TalkBackCtrl.SetActive(false);

        GameObject obj = Instantiate(black, Vector3.zero, Quaternion.identity) as GameObject;
        obj.name = "Black";
        Tools.setPapa(obj,GameObject.Find("BackGround"));
        Tools.setLocalPosition(obj, Vector3.zero);
        // Vector3.zero gives the overlay its natural scale (Tools.setLocalScale).
        Tools.setLocalScale(obj, Vector3.zero);
        obj.GetComponent<Image>().color = new Color(0,0,0,0);

        Vector3 fop = new Vector3(0,0,0);
        Vector3 top = new Vector3(1,1,1);
        float s_t = Time.time;
        float m_t = 0.7f;

        while (true) {
            // t is the elapsed time divided by 0.7 s. Vector3.Lerp clamps t, so at 0.35 s the
            // alpha is 0.5. The loop ends on the first frame t passes 1, after the alpha has been
            // set to 1.
            float t = (Time.time - s_t) / m_t;
            obj.GetComponent<Image>().color = new Color(0,0,0,(Vector3.Lerp(fop,top,t).x));
            if (1 < t) {
                break;
            }

            yield return 0;
        }

        // The character is hidden and the background swapped while the screen is fully black.
        Aka.GetComponent<Image>().enabled = false;
        Tools.SpriteResize(back,spr);

        if (i_touch == 10) {
            GameObject aka = GameObject.Find("Akatarou");
            Tools.SpriteResize(aka,akatarou_flare);
            aka.GetComponent<Image>().enabled = true;
        }

        // The same 0.7 s timing runs in reverse, with the alpha going from 1 to 0.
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
        // Teardown order: the overlay is removed, the pause is cleared, the panel children come
        // back, and then NovelTextCtrl on this object is told to continue.
        Destroy(obj);
        SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
        TalkBackCtrl.SetActive(true);
        gameObject.GetComponent<NovelTextCtrl>().TriggerAction();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
