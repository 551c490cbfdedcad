/*
 * Button handlers move the NendAdBanner and keep a screen-height fraction in bairitu on the
 * testbannerr of the disptext object, found again on every call. Up handlers reset the fraction to
 * zero. Down handlers raise it and lay the banner out with a top margin of that fraction times
 * Screen.height.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using NendUnityPlugin.Layout;
using UnityEngine.UI;

using DYApiForUnity;
using DYApiForUnity.MediaMovieInterface;

public class GoodADBtnCtrl : MonoBehaviour 
{
	/// <summary>
	/// A copy taken at Start; later changes to the shared value leave it as it was, so VideoAd logs
	/// the start value but displays the current one.
	/// </summary>
	private float bairitu;

	// Use this for initialization
	void Start () 
	{
		bairitu = GameObject.Find( "disptext" ).GetComponent<testbannerr>().bairitu;
	}
	
	public void VideoAd()
	{
		NendAdBanner ban = GameObject.Find( "NendAdBanner" ).GetComponent<NendAdBanner>() ;
		Debug.Log ( bairitu );
		GameObject.Find( "disptext" ).GetComponent<Text>().text = 
			GameObject.Find( "disptext" ).GetComponent<testbannerr>().bairitu + "倍";
	}
	public void BannerPosUP()
	{
		GameObject.Find( "disptext" ).GetComponent<testbannerr>().bairitu = 0.0f;
		NendAdBanner ban = GameObject.Find( "NendAdBanner" ).GetComponent<NendAdBanner>() ;
		ban.Layout( new NendAdDefaultLayoutBuilder().Gravity(40) ); 
	}
	public void BannerPosUP2()
	{
		GameObject.Find( "disptext" ).GetComponent<testbannerr>().bairitu = 0.0f;
		NendAdBanner ban = GameObject.Find( "NendAdBanner" ).GetComponent<NendAdBanner>() ;
		ban.Layout( new NendAdDefaultLayoutBuilder().Gravity(32).MarginTop( Screen.height * 0.374f ) ); 
	}
	public void BannerPosDOWN()
	{
		// Example: at 0.05 on a 1136-pixel-high screen, the top margin is 56.8.
		GameObject.Find( "disptext" ).GetComponent<testbannerr>().bairitu += 0.05f;
		NendAdBanner ban = GameObject.Find( "NendAdBanner" ).GetComponent<NendAdBanner>() ;
		ban.Layout( new NendAdDefaultLayoutBuilder().Gravity(32).MarginTop( Screen.height * GameObject.Find( "disptext" ).GetComponent<testbannerr>().bairitu ) ); 
	}
	public void BannerPosDOWN2()
	{
		GameObject.Find( "disptext" ).GetComponent<testbannerr>().bairitu += 0.01f;
		NendAdBanner ban = GameObject.Find( "NendAdBanner" ).GetComponent<NendAdBanner>() ;
		ban.Layout( new NendAdDefaultLayoutBuilder().Gravity(32).MarginTop( Screen.height * GameObject.Find( "disptext" ).GetComponent<testbannerr>().bairitu ) ); 
	}
	// Update is called once per frame
	void Update () 
	{
	}
}
