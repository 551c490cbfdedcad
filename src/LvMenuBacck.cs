/*
 * Sets up the level menu screen. In tutorial mode it disables every RoomBtns button, slides in the
 * tutorial, dims the screen to 35% black and moves the tutorial bubble under the fade; otherwise
 * it resets the banner. It may then spawn g_aka under Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvMenuBacck : MonoBehaviour {
	public GameObject g_aka;	//	アカタロウ

	void Start () {

		//	チュートリアル
		if( DataManager.Instance.b_tutrial ){
			UIManager.Instance.BannerPosRoom();

			GameObject[] g = GameObject.FindGameObjectsWithTag("RoomBtns");
			foreach( GameObject child in g ) {
				child.GetComponent<Button>().enabled		= false;
			}

			UIManager.Instance.tutrialSlide( true );
			GameObject talk		= GameObject.Find("TutrialTalkBack");
			FadeManager.Instance.GlayON();
			GameObject.Find("FadeBlack").GetComponent<Image>().color		= new Color(0, 0, 0, 0.35f );
			Tools.setPapa( talk, GameObject.Find("FadeBlack") );
			Tools.setLocalPosition( talk, new Vector3(0, -480, 0 ) );

		} else {
			UIManager.Instance.BannerPosDefault();
		}

		//	アカタロウの出現
		string s				= "i_tapLvBtn:" + EventManager.Instance.i_tapLvBtn
								+ "\ni_TimeLvAd:" + DataManager.Instance.i_TimeLvAd
								+ "\ni_status:" + AdfuriManager.Instance.i_status
								+ "\ni_network:" + AdfuriManager.Instance.i_network + "\n";
		Debug.Log(s);
		// All four conditions must hold: more than three level-button taps, i_TimeLvAd of at least
		// 18000, an AdfuriManager status of FINISH, and a nonzero network value.
		if( EventManager.Instance.i_tapLvBtn > 3 && DataManager.Instance.i_TimeLvAd >= 18000 && AdfuriManager.Instance.i_status == (int)STATUS_CODE.FINISH && AdfuriManager.Instance.i_network != 0 ) {
			GameObject aka				= Instantiate( g_aka, Vector2.zero, Quaternion.identity ) as GameObject;
			aka.name					= "akatarou";
			Tools.setPapa( aka, GameObject.Find("Canvas") );
			Tools.setLocalScale( aka, Vector3.one * 1f );
			Tools.setLocalPosition( aka, Tools.getPosition( g_aka ) );
		}

	}

	void Update () {
	}

}
