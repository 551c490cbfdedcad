using UnityEngine;

public class CanvasSize : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Debug.Log( gameObject.GetComponent<RectTransform>().sizeDelta );
		// Scales screen height against 1136 and 2048; a 1136-pixel screen gives 0.375 and logs
		// 768.
		float f_h = ( Screen.height * 0.375f ) / 1136.0f;
		Debug.Log( Mathf.CeilToInt( f_h * 2048.0f ) );
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
