using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LibUsemonoBack : MonoBehaviour {

	public GameObject g_tutrialtalk;
	public GameObject zoomObj;

	//	初期化をして、コンプリートの数を数える
	void Start() {

		TouchManager.Instance.CL_Default();
		UIManager.Instance.BannerPosDefault();

		GameObject g_complete = GameObject.Find("Complete");
		GameObject g_complete_ = GameObject.Find("Complete_");

		int i_complete		= 0;
		int i_all = DataManager.Instance.Ai_Use.Length;

		// Any value above zero counts as collected, so both 1 and 2 count; for example Ai_Use
		// {0,2,1} shows "2 / 3".
		for( int i = 0; i < i_all; i++ ){
			if( DataManager.Instance.Ai_Use[i] > 0 ) i_complete++;
		}

		g_complete.GetComponent<Text>().text	= i_complete + " / " + i_all;
		g_complete_.GetComponent<Text>().text	= i_complete + " / " + i_all;


		//	最初の出現時にはチュートリアル
		if( EventManager.Instance.b_first == true ){
			TouchManager.Instance.CL_Zoom1();
			firstShow();
		}

	}

	//	チュートリアル
	void firstShow() {
		GameObject.Find("LibMenuBackButton").GetComponent<Button>().interactable = false;
		GameObject.Find("LibUseCloseBtn").GetComponent<Button>().interactable = false;

		StartCoroutine( ie_first() );
	}

	IEnumerator ie_first() {

		FadeManager.Instance.GlayON();
		yield return null;


		GameObject talk				= Instantiate( g_tutrialtalk, Vector2.zero, Quaternion.identity ) as GameObject;
		talk.name					= "useTalk";
		Tools.setPapa( talk, GameObject.Find("FadeBlack") );
		Tools.setLocalScale( talk, Vector3.zero );
		Tools.setLocalPosition( talk, new Vector3(0, -380, 0 ) );

		// Must be set before the zoom view starts, because LibUseZoomBack.Start reads this index
		// to pick which item to show; 0 shows the first item.
		LibraryManager.Instance.i_index				= 0;
		GameObject zoom					= Instantiate( zoomObj, Vector2.zero, Quaternion.identity ) as GameObject;
		zoom.name							= "zoom";
		Tools.setPapa( zoom, GameObject.Find("FadeBlack") );
		Tools.setLocalPosition( zoom, zoomObj.GetComponent<RectTransform>().localPosition );
		Tools.setLocalScale( zoom, Vector3.zero );

		// If slot "1" still carries its New badge, the badge is removed and Ai_Use[0] becomes 2,
		// which the completion count treats the same as 1.
		if( GameObject.Find("1").transform.FindChild("New") != null ) {
			Destroy( GameObject.Find("1").transform.FindChild("New").gameObject );
			DataManager.Instance.Ai_Use[0]		= 2;
		}

		zoom.GetComponent<Image>().color		= Color.gray;
		// Only direct children and each child's first child are grayed; deeper descendants keep
		// their colors.
		foreach( Transform child in zoom.transform ){
			if( child.GetComponent<Image>() != null ){
				child.GetComponent<Image>().color	= Color.gray;
			}
			if( child.childCount != 0 && child.GetChild(0).GetComponent<Image>() != null ){
				child.GetChild(0).GetComponent<Image>().color	= Color.gray;
			}
		}

		// Waiting one frame lets the zoom view's Start lay out the images and text before the
		// component is turned off. Disabling it earlier would skip Start, and disabling it at all
		// stops its Update from closing the view on a click.
		yield return null;
		zoom.GetComponent<LibUseZoomBack>().enabled	= false;


		//	１個目
		ShowTalk( 5 );
		while( true ){
			yield return null;
			if( Input.GetMouseButtonDown(0) ) break;
		}

		while( true ){
			yield return null;
			if( Input.GetMouseButtonUp(0) ) break;
		}

		ShowTalk( 6 );
		while( true ){
			yield return null;
			if( Input.GetMouseButtonDown(0) ) break;
		}

		while( true ){
			yield return null;
			if( Input.GetMouseButtonUp(0) ) break;
		}

		ShowTalk( 7 );
		while( true ){
			yield return null;
			if( Input.GetMouseButtonDown(0) ) break;
		}

		while( true ){
			yield return null;
			if( Input.GetMouseButtonUp(0) ) break;
		}

		ShowTalk( 8 );
		while( true ){
			yield return null;
			if( Input.GetMouseButtonDown(0) ) break;
		}

		while( true ){
			yield return null;
			if( Input.GetMouseButtonUp(0) ) break;
		}

		// Clearing b_first stops the tutorial from repeating. Re-enabling LibUseZoomBack means the
		// next release closes the zoom view.
		EventManager.Instance.b_first				= false;
		Destroy( talk );
		zoom.GetComponent<Image>().color					= Color.white;
		foreach( Transform child in zoom.transform ){
			if( child.GetComponent<Image>() != null ){
				child.GetComponent<Image>().color	= Color.white;
			}
			if( child.childCount != 0 && child.GetChild(0).GetComponent<Image>() != null ){
				child.GetChild(0).GetComponent<Image>().color	= Color.white;
			}
		}
		zoom.GetComponent<LibUseZoomBack>().enabled	= true;

		GameObject.Find("LibMenuBackButton").GetComponent<Button>().interactable = true;
		GameObject.Find("LibUseCloseBtn").GetComponent<Button>().interactable = true;
	}

	//	吹き出しの中の文章を変更する
	void ShowTalk( int i_get ) {
		StartCoroutine( ie_showtalk( i_get ) );
	}

	/// <summary>
	/// Only cases 5 to 8 are reached from ie_first. Any value outside 5 to 11 leaves the text
	/// unchanged, and case 11 also removes BlinkMark.
	/// </summary>
	IEnumerator ie_showtalk( int i_get ) {
		yield return null;
		GameObject g_text			= GameObject.Find("TalkText");

		switch( i_get ) {
		case	5:
			g_text.GetComponent<Text>().text		= "ややっ！\nこれは大ラッキー！\n失せ物ゲットじゃ〜！！";
			break;

		case	6:
			g_text.GetComponent<Text>().text		= "失せ物はの、" + DataManager.Instance.t_name + "、\nお主がこの部屋で失くし\n忘れてしまったものなのじゃ。";
			break;

		case	7:
			g_text.GetComponent<Text>().text		= "しかし石とは…。この失せ物、\n" + DataManager.Instance.t_name + "の闇が明かされて\nしまう気がするのう…？";
			break;

		case	8:
			g_text.GetComponent<Text>().text		= "失せ物はこの図鑑に\n飾られるからの。\n目指せコンプリート！じゃ！";
			break;

		case	9:
			g_text.GetComponent<Text>().text		= "ぶるぶるっ。";
			break;

		case	10:
			g_text.GetComponent<Text>().text		= "と、とにかく！\n失せ物はたまにしか出ぬが、\n探してみるのも面白いぞよ。";
			break;

		case	11:
			g_text.GetComponent<Text>().text		= "失せ物はずかんの「失せ物の\n記録」に飾られるからの。\n目指せコンプリート！じゃ！";
			Destroy( GameObject.Find("BlinkMark") );
			break;

		}

	}







	void Update () {
	}

}
