// Stand-in for the Partytrack install-tracking SDK: a tracking service that can't be had here.
// start logs the app it would track.
using UnityEngine;

public static class Partytrack
{
	public static void start(int appId, string appKey) { Debug.Log("Partytrack: start " + appId); }
}
