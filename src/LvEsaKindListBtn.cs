/*
 * One food row's buy button in the shop list. Start takes the row's index from the parent's name
 * and shows the placeholder name sprite s_XXX and a black silhouette. Update polls Ab_Esa each
 * frame and calls ChangeStatus when the owned flag changes, so a purchase made elsewhere updates
 * the row. A tap is a Touch-tagged trigger within 0.3 seconds followed by a mouse release; if
 * points suffice it opens the confirmation window.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvEsaKindListBtn : MonoBehaviour {

	public int i_thisNo;

	bool b_start;
	bool b_old;
	Transform papa;
	bool b_touch;
	public GameObject ConfirmWin;
	public Sprite s_XXX;
	Sprite s_origin;

	void Start () {

		papa				= transform.parent;
		// The parent's name must parse as an integer inside the shop arrays, otherwise int.Parse
		// throws.
		i_thisNo			= int.Parse( papa.name );
		s_origin			= LibraryManager.Instance.As_ShopEsaName[ i_thisNo ];

		Tools.SpriteResize( papa.FindChild("Name").gameObject, s_XXX );
		papa.FindChild("Price").GetComponent<Text>().text		= string.Format("{0:#,#}", DataManager.Instance.Ai_EsaKVal[ i_thisNo ] ) + "AP";

		papa.FindChild("Esa").GetComponent<Image>().color		= new Color(0f, 0f, 0f, 1f);

		ChangeStatus();
		// Taking the snapshot after ChangeStatus means Update only reacts to later changes;
		// b_start keeps Update idle until these fields are set.
		b_old				= DataManager.Instance.Ab_Esa[ i_thisNo ];
		b_start				= true;
	}

	//	ステータス
	void ChangeStatus () {
		//	購入済み
		if( DataManager.Instance.Ab_Esa[ i_thisNo ] == true ){
			GetComponent<BoxCollider2D>().enabled		= false;
			GetComponent<Image>().color					= Color.gray;

			Tools.SpriteResize( papa.FindChild("Name").gameObject, s_origin );
			transform.parent.FindChild("Esa").GetComponent<Image>().color	= new Color(1f, 1f, 1f, 1f);
			papa.FindChild("Price").GetComponent<Text>().text			= "購入済み";
			papa.FindChild("Name").GetComponent<Image>().color			= Color.gray;
			papa.FindChild("Price").GetComponent<Text>().color			= Color.white;

		}

		// Zero is printed raw because "{0:#,#}" would render it as an empty string.
		if( DataManager.Instance.i_point == 0 ){
			GameObject.Find("AiPoint").GetComponent<Text>().text			= DataManager.Instance.i_point + "AP";
		} else {
			GameObject.Find("AiPoint").GetComponent<Text>().text			= string.Format("{0:#,#}", DataManager.Instance.i_point ) + "AP";
		}
	}

	//	当たり判定
	void OnTriggerEnter2D(Collider2D col) {
		if( col.gameObject.tag == "Touch" ) {
			// A trigger counts as a tap only while the touch is under 0.3 seconds old; Update
			// clears b_touch once it passes 0.3, so a long press never fires.
			if( TouchManager.Instance.f_TouchTime < 0.3f ) {
				b_touch		= true;
			}
		}
	}

	//	タップしたら仕掛けを発動する
	void TriggerAction() {
		b_touch				= false;
		// Equal points are enough and leave 0. i_select is the value LvEsaKindCofirmBack reads,
		// and sound 28 plays when points fall short.
		if( DataManager.Instance.i_point >= DataManager.Instance.Ai_EsaKVal[ i_thisNo ] ){
			SoundManager.Instance.PlaySE( 0 );
			DataManager.Instance.i_select		= i_thisNo;
			UIManager.Instance.DispRoomBtns( false );
			FadeManager.Instance.GlayON();
			GameObject confirm		= Instantiate( ConfirmWin, Vector2.zero, Quaternion.identity ) as GameObject;
			confirm.name			= "confirm";
			confirm.transform.SetParent( GameObject.FindWithTag("Canvas").transform );

			Tools.setLocalPosition( confirm, ConfirmWin.GetComponent<RectTransform>().localPosition );
			Tools.setLocalScale( confirm, Vector3.zero );

			TouchManager.Instance.CL_Zoom1();

		} else {
			SoundManager.Instance.PlaySE(28);
		}

	}

	//	毎フレーム行う処理
	void Update () {
		if( b_start == true ) {
			//	ステータスが変わったら変更
			if( b_old != DataManager.Instance.Ab_Esa[ i_thisNo ] ) {
				ChangeStatus();
				b_old	= DataManager.Instance.Ab_Esa[ i_thisNo ];
			}

			if( TouchManager.Instance.f_TouchTime > 0.3f ) b_touch	= false;

			if( Input.GetMouseButtonUp(0) == true ){
				if( b_touch == true ) {
					TriggerAction ();
				}
			}
		}
	}

}
