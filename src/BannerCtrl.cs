using UnityEngine;

/// <summary>
/// Holds the object named "NendAdBanner"; Down and Up have no body.
/// </summary>
public class BannerCtrl : MonoBehaviour
{
	private GameObject ban;

	// Use this for initialization
	void Start () 
	{
		ban = GameObject.Find( "NendAdBanner" );
	}
	
	public void Down()
	{
	}
	public void Up()
	{
	}
	// Update is called once per frame
	void Update () 
	{
	}
}
