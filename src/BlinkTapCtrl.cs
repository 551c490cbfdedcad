/*
 * When a collider tagged Touch hits this trigger, advances the NovelTextCtrl on TalkBack unless
 * its touchCounter already equals i_EndNo.
 */
using UnityEngine;

public class BlinkTapCtrl : MonoBehaviour {

	private bool b_touch;

	private GameObject talkback;

	void Start () {

		// Looked up once, in Start.
		talkback = GameObject.Find("TalkBack");
	}


	//あたり判定発動
	void OnTriggerEnter2D(Collider2D col){

		if (col.gameObject.tag == "Touch") {
			if(talkback.GetComponent<NovelTextCtrl>().touchCounter != talkback.GetComponent<NovelTextCtrl>().i_EndNo)talkback.GetComponent<NovelTextCtrl>().TriggerAction();
		}

	}

	// Update is called once per frame
	void Update () {
	
	}
}
