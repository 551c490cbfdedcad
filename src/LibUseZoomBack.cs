/*
 * Shows an enlarged view of the library entry chosen by LibraryManager.Instance.i_index. Start
 * sizes the item and name images, shrinks the item so it fits its backing panel, and fills in the
 * description text. After that, any release of the primary mouse button closes the view. The index
 * has to be set before this object starts, because Start reads it only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibUseZoomBack : MonoBehaviour {

	void Start () {
		int A_INDEX			= LibraryManager.Instance.i_index;

		var o_name			= transform.FindChild("Name").gameObject;	//	名前の画像
		GameObject o_intro			= transform.FindChild("Panel").transform.FindChild("Introduction").gameObject;	//	説明文のオブジェ
		GameObject o_back		= transform.FindChild("ZoomUseBack").gameObject;	//	画像の背景
		GameObject o_image		= transform.FindChild("ZoomUseBack").GetChild(0).gameObject;	//	拡大する画像

		Tools.SpriteResize( o_image, LibraryManager.Instance.As_Usemono[A_INDEX] );	//	画像をリサイズ、さらにScaleを画像サイズに決定
		Tools.SpriteResize( o_name, LibraryManager.Instance.As_UseName[A_INDEX] );	//	画像をリサイズ、さらにScaleを画像サイズに決定

		float fx				= 0;
		float fy				= 0;

		// Each axis that overflows the backing panel gets its own shrink ratio, and when both
		// overflow the smaller ratio wins below, so the image fits both ways. Example: back
		// 400x300 and image 800x400 give fx 0.5 and fy 0.75, so the final scale is 0.5.
		if( o_back.GetComponent<RectTransform>().sizeDelta.x < o_image.GetComponent<RectTransform>().sizeDelta.x ){
			fx = ( o_back.GetComponent<RectTransform>().sizeDelta.x / o_image.GetComponent<RectTransform>().sizeDelta.x );
			Tools.setLocalScale( o_image, Vector3.one * fx );
		}
		if( o_back.GetComponent<RectTransform>().sizeDelta.y < o_image.GetComponent<RectTransform>().sizeDelta.y ){
			fy = ( o_back.GetComponent<RectTransform>().sizeDelta.y / o_image.GetComponent<RectTransform>().sizeDelta.y );
			Tools.setLocalScale( o_image, Vector3.one * fy );
		}

		if( fx != 0 && fy != 0 ){
			if( fx > fy ) {
				Tools.setLocalScale( o_image, Vector3.one * fy );
			} else {
				Tools.setLocalScale( o_image, Vector3.one * fx );
			}
		}
		// The 0.9 factor leaves a margin around the image. It also applies when nothing
		// overflowed, giving 0.9 times the scale set by SpriteResize.
		Tools.setLocalScale( o_image, o_image.GetComponent<RectTransform>().localScale * 0.9f );

		o_intro.GetComponent<Text>().text = LibraryManager.Instance.Ast_UseIntro[A_INDEX];

	}

	//	タップしたら仕掛けを発動する
	void TriggerAction() {
		// Removes the touch marker, restores default touch handling and the fade, then destroys
		// the object named "zoom", which is the name LibUsemonoBack gives this view when it spawns
		// it.
		Destroy( GameObject.FindWithTag("Touch") );
		TouchManager.Instance.CL_Default();
		FadeManager.Instance.BlackOFF();
		DataManager.Instance.ShowInter_lib();
		Destroy( GameObject.Find("zoom") );
	}


	//	毎フレーム行う処理
	void Update () {
		// The release counts anywhere on screen. While LibUsemonoBack runs its tutorial this
		// component is disabled, so clicks advance the dialogue instead of closing the view.
		if( Input.GetMouseButtonUp(0) == true ){
			TriggerAction ();
		}
	}

}
