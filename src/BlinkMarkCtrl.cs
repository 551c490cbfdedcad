/*
 * Blinks this object's Image: a coroutine turns it off and on every 0.4 s, and keeps it hidden
 * while the TutrialManager on TutrialTalkBack reports b_Stop.
 */
using UnityEngine;
using System.Collections;

public class BlinkMarkCtrl : MonoBehaviour {

	private GameObject obj;

	void Start () {
		obj = GameObject.Find("TutrialTalkBack");
		StartCoroutine(ie_blink());
	}

	IEnumerator ie_blink(){
		
		while (true) {
			
			// b_Stop is read only at the start of each cycle, so a blink already under way runs
			// its full 0.8 s.
			if(obj.GetComponent<TutrialManager>().b_Stop == true){
				gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
				yield return null;
			}else{
				gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
				yield return new WaitForSeconds(0.4f);
				gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
				yield return new WaitForSeconds(0.4f);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
