using UnityEngine;
using DYApiForUnity;
using UnityEngine.UI;

/// <summary>
/// Mirrors AdfuriManager's att string into this Text every frame.
/// </summary>
public class StatusTextCtrl : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		GetComponent<Text>().text = AdfuriManager.Instance.att;
	}
}
