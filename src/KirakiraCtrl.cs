/*
 * Plays a short sparkle: on Start the object grows from zero to a random uniform scale over 0.2
 * seconds, then its Image fades out over another 0.2 seconds and its parent object is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class KirakiraCtrl : MonoBehaviour {

	void Start () {
		StartCoroutine (ie_kirastart ());
	}

	IEnumerator ie_kirastart () {
		Vector3 fop = Vector3.zero;
		Vector3 top = Vector3.one * Random.Range (0.7f, 2.6f);
		float s_t = Time.time;
		float m_t = .2f;
		while (true) {
			// t is the elapsed time divided by m_t, and the loop ends once t passes 1; because
			// Lerp clamps t, the last frame lands exactly on the target value.
			float t = (Time.time - s_t) / m_t;
			Tools.setLocalScale (this.gameObject, Vector3.Lerp (fop, top, t));
			if (t > 1) {
				break;
			}
			yield return null;
		}

		StartCoroutine (ie_kirakira ());
	}

	IEnumerator ie_kirakira () {
		Vector3 fop = Vector3.one;
		Vector3 top = Vector3.zero;

		float s_t = Time.time;
		float m_t = .2f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			// Only the x of the lerp is used, so the alpha runs from 1 to 0 while the colour stays
			// white.
			this.gameObject.GetComponent<Image> ().color = new Color (1, 1, 1, Vector3.Lerp (fop, top, t).x);
			if (t > 1) {
				break;
			}
			yield return null;
		}
		Destroy (this.gameObject.transform.parent.gameObject);
	}



	void Update () {
	
	}
}
