/*
 * Makes a character hop around: each landing on Ground waits 0.4 s, then turns the character and
 * pushes it up and sideways in the direction given by b_Left. Touching RIGHT or LEFT sets b_Left.
 * Hitting CloseButton starts a high jump made of two pushes half a second apart.
 */
using UnityEngine;
using System.Collections;

public class lvAkaMoveCtrl : MonoBehaviour {
	bool	b_hijump = false;
	/// <summary>
	/// True after touching RIGHT, so the next hop pushes left with x -50; false after LEFT, so it
	/// pushes right with x 50.
	/// </summary>
	bool	b_Left;

	void Start () {
		SingletonMonoBehaviour<EventManager>.Instance.kiraStart1 (this.gameObject, 0.1f);
	}

	void jump () {
		StartCoroutine (ie_jump ());
	}

	IEnumerator ie_jump () {
		yield return new WaitForSeconds (.4f);
		if (b_Left) {
			this.gameObject.GetComponent<RectTransform> ().localRotation = new Quaternion(0,0,0,1);
			this.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (-50, 150));
		} else {
			this.gameObject.GetComponent<RectTransform> ().localRotation = new Quaternion(0,180,0,1);
			this.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (50, 150));
		}
	}

	void OnCollisionEnter2D(Collision2D col) {

		// b_hijump stops landings from adding ground-hop forces while the high jump runs.
		if (col.gameObject.name == "Ground" && !b_hijump) {
			jump ();
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (3);
		}
			
		if (col.gameObject.name == "CloseButton") {
			HiJump ();
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (3);
		}

		if (col.gameObject.name == "RIGHT") {
			b_Left = true;
		}
		if (col.gameObject.name == "LEFT") {
			b_Left = false;
		}
	}


	void HiJump () {
		b_hijump = true;
		StartCoroutine (ie_hijump ());
	}

	IEnumerator ie_hijump () {
		yield return null;
		// When b_Left is true, a small push right comes first, then after 0.5 s a strong push up
		// and left; otherwise the same moves are mirrored.
		if (b_Left) {
			this.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (70, 5));
			yield return new WaitForSeconds (.5f);
			this.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (-60, 235));
		} else {
			this.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (-70, 5));
			yield return new WaitForSeconds (.5f);
			this.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (60, 235));
		}
		// Cleared only after the second push, so ground hops start again from the next landing.
		b_hijump = false;
	}

	void Update () {
	
	}

}
