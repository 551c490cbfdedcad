/*
 * Builds the enlarged view of one library entry. It fits the "ZoomAka" image inside its parent,
 * fills "IntroText" and "NameImage" from LibraryManager at its current i_index, and then swaps the
 * image between two sprites without end. initSize must be called once after the object is created,
 * because it stores the two sprites and finds "ZoomAka" before it starts the ie_Paka2 loop that
 * reads them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AkaZoomBackCtrl : MonoBehaviour {

	public Sprite s_Normal;
	public Sprite s_Fake;
    private GameObject aka;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Starts at a zoom of 1.9 on each axis and lowers an axis to parent size / image size when 1.9
	/// would overflow it. It then takes the smaller axis minus 0.05, so the aspect ratio is kept
	/// and a small margin is left. The sizes compared are those after resizing to s_Normal.
	/// Example: parent 600x800 and image 400x300 give y = 1.9 (570 fits in 800) and x = 600/400 =
	/// 1.5, so the final zoom is 1.45.
	/// </summary>
	public void initSize(Sprite s_normal,Sprite s_fake){
		int i_id = SingletonMonoBehaviour<LibraryManager>.Instance.i_index;

		s_Normal = s_normal;
		s_Fake = s_fake;

		float f_zoom_x;
		float f_zoom_y;

		f_zoom_x = 1.9f;
		f_zoom_y = 1.9f;

		float f_final_zoom;

        aka = GameObject.Find("ZoomAka");
		GameObject parent = aka.transform.parent.gameObject;
		Tools.SpriteResize( aka , s_Normal );

		if(parent.GetComponent<RectTransform>().sizeDelta.y < aka.GetComponent<RectTransform>().sizeDelta.y*f_zoom_y){
			f_zoom_y = parent.GetComponent<RectTransform> ().sizeDelta.y / aka.GetComponent<RectTransform> ().sizeDelta.y;
		}

		if(parent.GetComponent<RectTransform>().sizeDelta.x < aka.GetComponent<RectTransform>().sizeDelta.x*f_zoom_x){
			f_zoom_x = parent.GetComponent<RectTransform> ().sizeDelta.x / aka.GetComponent<RectTransform> ().sizeDelta.x;
		}

		if(f_zoom_x > f_zoom_y){
			f_final_zoom = f_zoom_y;
		}else{
			f_final_zoom = f_zoom_x;
		}

		f_final_zoom -= 0.05f;

		aka.GetComponent<RectTransform> ().localScale = new Vector3 (f_final_zoom, f_final_zoom, f_final_zoom);

		GameObject.Find ("IntroText").GetComponent<Text> ().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaIntro [i_id];
        Tools.SpriteResize( GameObject.Find("NameImage") , SingletonMonoBehaviour<LibraryManager>.Instance.As_AkaName [i_id] );

		// For i_index 17, 27 or 37, element 9 of As_Aka_yf, As_Aka_xf or As_Aka_rf replaces the
		// image, and the fitted scale is reset to 1.
		if (SingletonMonoBehaviour<LibraryManager>.Instance.i_index == 17) {//ヒスイのBパターンなら専用画像に
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_yf [9] );
			Tools.setLocalScale (aka,Vector3.one);
		}
		if (SingletonMonoBehaviour<LibraryManager>.Instance.i_index == 27) {//ヒスイのBパターンなら専用画像に
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_xf [9] );
			Tools.setLocalScale (aka,Vector3.one);
		}
		if (SingletonMonoBehaviour<LibraryManager>.Instance.i_index == 37) {//ヒスイのBパターンなら専用画像に
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_rf [9] );
			Tools.setLocalScale (aka,Vector3.one);
        }

        StartCoroutine( ie_Paka2() );
    }

    /// <summary>
    /// Sets s_Normal at once, then s_Fake after 0.4 s, repeating in a 0.8 s cycle for as long as
    /// this object runs coroutines.
    /// </summary>
    IEnumerator ie_Paka2(){
        while(true){
            Tools.SpriteResize( aka , s_Normal );
            yield return new WaitForSeconds( 0.4f );

            Tools.SpriteResize( aka , s_Fake );
            yield return new WaitForSeconds( 0.4f );
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
