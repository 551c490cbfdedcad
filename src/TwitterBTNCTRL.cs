using UnityEngine;

/// <summary>
/// Test buttons that send to Twitter, filling message, URL and image path in turn.
/// </summary>
public class TwitterBTNCTRL : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	public void tweet1(){
		SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, "test", "", "");
	}

	public void tweet2(){
		SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, "test", "test", "");
	}

	public void tweet3(){
		// "test" is given as the image path, which is not a real file.
		SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, "test", "test", "test");
	}

	// Update is called once per frame
	void Update () {
	}
}
