using UnityEngine;

/// <summary>
/// Removes this object on every platform but the macOS editor, so it exists only in editor testing
/// on a Mac.
/// </summary>
public class testBANNER : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
			Destroy( gameObject );
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
