/*
 * At start, adds a star child to this button when DataManager or LibraryManager reports level 7 or
 * level 11. The star goes at local position (236, 5) with a scale of 0.35.
 */
using UnityEngine;

public class QuestioinBtnCtrl : MonoBehaviour {
	public GameObject star;

	// Use this for initialization
	void Start () {
		if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 7
			|| SingletonMonoBehaviour<LibraryManager>.Instance.i_level == 7) {

			GameObject obj = Instantiate(star, Vector3.zero, Quaternion.identity) as GameObject;
			obj.name = "star";
			Tools.setPapa(obj,gameObject);
			Tools.setLocalScale(obj, Vector3.one * 0.35f);
			Tools.setLocalPosition(obj, new Vector3(236,5,0));
		}

		// The two checks are independent. One manager's value cannot be both 7 and 11, so two
		// stars appear only when one manager reports 7 and the other 11.
		if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 11
			|| SingletonMonoBehaviour<LibraryManager>.Instance.i_level == 11) {

			GameObject obj = Instantiate(star, Vector3.zero, Quaternion.identity) as GameObject;
			obj.name = "star";
			Tools.setPapa(obj,gameObject);
			Tools.setLocalScale(obj, Vector3.one * 0.35f);
			Tools.setLocalPosition(obj, new Vector3(236,5,0));
		}
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
