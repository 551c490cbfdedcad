using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Zoomed view of one lost item, picked by LibraryManager i_index. It fits the image into its
/// background and closes on any tap release.
/// </summary>
public class LibUseZoomBack : MonoBehaviour {

	void Start () {
		int A_INDEX			= LibraryManager.Instance.i_index;

		var o_name			= transform.FindChild("Name").gameObject;	//	名前の画像
		GameObject obj			= transform.FindChild("Panel").transform.FindChild("Introduction").gameObject;	//	説明文のオブジェ
		GameObject obj1		= transform.FindChild("ZoomUseBack").gameObject;	//	画像の背景
		GameObject obj2		= transform.FindChild("ZoomUseBack").GetChild(0).gameObject;	//	拡大する画像

		Tools.SpriteResize( obj2, LibraryManager.Instance.As_Usemono[A_INDEX] );	//	画像をリサイズ、さらにScaleを画像サイズに決定
		Tools.SpriteResize( o_name, LibraryManager.Instance.As_UseName[A_INDEX] );	//	画像をリサイズ、さらにScaleを画像サイズに決定

		float fx				= 0;
		float fy				= 0;

		// Shrink only when the image is wider than its background. For example, a 400 wide
		// background and an 800 wide image give fx = 0.5.
		if( obj1.GetComponent<RectTransform>().sizeDelta.x < obj2.GetComponent<RectTransform>().sizeDelta.x ){
			fx = ( obj1.GetComponent<RectTransform>().sizeDelta.x / obj2.GetComponent<RectTransform>().sizeDelta.x );
			Tools.setLocalScale( obj2, Vector3.one * fx );
		}
		if( obj1.GetComponent<RectTransform>().sizeDelta.y < obj2.GetComponent<RectTransform>().sizeDelta.y ){
			fy = ( obj1.GetComponent<RectTransform>().sizeDelta.y / obj2.GetComponent<RectTransform>().sizeDelta.y );
			Tools.setLocalScale( obj2, Vector3.one * fy );
		}

		// When both sides overflow, use the smaller factor so the whole image fits. For example,
		// fx 0.5 and fy 0.8 give 0.5.
		if( fx != 0 && fy != 0 ){
			if( fx > fy ) {
				Tools.setLocalScale( obj2, Vector3.one * fy );
			} else {
				Tools.setLocalScale( obj2, Vector3.one * fx );
			}
		}
		// Leave a margin inside the background. In the example the final scale is 0.5 × 0.9 =
		// 0.45. When nothing overflows it is 0.9 of the resized size.
		Tools.setLocalScale( obj2, obj2.GetComponent<RectTransform>().localScale * 0.9f );

		obj.GetComponent<Text>().text = LibraryManager.Instance.Ast_UseIntro[A_INDEX];

	}

	//	タップしたら仕掛けを発動する
	void TriggerAction() {
		Destroy( GameObject.FindWithTag("Touch") );
		TouchManager.Instance.CL_Default();
		FadeManager.Instance.BlackOFF();
		DataManager.Instance.ShowInter_lib();
		Destroy( GameObject.Find("zoom") );
	}


	//	毎フレーム行う処理
	void Update () {
		// Act on release, so the press that opened this view does not close it.
		if( Input.GetMouseButtonUp(0) == true ){
			TriggerAction ();
		}
	}

}
