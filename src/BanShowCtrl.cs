using UnityEngine;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using NendUnityPlugin.Layout;
using UnityEngine.SceneManagement;


/// <summary>
/// Button handler that resumes and then shows the scene's nend banner.
/// </summary>
public class BanShowCtrl : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{
	}

	public void showBtn()
	{
		// Throws if no object named "NendAdBanner" exists or it lacks the component.
		NendAdBanner ban = GameObject.Find( "NendAdBanner" ).GetComponent<NendAdBanner>() ;
		ban.Resume();
		ban.Show();
	}
	
	// Update is called once per frame
	void Update() 
	{
	}
}
