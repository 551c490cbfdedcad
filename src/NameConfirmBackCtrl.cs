/*
 * Shows or hides the whole name-confirmation panel, its image and every direct child together,
 * filling in the stored name when it appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameConfirmBackCtrl : MonoBehaviour {

	GameObject _this;

	// Use this for initialization
	void Start () {
		_this = this.gameObject;
		foreach (Transform t in _this.transform) {
			t.gameObject.SetActive(false);
		}
		this.gameObject.GetComponent<Image>().enabled = false;
	}

	/// <summary>
	/// Relies on Start having set _this. It only affects direct children and the panel's own Image.
	/// </summary>
	public void ChangeActive(bool b_active) {
		foreach (Transform t in _this.transform) {
			t.gameObject.SetActive(b_active);
		}
		this.gameObject.GetComponent<Image>().enabled = b_active;

		if(b_active) {
			transform.FindChild("Name").GetComponent<Text>().text = SingletonMonoBehaviour<DataManager>.Instance.t_name;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
