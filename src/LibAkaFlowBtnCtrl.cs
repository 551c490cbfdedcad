/*
 * Drives one button in a library grid. The first letter of the object's name (c, y, x or r) picks
 * the DataManager flag array and the LibraryManager sprite arrays. The second character is the
 * slot, and the parent's name after its first three characters is the level. Start adds a scroll
 * listener, initialises, and sets the look from DataManager.Ai_Aka[i_aka]. A short touch arms
 * b_touch, and the following mouse release runs TriggerAction. TriggerAction either plays the
 * reveal of a new entry or opens the zoom view through AkaZoomBackCtrl.initSize.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LibAkaFlowBtnCtrl : MonoBehaviour {
	private bool[] Ab_check;//取得しているかの判定
    private Sprite[] As_aka_n;//通常画像
    private Sprite[] As_aka_f;//偽画像
	private Sprite s_normal;//通常画像
	private Sprite s_fake;//偽画像
	private int i_this;//このボタンの場所
	private int line_no;
	public int i_aka;//btnで使われている赤No
	public int i_level;//ボタンのレベル
	public int i_chara;//キャラ種別
	public bool b_happy;//起きる赤？
    private GameObject aka;
    private GameObject line;
    private bool b_touch;

	public GameObject zoom;//Zoom
	public GameObject mark;//NClbl

	public Sprite s_noimage;//赤が無い時の画像
	public Sprite s_image;//赤がいるときの画像

    UnityEngine.UI.ScrollRect scroll;

    void Inithialize(){
		// Runs on every button's initialisation, so entry 0 always has status 2.
		SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka [0] = 2;//ほいほいが居る判定をここに書くのは嫌だが・・・

        aka = this.transform.GetChild(0).gameObject;//自分の子供を取得
        // Only one character is read for the slot, and int.Parse throws if it is not a digit.
        // Example: "x9" gives group x, slot 9.
        string c_moji = this.gameObject.name.Substring( 0 , 1 );
        i_this = int.Parse(this.gameObject.name.Substring( 1 , 1 ));//i_dataの番号を取得

		//i_dataの一般人なら以下
		if( "c" == c_moji ){//デフォルト情報代入
            Ab_check = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_c;
            As_aka_n = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_c;
            As_aka_f = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_cf;
			i_aka = i_this;
			i_chara =  0;
		}
		if( "y" == c_moji ){//デフォルト情報代入
            Ab_check = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_y;
            As_aka_n = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_y;
            As_aka_f = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_yf;
			i_aka = i_this + 8;
			if(i_this > 6){
				b_happy = true;
			}
			i_chara =  1;
		}
		if( "x" == c_moji ){//デフォルト情報代入
            Ab_check = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_x;
            As_aka_n = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_x;
            As_aka_f = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_xf;
			i_aka = i_this + 18;
			if(i_this > 6){
				b_happy = true;
			}
			i_chara =  2;
		}
		if( "r" == c_moji ){//デフォルト情報代入
            Ab_check = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r;
            As_aka_n = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_r;
            As_aka_f = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_rf;
			i_aka = i_this + 28;
			if(i_this > 6){
				b_happy = true;
			}
			i_chara =  3;
		}

		// Example: a parent named "lvl4" gives level 4. The remainder must parse as an int, or
		// this throws.
		i_level = int.Parse( this.transform.parent.name.Substring( 3 , this.transform.parent.name.Length - 3 ) );

		// Entry 0 gets no line. Any other entry needs an object named "l_" plus i_aka, and line
		// holds that object's first child.
		if (i_aka > 0) {
			line = GameObject.Find("l_" + i_aka).transform.GetChild(0).gameObject;
		}
    }
	// Use this for initialization
	void Start () {
        scroll = GameObject.Find("ScrollView").GetComponent<ScrollRect>();
        // Any scroll movement drops the armed tap and deletes the Touch object, so dragging the
        // list does not open an entry.
        scroll.onValueChanged.AddListener(delegate {
            ResetTouch(scroll.normalizedPosition);
        });
        Inithialize();
		ChangeDisp();
    }
    void ResetTouch(Vector2 vec2){
        if(GameObject.FindWithTag("Touch") != null){
            Destroy(GameObject.FindWithTag("Touch"));
        }
        b_touch = false;
    }
    /// <summary>
    /// Arms the tap only when the touch has lasted under 0.3 s and EventManager does not report a
    /// scroll. The action itself waits for the release in Update.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.tag == "Touch" ){
            if(SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime < 0.3f){
                if(!SingletonMonoBehaviour<EventManager>.Instance.b_scroll){
                    b_touch = true;
                }
            }
        }
    }

	/// <summary>
	/// Writes this entry's index, group, level and b_happy into LibraryManager before the zoom is
	/// created, because initSize reads i_index from there. The copy is parented to FadeBlack at
	/// scale zero and position zero.
	/// </summary>
	void ShowZoom(){
		SingletonMonoBehaviour<FadeManager>.Instance.GlayON ();
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();

        SingletonMonoBehaviour<LibraryManager>.Instance.i_index = i_aka;
        SingletonMonoBehaviour<LibraryManager>.Instance.i_chara = i_chara;
        SingletonMonoBehaviour<LibraryManager>.Instance.i_level = i_level;
        SingletonMonoBehaviour<LibraryManager>.Instance.b_happy = b_happy;

        s_normal = As_aka_n[i_this];
        s_fake = As_aka_f[i_this];

        GameObject g_zoom = Instantiate(zoom, Vector3.zero, Quaternion.identity) as GameObject;
		GameObject g_fade = GameObject.Find ("FadeBlack");

		g_zoom.name = "zoom";
		Tools.setPapa (g_zoom,g_fade);
		Tools.setLocalScale (g_zoom,Vector3.zero);
		Tools.setLocalPosition (g_zoom,Vector3.zero);
		g_zoom.GetComponent<AkaZoomBackCtrl> ().initSize (s_normal,s_fake);
	}
	/// <summary>
	/// When no line was found, as for entry 0, only CL_Zoom1 runs and the reveal is skipped.
	/// </summary>
	void ShowNewAka(){
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();

        if (this.line == null){
			return;
		}
		GameObject img = line.transform.GetChild (0).gameObject;
		StartCoroutine (ie_ShowNewAka(img));
	}
	/// <summary>
	/// Runs in three phases. First the line image grows vertically from 0 to 1 over 0.5 s. Then the
	/// entry image brightens from black to white over 0.5 s, reusing fop and top. After a 0.5 s
	/// pause it marks the entry as seen, removes the NEW mark, applies the special sprites and
	/// opens the zoom with sound 22.
	/// </summary>
	IEnumerator ie_ShowNewAka(GameObject obj){
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (17);

		Vector3 fop = Vector3.zero;
		Vector3 top = Vector3.one;
		float s_t = Time.time;
		float m_t = 0.5f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			Tools.setLocalScale (obj, new Vector3(1f,Vector3.Lerp(fop,top,t).x,1f));
			if(t > 1){
				break;
			}
			yield return null;
		}
		//赤本体を出す
		s_t = Time.time;
		m_t = 0.5f;
		while(true){
			float t = (Time.time - s_t) / m_t;
			aka.GetComponent<Image>().color = new Color(Vector3.Lerp(fop,top,t).x,Vector3.Lerp(fop,top,t).x,Vector3.Lerp(fop,top,t).x,1f);
			if(t > 1){
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		// From here on, ChangeDisp and TriggerAction treat this entry as status 2, so later taps
		// go straight to ShowZoom.
		SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_aka] = 2;//新規フラグを折る

		// A second tap's reveal finds the NEW child already gone.
		if (this.gameObject.transform.FindChild ("NEW") != null) {
			Destroy( this.gameObject.transform.FindChild ("NEW").gameObject );
		}
		aka.transform.parent.GetComponent<Image> ().sprite = s_image;

		// The six indices 14, 17, 24, 27, 34 and 37 are slots 6 and 9 of groups y, x and r. Each
		// takes element 6 or 9 of its group's second sprite array at a fixed scale, and these
		// scales differ from those in ChangeDisp's status 2 case.
		if(i_aka == 14){
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_yf [6] );
			Tools.setLocalScale (aka,Vector3.one*0.75f);
		}
		if (i_aka == 17) {
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_yf [9] );
			Tools.setLocalScale (aka,Vector3.one*0.57f);
		}
		if(i_aka == 24){
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_xf [6] );
			Tools.setLocalScale (aka,Vector3.one*0.55f);
		}
		if (i_aka == 27) {
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_xf [9] );
			Tools.setLocalScale (aka,Vector3.one*0.57f);
		}
		if(i_aka == 34){
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_rf [6] );
			Tools.setLocalScale (aka,Vector3.one*0.65f);
		}
		if (i_aka == 37) {
			Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_rf [9] );
			Tools.setLocalScale (aka,Vector3.one*0.57f);
		}
		SingletonMonoBehaviour<SoundManager>.Instance.StopSE();
		ShowZoom ();
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(22);
	}
	/// <summary>
	/// Status NEW shows a black image (gray for the six special indices), the s_noimage frame and a
	/// "NEW" mark at (60,60), and the button stays tappable. Status 2 shows full color, sets the
	/// line's first child to scale 1 and applies the special sprites. Any other status shows the
	/// same dark look and then removes the Rigidbody2D, the BoxCollider2D and this component, so
	/// the entry cannot be tapped.
	/// </summary>
	void ChangeDisp(){
		switch (SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_aka]){
		case (int)DataManager.LIB_STATUS.NEW:
			aka.GetComponent<Image> ().color = Color.black;

			if(i_aka == 14){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 17){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 24){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 27){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 34){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 37){
				aka.GetComponent<Image> ().color = Color.gray;
			}

			aka.transform.parent.GetComponent<Image> ().sprite = s_noimage;
			GameObject g_go = Instantiate(mark, Vector3.zero, Quaternion.identity) as GameObject;
			// The name "NEW" is how ie_ShowNewAka later finds this mark and destroys it.
			g_go.name = "NEW";
			Tools.setPapa (g_go,this.gameObject);
			Tools.setLocalScale (g_go,Vector3.one*1f);
			Tools.setLocalPosition (g_go,new Vector3 (60f,60f,0f));
			break;

		case 2:
			aka.GetComponent<Image> ().color = Color.white;
			aka.transform.parent.GetComponent<Image> ().color = Color.white;
			if (this.line != null) {
				Tools.setLocalScale (line.transform.GetChild (0).gameObject, Vector3.one);
			}

			if(i_aka == 14){
				Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_yf [6] );
				Tools.setLocalScale (aka,Vector3.one*0.55f);
			}
			if(i_aka == 17){
				Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_yf [9] );
				Tools.setLocalScale (aka,Vector3.one*0.6f);
			}
			if(i_aka == 24){
				Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_xf [6] );
				Tools.setLocalScale (aka,Vector3.one*0.55f);
			}
			if(i_aka == 27){
				Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_xf [9] );
				Tools.setLocalScale (aka,Vector3.one*0.6f);
			}
			if(i_aka == 34){
				Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_rf [6] );
				Tools.setLocalScale (aka,Vector3.one*0.55f);
			}
			if(i_aka == 37){
				Tools.SpriteResize( aka , SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_rf [9] );
				Tools.setLocalScale (aka,Vector3.one*0.6f);
			}
			break;

		default:
			aka.GetComponent<Image> ().color = Color.black;
			if(i_aka == 14){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 17){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 24){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 27){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 34){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			if(i_aka == 37){
				aka.GetComponent<Image> ().color = Color.gray;
			}
			aka.transform.parent.GetComponent<Image> ().sprite = s_noimage;
			Destroy (this.GetComponent<Rigidbody2D>());
			Destroy (this.GetComponent<BoxCollider2D>());
			// Removing this component stops its Update and trigger handling. Unity carries out
			// Destroy at the end of the current frame.
			Destroy (this);
			break;
		}		
	}
	/// <summary>
	/// Any status other than NEW or 2 does nothing here.
	/// </summary>
	void TriggerAction(){
		switch(SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[i_aka]){
		case (int)DataManager.LIB_STATUS.NEW:
			ShowNewAka();
			break;
		case 2:
			ShowZoom();
			break;
		}
	}
	// Update is called once per frame
	void Update () {
		// A touch held longer than 0.3 s counts as a hold. Each frame while it lasts, the armed
		// tap is cancelled and every Touch-tagged object is destroyed.
		if (SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime > 0.3f) {
			b_touch = false;
			GameObject[] g_obj = GameObject.FindGameObjectsWithTag("Touch");
			foreach (GameObject obj in g_obj) {
				Destroy (obj);
			}
		}

		// The action fires on the frame the primary button is released, and only when a short
		// touch has armed b_touch.
		if (Input.GetMouseButtonUp (0)){
			if(b_touch){
				b_touch = false;
				TriggerAction();
			}
		}
	}
}
