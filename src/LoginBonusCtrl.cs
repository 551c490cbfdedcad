/*
 * Runs the login bonus sequence. A touch by an object tagged "Touch", or the 4 key, starts it
 * unless a crash flag is set: AkaOut slides down and its first child gets T_Eat. Then a grey cover
 * goes up, points count up to DataManager's i_point plus its i_LoginAP, and the weight gauge grows
 * by one eighth of the level's weight span. If the gauge passes that span, LevelUp runs and the
 * overflow stays in f_exercise. The shared DataManager and EventManager flags carry the result.
 * endProc then restores the UI and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoginBonusCtrl : MonoBehaviour 
{

	/// <summary>
	/// This field sets the counting rate in ie_Point, while the target total comes from
	/// DataManager's own i_LoginAP.
	/// </summary>
	public int i_LoginAP = 100;
	public float f_esaPoint;
	public int i_TotalAP;
	public int i_NowAP;

	/// <summary>
	/// Kept so endProc can stop the count and pulse coroutines when the gauge ends first.
	/// </summary>
	IEnumerator ie_DoPoint;
	IEnumerator ie_doPointMove;
	IEnumerator ie_doGauge;

	void Start()
	{
		i_TotalAP = SingletonMonoBehaviour<DataManager>.Instance.i_point + SingletonMonoBehaviour<DataManager>.Instance.i_LoginAP;
		i_NowAP = SingletonMonoBehaviour<DataManager>.Instance.i_point;
		int lv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
		float f_WEIGHT;
		if (lv == 0) {
			f_WEIGHT = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight (lv);
		} else {
			f_WEIGHT = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight (lv) - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight (lv - 1);
		}
		// For example, getSetWeight(2)=40 and getSetWeight(1)=24 give a span of 16, so the bonus
		// is 2. At level 0, getSetWeight(0) is taken whole.
		f_esaPoint = f_WEIGHT * 0.125f;
		Debug.Log (f_esaPoint);
	}

	void OnTriggerEnter2D( Collider2D col )
	{
		if (col.gameObject.tag == "Touch") {
			touchAction ();
			// Disabled so a second touch cannot start the sequence twice; a touch that the crash
			// turned away leaves it on.
			this.gameObject.GetComponent<CircleCollider2D> ().enabled = SingletonMonoBehaviour<EventManager>.Instance.b_crash || SingletonMonoBehaviour<EventManager>.Instance.b_crashed;
		}
	}

	void touchAction()
	{
		// The 4 key in Update reaches this same check.
		if (
			SingletonMonoBehaviour<EventManager>.Instance.b_crash ||
			SingletonMonoBehaviour<EventManager>.Instance.b_crashed
		) {
			return;
		}
		SingletonMonoBehaviour<SoundManager>.Instance.StopBGM ();
		Destroy ( GameObject.Find ("LoginTalk"));
		SingletonMonoBehaviour<EventManager>.Instance.AkaMoveStop ();
		esaEat ();
		SingletonMonoBehaviour<EventManager>.Instance.kiraStop1 ();
	}

	void esaEat(){
		StartCoroutine (ie_EsaEat());
	}

	IEnumerator ie_EsaEat(){
		// AkaOut slides to (0,-100) over 0.3 s. Lerp clamps t, so the last frame lands exactly on
		// the target.
		Vector3 fop = GameObject.Find ("AkaOut").GetComponent<RectTransform>().localPosition;
		Vector3 top = new Vector3 (0f,-100f,0f);
		float s_t = Time.time;
		float m_t = 0.3f;
		GameObject akaOut = GameObject.Find ("AkaOut");
		GameObject aka = GameObject.Find ("AkaOut").transform.GetChild(0).gameObject;
		SingletonMonoBehaviour<DataManager>.Instance.b_FirstTime = false;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			akaOut.GetComponent<RectTransform>().localPosition = Vector3.Lerp (fop, top, t);
			if (t > 1f) {
				break;
			}
			yield return null;
		}
		// The item is hidden and stops taking touches before the eat trigger.
		this.gameObject.GetComponent<UnityEngine.UI.Image> ().enabled = false;
		this.gameObject.GetComponent<CircleCollider2D> ().enabled = false;
		aka.GetComponent<Animator>().SetTrigger("T_Eat");

		yield return new WaitForSeconds (0.8f);
		// GlayOn must run first: the two panels below are reparented under the object it names
		// GLAY, so they sit above the grey cover.
		GlayOn (true);
		Tools.setPapa( GameObject.Find ("Bg_Status"), GameObject.Find ("GLAY"));
		Tools.setPapa( GameObject.Find ("Bg_Point"), GameObject.Find ("GLAY"));
		StartCoroutine (ie_GiveBonus());
		SingletonMonoBehaviour<DataManager>.Instance.b_FirstTime = false;
	}


	IEnumerator ie_GiveBonus(){

		// The bonus reaches the gauge through DataManager's f_exercise, which ie_GaugeActionLong
		// adds to f_weight.
		SingletonMonoBehaviour<DataManager>.Instance.f_exercise = f_esaPoint;
		SingletonMonoBehaviour<EventManager>.Instance.kiraStart1 (GameObject.Find ("Point"),0.1f);
		SingletonMonoBehaviour<EventManager>.Instance.kiraStart2 (GameObject.Find ("WeightGaugeOut"),0.1f);
		GameObject.Find ("BtnExercise").GetComponent<Button> ().enabled = true;
		// BtnExercise is enabled but left non-interactable.
		GameObject.Find ("BtnExercise").GetComponent<Button> ().interactable = false;
		ie_DoPoint = ie_Point ();
		StartCoroutine (ie_DoPoint);
		GaugeActionLong ();
		yield return null;
	}

	IEnumerator ie_Point(){
		// Taken again as the count starts, so points won while the cake waited are kept.
		i_NowAP = SingletonMonoBehaviour<DataManager>.Instance.i_point;
		i_TotalAP = i_NowAP + SingletonMonoBehaviour<DataManager>.Instance.i_LoginAP;
		ie_doPointMove = ie_pointMove ();
		StartCoroutine (ie_doPointMove);
		float s_t = Time.time;
		float m_t = 2f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			// Counts at i_LoginAP points per 2 s. From 500 toward 600, it shows 550 at t=0.5, and
			// the exit writes the exact total.
			SingletonMonoBehaviour<DataManager>.Instance.i_point = (int)(i_NowAP + i_LoginAP * t);
			if (t > 1f || SingletonMonoBehaviour<DataManager>.Instance.i_point >= i_TotalAP) {
				SingletonMonoBehaviour<DataManager>.Instance.i_point = i_TotalAP;
				break;
			}
			yield return null;
		}
		yield return null;
		// The pulse is stopped wherever it is; endProc later puts Point back to scale 1 at
		// (-4,0,0).
		StopCoroutine (ie_doPointMove);
	}

	/// <summary>
	/// An endless pulse: Point grows to 1.2 and shifts 15 left over 0.5 s, then returns. It only
	/// ends when stopped from outside.
	/// </summary>
	IEnumerator ie_pointMove()
	{
		GameObject obj = GameObject.Find("Point");
		Vector3 fop = new Vector3(1f,1f,1f);
		Vector3 top = new Vector3(1.2f,1.2f,1.2f);
		Vector3 fp = obj.GetComponent<RectTransform> ().localPosition;
		Vector3 tp = new Vector3(-15f,0f,0f) + fp;
		float s_t = Time.time;
		float m_t = 0.5f;
		while (true) {
			s_t = Time.time;
			while (true) {
				float t = (Time.time - s_t) / m_t;
				Tools.setLocalScale( obj, Vector3.Lerp(fop, top, t) );
				Tools.setLocalPosition( obj, Vector3.Lerp (fp, tp, t));
				if (t > 1f) {
					break;
				}
				yield return null;
			}
			s_t = Time.time;
			while (true) {
				float t = (Time.time - s_t) / m_t;
				Tools.setLocalScale( obj, Vector3.Lerp(top, fop, t) );
				Tools.setLocalPosition( obj, Vector3.Lerp (tp, fp, t));
				if (t > 1f) {
					break;
				}
				yield return null;
			}
			yield return null;
		}
	}

	public void GaugeActionLong(){
		
		SingletonMonoBehaviour<EventManager>.Instance.b_event = true;
		SingletonMonoBehaviour<EventManager>.Instance.AkaMoveStop ();
		ie_doGauge = ie_GaugeActionLong ();
		StartCoroutine (ie_doGauge);
	}
	
	IEnumerator ie_GaugeActionLong()
	{		

		// Waits for any running fade to finish before the flash begins.
		while (SingletonMonoBehaviour<FadeManager>.Instance.b_isfade) {
			yield return null;
		}
		SingletonMonoBehaviour<FadeManager>.Instance.FlashBegin ();
		Tools.setPapa( GameObject.Find ("FadeImage"), GameObject.Find ("GaugeIn"));
		SingletonMonoBehaviour<EventManager>.Instance.AkaMoveStop ();
		int nowLv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
		int preLv = nowLv - 1;
		float f_MAX = 0;
		// f_MAX is the same level weight span that Start uses, and f_weight is compared against
		// it.
		if (nowLv == 0) {
			f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight (nowLv);
		} else {
			f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight (nowLv) - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight (preLv);
		}

		Debug.Log ("FMAX:::" + f_MAX);

		float f_startW = SingletonMonoBehaviour<DataManager>.Instance.f_weight;
		float f_endW = SingletonMonoBehaviour<DataManager>.Instance.f_weight + SingletonMonoBehaviour<DataManager>.Instance.f_exercise;
		Vector3 fop = new Vector3 (f_startW, 0f, 0f);
		Vector3 top = new Vector3 (f_endW, 1f, 1f);
		float s_t = Time.time;
		float m_t = 2f;
		// Over 2 s, f_weight moves from its start value to start plus f_exercise.
		while (true) {
			float t = (Time.time - s_t) / m_t;
			SingletonMonoBehaviour<DataManager>.Instance.f_weight = Vector3.Lerp (fop, top, t).x;
			// Crossing the span keeps the overflow in f_exercise. For example, with span 16, start
			// 15 and bonus 2, the end is 17; at 16.1, 0.9 remains. In the tutorial this branch
			// only leaves the loop; otherwise it levels up and cleans up here.
			if (SingletonMonoBehaviour<DataManager>.Instance.f_weight > f_MAX) {
				SingletonMonoBehaviour<DataManager> .Instance.f_exercise = f_endW - SingletonMonoBehaviour<DataManager>.Instance.f_weight;
				if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial) {
					break;
				}
				SingletonMonoBehaviour<EventManager>.Instance.LevelUp ();
				endProc ();
				SingletonMonoBehaviour<FadeManager>.Instance.FlashStop ();
				Tools.setPapa( GameObject.Find ("Bg_Status"), GameObject.Find ("Header"));
				Tools.setPapa( GameObject.Find ("Bg_Point"), GameObject.Find ("Header"));
				GlayOn (false);
				yield break;
			}
			// By now Lerp has clamped to f_endW exactly, so the equality test catches a bonus that
			// fills the span exactly. Anything short of it just leaves the loop.
			if (t > 1f) {
				SingletonMonoBehaviour<DataManager>.Instance.f_exercise = 0f;
				SingletonMonoBehaviour<DataManager>.Instance.b_exercise = false;


				if (SingletonMonoBehaviour<DataManager>.Instance.f_weight == f_MAX) {
					if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial) {
						break;
					}
					SingletonMonoBehaviour<EventManager>.Instance.LevelUp();
					endProc ();
					SingletonMonoBehaviour<EventManager>.Instance.b_event = false;
					SingletonMonoBehaviour<DataManager>.Instance.b_exercise = false;
					SingletonMonoBehaviour<FadeManager>.Instance.FlashStop ();
					Tools.setPapa( GameObject.Find ("Bg_Status"), GameObject.Find ("Header"));
					Tools.setPapa( GameObject.Find ("Bg_Point"), GameObject.Find ("Header"));
					GlayOn (false);
					yield break;
					
				}
				break;
			}
			yield return null;
		}
		// Shared ending for the tutorial and for no level up: it stops the flash, returns the
		// panels to Header, removes GLAY and restarts movement.
		SingletonMonoBehaviour<FadeManager>.Instance.FlashStop ();
		Tools.setPapa( GameObject.Find ("Bg_Status"), GameObject.Find ("Header"));
		Tools.setPapa( GameObject.Find ("Bg_Point"), GameObject.Find ("Header"));
		GlayOn (false);
		Debug.Log ("FINISH");
		SingletonMonoBehaviour<DataManager>.Instance.i_exercise = 0;
		SingletonMonoBehaviour<EventManager>.Instance.AkaMoveStart ();
		SingletonMonoBehaviour<EventManager>.Instance.b_event = false;
		endProc ();
	}

	/// <summary>
	/// true makes a half-transparent black copy of FadeManager's fade image, named GLAY, under
	/// Canvas. false destroys the first object found by that name.
	/// </summary>
	void GlayOn( bool b_On ){
		if (b_On) {
			GameObject image = SingletonMonoBehaviour<FadeManager>.Instance.g_fadeImage;
			GameObject g_fadeImage = Instantiate(image, Vector3.zero, Quaternion.identity) as GameObject;
			g_fadeImage.name = "GLAY";
			Tools.setPapa( g_fadeImage, GameObject.Find ("Canvas"));
			Tools.setLocalPosition( g_fadeImage, Vector3.zero);
			Tools.setLocalScale( g_fadeImage, Vector3.one);
			g_fadeImage.GetComponent<UnityEngine.UI.Image> ().color = new Color (0f, 0f, 0f, 0.5f);

		} else {
			Destroy( GameObject.Find ("GLAY"));
		}
	}

	void endProc()
	{
		// Tears the bonus down: it stops the sparkles and any started coroutines and puts Point
		// back in place.
		SingletonMonoBehaviour<EventManager> .Instance.kiraStop1 ();
		SingletonMonoBehaviour<EventManager> .Instance.kiraStop2 ();
		if (ie_doPointMove != null) {
			StopCoroutine (ie_doPointMove);
		}
		if (ie_DoPoint != null) {
			StopCoroutine (ie_DoPoint);

		}
		Tools.setLocalScale( GameObject.Find ("Point"), Vector3.one);
		Tools.setLocalPosition( GameObject.Find ("Point"), new Vector3 (-4f, 0f, 0f));
		// Room buttons, default touch handling and BGM 1 come back only while b_levelup is clear.
		if (!SingletonMonoBehaviour<EventManager>.Instance.b_levelup) {
			SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns (true);
			SingletonMonoBehaviour<TouchManager>.Instance.CL_Default ();
			SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM (1);
		}


		// Writes the final total in case the count was cut short.
		if (SingletonMonoBehaviour<DataManager>.Instance.i_point != i_TotalAP) {
			SingletonMonoBehaviour<DataManager>.Instance.i_point = i_TotalAP;
		}
			
		// Destroying the object also ends every coroutine still running on it.
		Destroy (this.gameObject);
	}

	void Update () {
		// Hides the room buttons each frame while this object exists; endProc shows them again
		// just before it goes.
		SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns (false);
		// The 4 key starts the same path as a touch.
		if (Input.GetKeyDown (KeyCode.Alpha4)) {
			touchAction ();
		}
	}



}
