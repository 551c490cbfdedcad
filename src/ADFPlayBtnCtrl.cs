using UnityEngine;
using System.Collections;
using DYApiForUnity;
using DYApiForUnity.MediaMovieInterface;
using UnityEngine.UI;

/// <summary>
/// Debug button handler that waits for the reward video to be ready, plays it, then waits for the
/// play result, writing its phase into the "proc" text.
/// </summary>
public class ADFPlayBtnCtrl : MonoBehaviour 
{
	public float	t_time;
	private IEnumerator ie_doPlay;

	// Use this for initialization
	void Start () {
	}
	public void PlayBtnCtrl () 
	{
		t_time = 0.0f;
		// Stops any earlier wait so two coroutines never poll the status at once and both call
		// playMovieReward.
		if( ie_doPlay != null ) { StopCoroutine( ie_doPlay ); }
		ie_doPlay = ie_playAdf();
		StartCoroutine( ie_doPlay );
	}
	private IEnumerator ie_playAdf()
	{
		GameObject obj = GameObject.Find( "proc" );
		yield return null;
		// Status 0 or below is shown as phase 1; the loop below still runs and waits for status 1.
		if( AdfuriManager.Instance.i_status <= 0 )
		{
			obj.GetComponent<Text>().text = "1";
		}
		while(true)
		{
			t_time += Time.deltaTime;
			obj.GetComponent<Text>().text = "2";
			yield return null;
			// Status is checked on alternate frames: 1 starts playback, 2 ends the wait without
			// playing.
			if( AdfuriManager.Instance.i_status == (int)STATUS_CODE.FINISH )
			{
				AdfurikunMovieRewardUtility.instance.playMovieReward();
				break;
			}
			yield return null;
			if( AdfuriManager.Instance.i_status == 2 ) { yield break; }
		}
		while(true)
		{
			t_time += Time.deltaTime;
			obj.GetComponent<Text>().text = "3";
			yield return null;
			// Status 4, or 6 when the close came right after it, ends the wait as played and 5 as
			// failed; any other value keeps polling every frame.
			if( AdfuriManager.Instance.i_status == (int)STATUS_CODE.COMPLETE || AdfuriManager.Instance.i_status == (int)STATUS_CODE.DISMISSED ) 
			{
				Debug.Log( "再生完了" );
				yield break; 
			}
			yield return null;
			if( AdfuriManager.Instance.i_status == (int)STATUS_CODE.FAILED )
			{
				Debug.Log( "再生失敗" );
				yield break; 
			}
		}
	}
		

	// Update is called once per frame
	void Update () 
	{
	}
}
