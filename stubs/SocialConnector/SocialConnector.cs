// Stand-in for the SocialConnector share plug-in: the phone's share sheet can't be had here. It
// logs what would be posted.
using UnityEngine;

public static class SocialConnector
{
	public enum ServiceType { Twitter, Line }

	public static void PostMessage(ServiceType type, string text, string url, string textureUrl)
	{
		Debug.Log("SocialConnector: " + type + " post \"" + text + "\" url \"" + url + "\" image \"" + textureUrl + "\"");
	}

	public static void Share(string text, string url, string textureUrl)
	{
		Debug.Log("SocialConnector: share \"" + text + "\" url \"" + url + "\" image \"" + textureUrl + "\"");
	}
}
