/*
 * testShare takes a screenshot, waits until the file exists with a non-zero size, then shares it
 * with two fixed strings through SocialConnector.Share.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class testAdCtrl : MonoBehaviour 
{

	void Start()
	{
		Debug.Log ("test");
	}

	public void testAdShow(){
    }
    
	IEnumerator testShare()
	{
		string imagePath = Application.persistentDataPath + "/image.png";
		// Deleting first makes the wait below see the new capture rather than an earlier file.
		File.Delete(imagePath);
		Application.CaptureScreenshot("image.png");
		yield return null;
		string body = "っっっっってtsておしちおせsといせ";

		long ulngSize = 0;
		
		while (ulngSize == 0) {
			//ファイル出力まで待つためのお手軽処理
			yield return    null;
			
			// ファイル情報取得
			System.IO.FileInfo cFileInfo = new System.IO.FileInfo(imagePath);
			if (cFileInfo.Exists)
				ulngSize = cFileInfo.Length;//変数を更新してループを抜ける
		}
		//シェア処理呼び出し
		SocialConnector.Share(body, "papapapapa", imagePath);
	}

	void Update () {
	}
}
