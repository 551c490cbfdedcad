using UnityEngine;

public class GohGetCloseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Forwards to the GohGetActionTest singleton so the close runs on that object's coroutines.
	/// </summary>
	public void GohWinClose(){
		SingletonMonoBehaviour<GohGetActionTest>.Instance.GohWinClose();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
