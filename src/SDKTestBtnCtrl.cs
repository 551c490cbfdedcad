/*
 * Button handlers each trigger one SDK call: a local notification due 20 seconds from now, an
 * interstitial load then show, a movie reward playback, and a purchase view.
 */
using UnityEngine;
using System.Collections;

using DYApiForUnity;
using DYApiForUnity.MediaMovieInterface;
using DYApiForUnity.MovieInterface;
using DYApiForUnity.MediaOfferInterface;
using DYApiForUnity.InterstitialInterface;

using NendUnityPlugin.AD;
using NendUnityPlugin.Layout;

using System;

public class SDKTestBtnCtrl : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void FelloBtnCtrl ()
	{
		FelloPush push = gameObject.GetComponent<FelloPush>();
		DateTime fireTime = DateTime.Now;
		// AddSeconds returns a new value, hence the reassignment.
		fireTime = fireTime.AddSeconds(20);
		push.ScheduleLocalNotification("うんどうが全回復したぞよ。れっつらスポーツじゃ～！", fireTime, "excp_max");
	}
	public void NendBtnCtrl( )
	{
		StartCoroutine( ie_nend() );
	}
	private IEnumerator ie_nend()
	{
		NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
		// Show runs one frame after Load, not after any load-finished signal.
		yield return null;
		NendAdInterstitial.Instance.Show();
	}
	public void MovieBtnCtrl()
	{
		AdfurikunMovieRewardUtility.instance.playMovieReward();
	}
	public void AppCBtnCtrl()
	{
		AppC.OpenPurchaseView();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
