using UnityEngine;

public class eventText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Eve and Eve2 are found by name from animation events, so renaming them breaks the binding.
	/// </summary>
	public void Eve(){
		Debug.Log("Animation is playing!!");
	}
	public void Eve2(){
		Debug.Log("Animation is finished!!");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
