/*
 * A coroutine places a copy of g_after under papa at 30% opacity, then loops forever: it matches
 * the copy to papa's current sprite and moves it 20 units right and back, every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AfterImage : MonoBehaviour 
{
	public GameObject g_after;
	private GameObject papa;
	// Use this for initialization
	void Start () 
	{
	}

	private IEnumerator ie_AfterImage()
	{
		GameObject obj = Instantiate( g_after, Vector3.zero, Quaternion.identity ) as GameObject;
		Tools.setPapa( obj, papa );
		Tools.setLocalScale( obj, Vector3.zero );
		Tools.setLocalPosition( obj, Vector3.zero );
		obj.GetComponent<Image>().color = new Color( 1,1,1,0.3f );
		while(true)
		{
			// Resizing on every pass keeps the copy in step when papa's sprite changes.
			Tools.SpriteResize( obj, papa.GetComponent<Image>().sprite );
			Tools.setLocalPosition( obj, new Vector3( 20,0,0 ) );
			yield return new WaitForSeconds( 0.1f );
			Tools.setLocalPosition( obj, Vector3.zero );
			yield return new WaitForSeconds( 0.1f );
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
