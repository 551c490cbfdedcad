using UnityEngine;
using System.Collections;

/// <summary>
/// The pet: the object "Akatarou" (tag "Aka") inside "AkaOut", which is what moves. It wanders
/// the room between the "BL" and "TR" markers, goes to the food it is sent to and eats it, and is
/// petted by a tap. Crash() is its explosion, after which it lies crashed (Crashed) until
/// EventManager.i_CrashTap taps have repaired it (Repear).
/// </summary>
public class AkatarouCtrl : MonoBehaviour
{
	public float f_tap;					//	修理タップ1回で増える重さ (NewRoomBackCtrlがクラッシュ段階ごとに設定)
	public int i_tapRepearCnt;			//	修理タップ回数
	public Sprite[] As_CrashGauge;		//	クラッシュゲージ画像 (段階1〜3)
	public GameObject g_CrashGauge;		//	クラッシュゲージ原本

	private IEnumerator ie_doMove;		//	移動STOP-START
	private GameObject g_gauge;			//	表示中のクラッシュゲージ
	private int i_eating;				//	食べに行っている最中のエサ数

	//	ぷにぷにアニメーションのステート
	string str_TAPR = "BaseLayer.punipuni";

	void Start ()
	{
		MoveStart ();
	}

	//	***	Tap
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Touch") {
			//	クラッシュ中は修理、爆発中は何もしない
			if (SingletonMonoBehaviour<EventManager>.Instance.b_crashed) {
				TapRepear ();
			}
			else if (!SingletonMonoBehaviour<EventManager>.Instance.b_crash) {
				TapNade ();
			}
		}
	}

	//	なでる
	void TapNade()
	{
		SingletonMonoBehaviour<DataManager>.Instance.i_akaTap ++;
		SingletonMonoBehaviour<DataManager>.Instance.i_point += SingletonMonoBehaviour<DataManager>.Instance.i_PlusPoint;
		TapAnim ();
	}

	//	こねこねして直す
	//	The weight goes through GaugeActionShort like food, so a repair tap that fills the gauge
	//	starts the level-up, and ie_LevelUp ends the crash itself. The count is held to
	//	i_CrashTap only once NewRoomBackCtrl has set the crash stage (i_StateCrash 1 to 3).
	void TapRepear()
	{
		i_tapRepearCnt ++;
		TapAnim ();
		SingletonMonoBehaviour<UIManager>.Instance.GaugeActionShort (f_tap);
		if (SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash > 0 && i_tapRepearCnt >= SingletonMonoBehaviour<EventManager>.Instance.i_CrashTap) {
			SingletonMonoBehaviour<EventManager>.Instance.AkaRepear ();
		}
	}

	//	ぷにっとするアニメーション (再生中なら最初から)
	void TapAnim()
	{
		Animator anim = GetComponent<Animator> ();
		AnimatorStateInfo asi = anim.GetCurrentAnimatorStateInfo (0);
		if (asi.fullPathHash == Animator.StringToHash (str_TAPR)) {
			anim.Play (asi.fullPathHash, 0, 0f);
		}
		else {
			anim.SetTrigger ("T_tap_r");
		}
	}

	//	***	Esa
	public void EsaEat(GameObject esa)
	{
		StartCoroutine (ie_EsaEat (esa));
	}

	/// <summary>
	/// Goes to the food over f_eat_move, then eats it: one more food for the feeding quests, its
	/// points to the gauge, and the food is gone. Wandering waits while b_eating is set.
	/// </summary>
	IEnumerator ie_EsaEat(GameObject esa)
	{
		i_eating ++;
		SingletonMonoBehaviour<EventManager>.Instance.b_eating = true;

		RectTransform akaOut = transform.parent.GetComponent<RectTransform> ();
		Vector3 fop = akaOut.localPosition;
		Vector3 esap = esa.GetComponent<RectTransform> ().localPosition;
		Vector3 top = new Vector3 (esap.x, esap.y, fop.z);
		float s_t = Time.time;
		float m_t = SingletonMonoBehaviour<EventManager>.Instance.f_eat_move;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			akaOut.localPosition = Vector3.Lerp (fop, top, t);
			if (t > 1f) {
				break;
			}
			yield return null;
		}

		//	食べる
		GetComponent<Animator> ().SetTrigger ("T_Eat");
		SingletonMonoBehaviour<DataManager>.Instance.i_esaGet ++;
		SingletonMonoBehaviour<UIManager>.Instance.GaugeActionShort (esa.GetComponent<EsaCtrl> ().f_esaPoint);
		Destroy (esa);

		i_eating --;
		if (i_eating == 0) {
			SingletonMonoBehaviour<EventManager>.Instance.b_eating = false;
		}
	}

	//	***	Move
	public void MoveStart()
	{
		MoveStop ();
		ie_doMove = ie_Move ();
		StartCoroutine (ie_doMove);
	}

	public void MoveStop()
	{
		if (ie_doMove != null) {
			StopCoroutine (ie_doMove);
			ie_doMove = null;
		}
	}

	//	その場で待つとき: 停止指示中 (b_StopAka)・食事中・爆発中・クラッシュ中
	bool b_Stay()
	{
		return SingletonMonoBehaviour<EventManager>.Instance.b_StopAka
			|| SingletonMonoBehaviour<EventManager>.Instance.b_eating
			|| SingletonMonoBehaviour<EventManager>.Instance.b_crash
			|| SingletonMonoBehaviour<EventManager>.Instance.b_crashed;
	}

	/// <summary>
	/// Endless wander: to a random point between the "BL" and "TR" markers over f_move_time, then
	/// a pause of 1 to 2 seconds. A move is cut short, and the next one waits, while b_Stay holds.
	/// </summary>
	IEnumerator ie_Move()
	{
		Vector3 blp = GameObject.Find ("BL").GetComponent<RectTransform> ().localPosition;
		Vector3 trp = GameObject.Find ("TR").GetComponent<RectTransform> ().localPosition;

		while (true) {
			while (b_Stay ()) {
				yield return null;
			}
			RectTransform akaOut = transform.parent.GetComponent<RectTransform> ();
			Vector3 fop = akaOut.localPosition;
			Vector3 top = new Vector3 (Random.Range (blp.x, trp.x), Random.Range (blp.y, trp.y), fop.z);
			float s_t = Time.time;
			float m_t = SingletonMonoBehaviour<EventManager>.Instance.f_move_time;
			while (true) {
				if (b_Stay ()) {
					break;
				}
				float t = (Time.time - s_t) / m_t;
				akaOut.localPosition = Vector3.Lerp (fop, top, t);
				if (t > 1f) {
					break;
				}
				yield return null;
			}
			yield return new WaitForSeconds (Random.Range (1.0f, 2.0f));
		}
	}

	//	***	Crash
	//	爆発
	public void Crash()
	{
		SingletonMonoBehaviour<EventManager>.Instance.b_crash = true;
		SingletonMonoBehaviour<EventManager>.Instance.b_repeared = false;
		MoveStop ();
		GetComponent<Animator> ().SetTrigger ("T_Crash");
		StartCoroutine (ie_Crash ());
	}

	/// <summary>
	/// The explosion lasts a second and throws out a lost-item orb, unless b_notRep (set by
	/// CrashTalkCtrl) says not to; the orbs not yet tapped are counted in i_showUse so that
	/// NewRoomBackCtrl puts them back on room entry. Then the pet lies crashed.
	/// </summary>
	IEnumerator ie_Crash()
	{
		yield return new WaitForSeconds (1.0f);
		if (!SingletonMonoBehaviour<EventManager>.Instance.b_notRep) {
			SingletonMonoBehaviour<EventManager>.Instance.showUsemono ();
			SingletonMonoBehaviour<DataManager>.Instance.i_showUse ++;
		}
		Crashed ();
	}

	/// <summary>
	/// Crashed state, also entered straight on room entry when DataManager.i_TimeCrad shows an
	/// earlier crash. i_StateCrash goes back to -1, so NewRoomBackCtrl works out the crash stage
	/// again from i_TimeCrad: the gauge sprite, i_CrashTap and f_tap. Taps are taken again
	/// (NewRoomBackCtrl switched them to the zoom layer before the explosion).
	/// </summary>
	public void Crashed()
	{
		SingletonMonoBehaviour<EventManager>.Instance.b_crash = false;
		SingletonMonoBehaviour<EventManager>.Instance.b_crashed = true;
		SingletonMonoBehaviour<EventManager>.Instance.b_repeared = false;
		SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash = -1;
		MoveStop ();

		//	クラッシュゲージ
		if (g_gauge == null) {
			g_gauge = Instantiate (g_CrashGauge, Vector3.zero, Quaternion.identity) as GameObject;
			g_gauge.name = "CrashGauge";
			Tools.setPapa (g_gauge, GameObject.Find ("Canvas"));
			Tools.setLocalPosition (g_gauge, Tools.getPosition (g_CrashGauge));
			Tools.setLocalScale (g_gauge, Vector3.zero);
		}
		Tools.SpriteResize (g_gauge, As_CrashGauge [0]);

		SingletonMonoBehaviour<TouchManager>.Instance.CL_Default ();
	}

	/// <summary>
	/// Ends the crash: the crashed time (i_TimeCrad) starts again from zero, so the room does not
	/// see an old crash, and the tap count is cleared (ie_LevelUp waits for that). Outside a
	/// level-up the room buttons come back and the pet wanders again.
	/// </summary>
	public void Repear()
	{
		SingletonMonoBehaviour<EventManager>.Instance.b_crash = false;
		SingletonMonoBehaviour<EventManager>.Instance.b_crashed = false;
		SingletonMonoBehaviour<EventManager>.Instance.b_repeared = true;
		SingletonMonoBehaviour<DataManager>.Instance.i_TimeCrad = 0;
		i_tapRepearCnt = 0;

		if (g_gauge != null) {
			Destroy (g_gauge);
			g_gauge = null;
		}

		if (!SingletonMonoBehaviour<EventManager>.Instance.b_levelup) {
			SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns (true);
			MoveStart ();
		}
	}
}
