/*
 * Simulates a two-finger pinch from the keyboard. Each held arrow moves t1 by one unit per frame.
 * While a press is active, posUpd centres this object between t1 and t2 and shows the t1–c1 and
 * t2–c1 distances in Display. It also scales Main by how far t1 has moved from c1 since the press
 * began. Main's scale stays between 1 and 2.
 */
using UnityEngine;

public class Pinch : MonoBehaviour 
{

	GameObject t1;
	GameObject t2;

	bool b_pinchStart = false;
	bool b_firstTouch = false;

	/// <summary>
	/// These are captured at the first update of a press, and later scales are relative to them.
	/// </summary>
	float f_firstDistance;
	float f_fitstScale;

	bool b_left = false;
	bool b_right = false;
	bool b_up = false;
	bool b_down = false;

	void Start () {
		t1 = GameObject.Find ("t1");
		t2 = GameObject.Find ("t2");

	}

	void posUpd()
	{
		Vector3 po1 = t1.GetComponent<RectTransform> ().localPosition;
		Vector3 po2 = t2.GetComponent<RectTransform> ().localPosition;

		Vector3 poM = (po1 + po2) / 2;

		this.GetComponent<RectTransform> ().localPosition = poM;

		GameObject display = GameObject.Find ("Display");
		GameObject c1 = GameObject.Find ("c1");
		display.GetComponent<UnityEngine.UI.Text> ().text = "t1:c1" + Vector3.Distance (po1, c1.GetComponent<RectTransform> ().localPosition) +
		"\nt2:c1" + Vector3.Distance (po2, c1.GetComponent<RectTransform> ().localPosition) + "\n";

		if (!b_firstTouch) {
			f_fitstScale = GameObject.Find ("Main").GetComponent<RectTransform> ().localScale.x;
			f_firstDistance = Vector3.Distance (po1, c1.GetComponent<RectTransform> ().localPosition);
			b_firstTouch = true;
		}

		// Below 1, the scale is reset to 1 and nothing else changes this frame.
		if ( GameObject.Find ("Main").GetComponent<RectTransform>().localScale.x < 1 ) {
			GameObject.Find ("Main").GetComponent<RectTransform>().localScale = Vector3.one;
			return;
		}


		// For example, a first distance of 100 at scale 1.2 and a current 150 give 1.8, which is
		// applied. A current 200 gives 2.4, which is skipped and leaves Main as it was.
		float f_scale = Vector3.Distance (po1, c1.GetComponent<RectTransform> ().localPosition) / f_firstDistance * f_fitstScale ;
		if (f_scale < 1 || f_scale > 2) {
			return;
		}
		GameObject.Find ("Main").GetComponent<RectTransform> ().localScale = new Vector3 (f_scale,f_scale,f_scale);

	


	}


	void Update () {

		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			b_pinchStart = true;
			b_left = true;
		}

		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			b_pinchStart = true;
			b_right = true;
		}

		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			b_pinchStart = true;
			b_up = true;
		}

		if (Input.GetKeyDown (KeyCode.DownArrow)) {
			b_pinchStart = true;
			b_down = true;
		}

		if (b_right) {
			t1.GetComponent<RectTransform>().localPosition += new Vector3( 1f,0f,0f );
		}

		if (b_left) {
			t1.GetComponent<RectTransform>().localPosition += new Vector3( -1f,0f,0f );
		}

		if (b_up) {
			t1.GetComponent<RectTransform>().localPosition += new Vector3( 0f,1f,0f );
		}

		if (b_down) {
			t1.GetComponent<RectTransform>().localPosition += new Vector3( 0f,-1f,0f );
		}


		if (b_pinchStart) {
			posUpd ();
		}

		// Releasing any arrow stops scaling and rebases the next press, though t1 keeps moving for
		// arrows still held.
		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			b_left = false;
			b_pinchStart = false;
			b_firstTouch = false;
		}

		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			b_right = false;
			b_pinchStart = false;
			b_firstTouch = false;
		}

		if (Input.GetKeyUp (KeyCode.UpArrow)) {
			b_up = false;
			b_pinchStart = false;
			b_firstTouch = false;
		}

		if (Input.GetKeyUp (KeyCode.DownArrow)) {
			b_down = false;
			b_pinchStart = false;
			b_firstTouch = false;
		}



	}
}
