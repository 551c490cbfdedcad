using UnityEngine;
using System.Collections;

/// <summary>
/// Removes the star one second after it appears.
/// </summary>
public class DropStarCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (ie_Rotation ());
	}

	IEnumerator ie_Rotation()
	{
		yield return new WaitForSeconds (1f);
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
