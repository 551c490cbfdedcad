/*
 * Shows and dismisses a reward window: P opens it and L closes it. Opening clones g_UseWin under
 * UnderCanvas with the name GohWin, and closing finds and destroys it by that name. Closing runs
 * two coroutines at once on the object named gohoubi. One shrinks it to 0.3, while the other
 * reparents it to BtnLibrary and slides it to that parent's origin, then shrinks it away and pops
 * in a g_mark clone in its place.
 */
using UnityEngine;
using System.Collections;

public class GohGetActionTest : SingletonMonoBehaviour<GohGetActionTest> {
	/**コントロール**/
	public GameObject g_UseWin;
	public GameObject g_mark;

	IEnumerator ie_doAction_1;
	IEnumerator ie_doAction_2;
	//原初の座標
	Vector3 v3_originP;
	//アニメーター
	Animator anim;
	//状態ID
	int i_stateIDLE;
	int i_stateTAP1;

	// Use this for initialization
	void Start () {
	
	}
	
	/***アクション***/
	void TapAction_1(){
		SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
		GameObject obj = Instantiate(g_UseWin, Vector3.zero, Quaternion.identity) as GameObject;
		obj.name = "GohWin";
		Tools.setPapa(obj, GameObject.Find("UnderCanvas"));
		Tools.setLocalScale(obj, Vector3.zero);
		Tools.setLocalPosition(obj, Vector3.zero);
		anim = GameObject.Find("GohWin").GetComponent<Animator>();
	}
	public void GohWinClose(){
		// Both coroutines start in the same frame, and both first phases last 0.7 s, so the move
		// and the shrink to 0.3 happen together.
		StartCoroutine(ie_GohWinClose());
		StartCoroutine(ie_GohoubiShrink());
	}
	IEnumerator ie_GohoubiShrink(){
		GameObject obj = GameObject.Find("gohoubi");

		//指定
		Vector3 vstart = obj.GetComponent<RectTransform>().localScale;
		Vector3 vend = new Vector3(0.3f,0.3f,0.3f);
		float start_time = Time.time;
		float move_time = 0.7f;
		while(true){
			float time = (Time.time - start_time)/ move_time;
			obj.GetComponent<RectTransform>().localScale = Vector3.Lerp(vstart, vend, time);
			if(time > 1){
				break;
			}
			yield return null;
		}
	}
	//ゴーホーイ画面を閉じる処理
	IEnumerator ie_GohWinClose(){
		GameObject obj = GameObject.Find("gohoubi");
         	GameObject papa = GameObject.Find("BtnLibrary");
		//親子設定
		Tools.setPapa(obj, papa);

		SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
		//ゴーホーイ窓も消し
		Destroy(GameObject.Find("GohWin"));
		
		//指定
		Vector3 vstart = obj.GetComponent<RectTransform>().localPosition;
		Vector3 vend = Vector3.zero;
		float start_time = Time.time;
		float move_time = 0.7f;
		//移動する
		while(true){
			float time = (Time.time - start_time)/ move_time;
			obj.GetComponent<RectTransform>().localPosition = Vector3.Lerp(vstart, vend, time);
			if(time > 1){
				break;
			}
			yield return null;
		}
		// Starts from whatever scale ie_GohoubiShrink has reached by now, about 0.3, and takes it
		// to zero over 0.4 s.
		vstart = obj.GetComponent<RectTransform>().localScale;
		vend = Vector3.zero;
		start_time = Time.time;
		move_time = 0.4f;
		//小さくなる
		while(true){
			float time = (Time.time - start_time)/ move_time;
			obj.GetComponent<RectTransform>().localScale = Vector3.Lerp(vstart, vend, time);
			if(time > 1){
				break;
			}

			yield return null;
		}

		Destroy(obj);
		obj = Instantiate(g_mark, Vector3.zero, Quaternion.identity) as GameObject;
		Tools.setPapa(obj, GameObject.Find("BtnLibrary"));
		// The clone takes the prefab's own local position, which is now relative to BtnLibrary.
		Tools.setLocalPosition(obj, g_mark.GetComponent<RectTransform>().localPosition);
		Tools.setLocalScale(obj, Vector3.zero);

		//指定
		vstart = new Vector3(0.5f,0.5f,0.5f);
		vend = new Vector3(1.0f,1.0f,1.0f);
		start_time = Time.time;
		move_time = 0.1f;
		//拡大
		while(true){
			float time = (Time.time - start_time)/ move_time;
			obj.GetComponent<RectTransform>().localScale = Vector3.Lerp(vstart, vend, time);
			if(time > 1){
				break;
			}
			yield return null;
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.P)) {
			TapAction_1();	
		}
		if (Input.GetKeyDown (KeyCode.L)) {
			GohWinClose();
		}
	}
}
