using UnityEngine;

/// <summary>
/// Stores the banner offset fraction that GoodADBtnCtrl reads and changes.
/// </summary>
public class testbannerr : MonoBehaviour
{
	public float bairitu;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
