/*
 * Each frame maps Application.internetReachability to a fixed Japanese label and writes it to this
 * object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DenpaText : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		string str = "";
		switch (Application.internetReachability) 
		{
		case NetworkReachability.NotReachable: 
			str = "ネットワークには到達不可"; 
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork: 
			str = "キャリアデータネットワーク経由で到達可能"; 
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork: 
			str = "Wifiまたはケーブル経由で到達可能"; 
			break;
		// Shows ??? for any value outside the three listed states.
		default: 
			str = "???";
			break;
		}	
		GetComponent<Text>().text = str;
	}
}
