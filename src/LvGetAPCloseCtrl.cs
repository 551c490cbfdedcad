/*
 * Closing the reward popup adds i_UseAP to the point total and restores default touch and fade
 * state; each call adds the amount again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvGetAPCloseCtrl : MonoBehaviour {

	void Start () {
	}

	public void CloseProc() {
		DataManager.Instance.i_point		= DataManager.Instance.i_point + DataManager.Instance.i_UseAP;
		TouchManager.Instance.CL_Default();
		FadeManager.Instance.BlackOFF();
	}

	void Update () {

	}
}
