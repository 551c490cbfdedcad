/*
 * Grows this UI panel sideways and then downward, scrolls a child object named "Text" upward, and
 * finally fades to "TopScene". Each step is a coroutine that starts the next when it ends, so the
 * order is fixed: width, height, scroll, fade. Every phase maps elapsed time to a fraction t and
 * applies Lerp, which clamps t, so the last frame lands exactly on the target.
 */
using UnityEngine;
using System.Collections;

public class EndingCtrl : MonoBehaviour {

	Vector3 fop;
	Vector3 top;
	/// <summary>
	/// Duration of the scroll in seconds.
	/// </summary>
	float mm_t = 20f;

	// Use this for initialization
	void Start () {
		StartCoroutine(ie_Back_w());
	}
	//横に広げる
	IEnumerator ie_Back_w() {
		yield return new WaitForSeconds(0.5f);
		Vector2 fp		= new Vector2(10, 10);
		// Width grows from 10 to 550 over one second; at 0.5 s it is 280.
		Vector2 tp		= new Vector2(550, 10);
		float s_t		= Time.time;
		float m_t		= 1.0f;
		while(true) {
			float t		= (Time.time-s_t)/m_t;
			//サイズ指定
			gameObject.GetComponent<RectTransform>().sizeDelta	= Vector2.Lerp(fp, tp, t);
			//照合
			if(1.0f<t) {
				break;
			}
			
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(ie_Back_h());
	}
	//高さ方向
	IEnumerator ie_Back_h() {
		Vector2 fp		= new Vector2(550, 10);
		Vector2 tp		= new Vector2(550, 700);
		float s_t		= Time.time;
		float m_t		= 1.0f;
		while(true) {
			float t		= (Time.time-s_t)/m_t;
			//サイズ指定
			gameObject.GetComponent<RectTransform>().sizeDelta	= Vector2.Lerp(fp, tp, t);
			//照合
			if(1.0f<t) {
				break;
			}
			
			yield return null;
		}
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(ie_ScrollText());
	}



	IEnumerator ie_ScrollText() {
		GameObject obj	= GameObject.Find("Text");
		fop	= new Vector3(0, -350, 0);
		top	= new Vector3(0, 1200, 0);
		float s_t	= Time.time;
		float m_t	= mm_t;
		while(true) {
			//制限時間も変化
			m_t			= mm_t;
			float t		= (Time.time-s_t)/m_t;
			obj.GetComponent<RectTransform>().localPosition = Vector3.Lerp(fop, top, t);
			//全部照合
			if(t>1.0f) {
				break;
			}
			
			yield return null;

		}
		yield return new WaitForSeconds(3.0f);
		//画面がフェードする
		SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("TopScene", 1f, true);
	}


	// Update is called once per frame
	void Update () {
	
	}
}
