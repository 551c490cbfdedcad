using UnityEngine;
using System.Collections;
using DYApiForUnity;
using DYApiForUnity.MediaMovieInterface;
using UnityEngine.UI;

/// <summary>
/// Debug button that writes the seconds spent waiting for the reward video into the "prep" text
/// until the status becomes 1 or 2.
/// </summary>
public class ADFPrepareBtnCtrl : MonoBehaviour {

	private float	f_time;
	private IEnumerator ie_doPrepare;

	// Use this for initialization
	void Start () {
	}
	public void PrepareBtnCtrl () 
	{
		f_time = 0.0f;
		// Stops any earlier count so two coroutines never add to f_time at once.
		if( ie_doPrepare != null ) { StopCoroutine( ie_doPrepare ); }
		ie_doPrepare = ie_prepare();
		StartCoroutine( ie_doPrepare );
	}
	private IEnumerator ie_prepare()
	{
		GameObject obj = GameObject.Find( "prep" );
		while(true)
		{
			f_time += Time.deltaTime;
			obj.GetComponent<Text>().text = "" + f_time + "";
			yield return null;
			if( AdfuriManager.Instance.i_status == (int)STATUS_CODE.FINISH ) { yield break; }
			yield return null;
			if( AdfuriManager.Instance.i_status == 2 ) { yield break; }
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
