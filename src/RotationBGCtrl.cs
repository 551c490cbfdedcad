/*
 * Spins this UI element about the z axis forever: nothing on the first step, then 0.6 degrees
 * about every 0.01 seconds.
 */
using UnityEngine;
using System.Collections;

public class RotationBGCtrl : MonoBehaviour {

	void Start () {
		StartCoroutine (ie_Rotation ());
	}
	
	IEnumerator ie_Rotation () {

		float f_rot = 0f;
		
		while(true)
		{
			gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0,0,1),f_rot);
			
			f_rot = 0.5f;
			
			f_rot += 0.1f;
			
			yield return new WaitForSeconds(0.01f);
		}
	}

	void Update () {
	
	}
}
