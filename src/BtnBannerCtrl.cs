/*
 * Opens a store page when tapped or when an object tagged Touch enters its 2D trigger, picking the
 * Android listing on Android and the other listing on any other platform.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// バナー広告
/// </summary>
public class BtnBannerCtrl: MonoBehaviour {

    //押したらストアにとぶリンク

    bool b_android;

	// Use this for initialization
	void Start () {
        // The platform is read only here, so PushBanner depends on Start having run.
        if (Application.platform == RuntimePlatform.Android) {
            b_android = true;
        } else {
            b_android = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Touch") { PushBanner(); }
    }

    public void PushBanner() {

        string url = string.Empty;

        if (b_android)
        {
            url = "https://play.google.com/store/apps/details?id=com.example.app";
        } else {
            url = "https://itunes.apple.com/jp/app/example-app/id0000000000?l=ja&ls=1&mt=8";
        }

        Application.OpenURL(url);
    }

	
	// Update is called once per frame
	void Update () {
	}
}
