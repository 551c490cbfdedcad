/*
 * Draws full-screen colour overlays on the UI canvas and animates their alpha with coroutines, for
 * plain fades, scene-change fades and repeating flashes. Each effect clones the g_fadeImage
 * prefab, names it, parents it and then sets Image.color frame by frame from Time.time. The shared
 * ie_Fade routine runs the alpha ramp for both FadeImage and the scene-change path. The b_isfade
 * and b_fadeScene flags are raised when an effect starts and cleared by the code that ends it.
 * Overlays are found again by the names FadeBlack and FadeImage, so GlayON, FadeImage and
 * FlashStop act on whatever object currently holds that name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fade manager.
/// </summary>
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{

	/// <summary>
	/// Prefab cloned for every overlay; each effect reads and writes its Image component, so it
	/// must carry one.
	/// </summary>
	public GameObject g_fadeImage;				//フェードに使う画像のobj
	/// <summary>
	/// BlackON, GlayON, FadeImage and FadeScene set this; it is cleared by BlackOFF or when a fade
	/// coroutine finishes.
	/// </summary>
	public bool b_isfade;						//フェード中かどうか
	/// <summary>
	/// True for a whole scene fade, from FadeScene until the new scene's overlay has faded out.
	/// </summary>
	public bool b_fadeScene;					//シーン遷移フェード中かどうか

	/// <summary>
	/// Holds only the latest enumerator started by FlashBegin, so a second FlashBegin replaces the
	/// one FlashStop can stop.
	/// </summary>
	private IEnumerator ie_doFlash;				//点滅用のコルーチン

	// Use this for initialization
	public void Awake ()
	{
		// When more than one object carries this tag, this one is destroyed; otherwise it is kept
		// across scene loads.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("FadeManager");

		if (objs.Length > 1) {
						Destroy (this.gameObject);
				} else {
						DontDestroyOnLoad (this.gameObject);
				}

		// Second guard through the base class's Instance: any copy that is not the registered
		// instance removes itself and stops here.
		if(this != Instance)
		{
			Destroy(this.gameObject);
			return;
		}
	}
	void Start()
	{

	}

	public void BlackON()
	{
		b_isfade = true;
		GameObject fadeImage = Instantiate(g_fadeImage, Vector3.zero, Quaternion.identity) as GameObject;
		fadeImage.name = "FadeBlack";
		fadeImage.transform.SetParent( GameObject.FindWithTag ("Canvas").transform );
		Tools.setLocalPosition (fadeImage, Vector3.zero);
		Tools.setLocalScale (fadeImage, Vector3.zero);	//大きさをセット
		// Fully opaque black; the overlay stays until something destroys it.
		fadeImage.GetComponent<Image>().color = new Color(0, 0, 0, 1);
	}

	public void GlayON()
	{
		// Removes an existing overlay named FadeBlack so the dimmed one replaces it instead of
		// stacking on it.
		if(GameObject.Find ("FadeBlack") != null)
		{
			Destroy (GameObject.Find ("FadeBlack"));
		}

		b_isfade = true;
		GameObject fadeImage = Instantiate(g_fadeImage, Vector3.zero, Quaternion.identity) as GameObject;
		fadeImage.name = "FadeBlack";
		fadeImage.transform.SetParent( GameObject.FindWithTag ("Canvas").transform );
		Tools.setLocalPosition (fadeImage, Vector3.zero);
		Tools.setLocalScale (fadeImage, Vector3.zero);	//大きさをセット
		// An alpha of 0.4 darkens the screen without hiding it.
		fadeImage.GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);
	}

	public void BlackOFF()
	{
		b_isfade = false;
		// Matches by tag, not by the names the other methods give their overlays.
		var objs = GameObject.FindGameObjectsWithTag("FadeImage");	//すべての"FadeImage"オブジェクトをobjsに入れる
		foreach(GameObject obj in objs)
		{
			Destroy (obj);
		}
	}

	/// <summary>
	/// フェード
	/// </summary>
	/// <param name="f_time">フェードにかかる時間</param>
	/// <param name="b_fin">true->フェードイン/false->フェードアウト</param>
	/// <param name="b_black">true->黒/false->白</param>
	public void FadeImage( float f_time, bool b_fin, bool b_black )
	{
		b_isfade = true;
		GameObject fadeImage;
		// Reuses an overlay named FadeBlack if present, so repeated fades act on one object.
		if( GameObject.Find ("FadeBlack") != null )
		{
			fadeImage = GameObject.Find("FadeBlack");
		}
		else{
			fadeImage = Instantiate(g_fadeImage, Vector3.zero, Quaternion.identity) as GameObject;
			fadeImage.name = "FadeBlack";
			Tools.setPapa (fadeImage, GameObject.Find("Canvas"));
			Tools.setLocalPosition (fadeImage, Vector3.zero);
			Tools.setLocalScale (fadeImage, Vector3.zero);	//大きさをセット
				}
		if( b_black )
		{
			fadeImage.GetComponent<Image>().color = new Color(0, 0, 0, 1);
		}
		else{
			fadeImage.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		// For a fade-in the start alpha drops to 0, so black (0,0,0,1) becomes (0,0,0,0) before
		// the ramp begins.
		if( b_fin ) fadeImage.GetComponent<Image>().color -= new Color(0, 0, 0, 1);
		fadeImage.transform.SetParent( GameObject.FindWithTag ("Canvas").transform );
		StartCoroutine( ie_FadeImage( fadeImage,f_time, b_fin, b_black ) );
	}

	private IEnumerator ie_FadeImage( GameObject obj, float f_time, bool b_fin, bool b_black )
	{
		// Waits for the whole ramp before clearing b_isfade.
		yield return StartCoroutine( ie_Fade( obj, f_time, b_fin, b_black ) );	//フェード開始

		b_isfade = false;
	}

	/// <summary>
	/// Ramps alpha from fop.x to top.x: 0 to 1 when b_fin is true, 1 to 0 otherwise, in black or
	/// white according to b_black.
	/// </summary>
	private IEnumerator ie_Fade( GameObject obj, float f_time, bool b_fin, bool b_black )
	{
		Vector3 fop;
		Vector3 top;
		if( b_fin )
		{
			fop = new Vector3( 0, 0, 0 );
			top = new Vector3( 1, 1, 1 );
		}
		else{
			fop = new Vector3( 1, 1, 1 );
			top = new Vector3( 0, 0, 0 );
			
		}
		float oric;
		if( b_black ) oric = 0;
		else oric = 1;

		float s_t = Time.time;
		float m_t = f_time;

		while(true)
		{
			// For example, with f_time 0.5 and 0.2 s elapsed, t is 0.4, giving alpha 0.4 on a
			// fade-in and 0.6 on a fade-out. Lerp clamps t to 1, so the last frame sets the end
			// alpha exactly.
			float t = (Time.time - s_t) / m_t;
					
			// Skips the write if the overlay was destroyed during the ramp.
			if( obj != null )
			{
				//透明度変更
				obj.GetComponent<Image>().color = new Color(oric, oric, oric, Vector3.Lerp (fop, top, t).x);
			}
			if (t > 1) {
				break;
			}
			yield return null;
		}

		//暗転を解除
		if( !b_fin )
		{
			// A fade-out ends by removing its overlay; a fade-in leaves it covering the screen.
			Destroy (obj);
		}
	}

	//シーン遷移フェード

	/// <summary>
	/// Fades the scene.
	/// </summary>
	/// <param name="str_scene">次のシーンの名前</param>
	/// <param name="f_time">フェードにかかる時間</param>
	/// <param name="b_black">true->黒/false->白</param>
	public void FadeScene( string str_scene, float f_time, bool b_black )
	{
		SingletonMonoBehaviour<UIManager>.Instance.BannerHide();
		b_isfade = true;
		b_fadeScene = true;
		// The argument is overwritten, so every scene fade takes 0.25 s out and 0.25 s in.
		f_time = 0.25f;
		GameObject fadeImage = Instantiate(g_fadeImage, Vector3.zero, Quaternion.identity) as GameObject;
		fadeImage.name = "FadeImage";
		Tools.setLocalPosition (fadeImage, Vector3.zero);
		Tools.setLocalScale (fadeImage, Vector3.zero);	//大きさをセット
		if( b_black )
		{
			fadeImage.GetComponent<Image>().color = new Color(0, 0, 0, 0);
		}
		else{
			fadeImage.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		}
		fadeImage.transform.SetParent( GameObject.FindWithTag ("Canvas").transform );
		StartCoroutine( ie_FadeScene( str_scene, f_time, fadeImage ) );
	}
	
	private IEnumerator ie_FadeScene( string str_scene, float f_time, GameObject obj )
	{
		// The colour reaches the coroutine only through the red channel: 1 for white, 0 for black.
		// It is reused for the overlay in the new scene.
		float oric = obj.GetComponent<Image> ().color.r;

		if (oric == 1) {
			yield return StartCoroutine (ie_Fade (obj, f_time, true, false));	//白
				} else {
			yield return StartCoroutine( ie_Fade( obj,f_time, true, true ) );	//黒
				}

		Application.LoadLevel( str_scene );

		// Waits frame by frame until the loaded scene's name matches, so the Canvas found next
		// belongs to the new scene.
		while(true){
			if( Application.loadedLevelName == str_scene ){
				break;
					}
			yield return null;
				}

		obj = Instantiate ( g_fadeImage, Vector3.zero, Quaternion.identity) as GameObject;
		obj.name = "FadeImage";
		Tools.setLocalPosition (obj, Vector3.zero);
		Tools.setLocalScale (obj, Vector3.zero);	//大きさをセット
		// Starts fully opaque in the new scene, then fades out to alpha 0.
		obj.GetComponent<Image>().color = new Color( oric, oric, oric, 1 );
		obj.transform.SetParent (GameObject.FindWithTag ("Canvas").transform);
		if (oric == 1) {
			yield return StartCoroutine (ie_Fade (obj, f_time, false, false));
				} else {
			yield return StartCoroutine( ie_Fade( obj, f_time, false, true ) );	//黒
				}
		Destroy (obj);
		// The flags are cleared only here, after both halves of the scene fade have finished.
		b_isfade = false;
		b_fadeScene = false;
	}

	public void FlashLvup()
	{
		StartCoroutine( ie_FlashLvup() );
	}

	/// <summary>
	/// Alpha rises from 0 to 0.7 over 0.3 s and falls back to 0 over another 0.3 s; 0.15 s into the
	/// rise gives 0.35.
	/// </summary>
	private IEnumerator ie_FlashLvup()
	{
		GameObject obj = Instantiate ( g_fadeImage, Vector3.zero, Quaternion.identity) as GameObject;
		obj.name = "FadeImage";
		// The overlay is parented under the object named Akatarou, not the Canvas.
		Tools.setPapa (obj, GameObject.Find ("Akatarou"));
		Tools.setLocalPosition (obj, Vector3.zero);
		Tools.setLocalScale (obj, Vector3.zero);	//大きさをセット

		Vector3 fop = new Vector3 (0, 0, 0);
		Vector3 top = new Vector3 (0.7f, 1, 1);
		
		float s_t = Time.time;
		float m_t = 0.3f;
		
		while(true)
		{
			float t = (Time.time - s_t) / m_t;
			
			//透明度変更
			obj.GetComponent<Image>().color = new Color(1, 1, 1, Vector3.Lerp (fop, top, t).x);

			if (t > 1) {
				break;
			}
			yield return null;
		}

		fop = new Vector3 (0.7f, 1, 1);
		top = new Vector3 (0, 0, 0);
		
		s_t = Time.time;
		m_t = 0.3f;
		
		while(true)
		{
			float t = (Time.time - s_t) / m_t;
			
			//透明度変更
			obj.GetComponent<Image>().color = new Color(1, 1, 1, Vector3.Lerp (fop, top, t).x);
			
			if (t > 1) {
				break;
			}
			yield return null;
		}

		Destroy (obj);
	}

	public void FlashBegin()
	{
		ie_doFlash = ie_Flash();
		StartCoroutine( ie_doFlash );
	}

	public void FlashStop()
	{
		if(ie_doFlash != null)
		{
			StopCoroutine( ie_doFlash );
			// Destroys the first object found with this name.
			Destroy (GameObject.Find ("FadeImage"));
		}
	}

	private IEnumerator ie_Flash()
	{
		Color setc = new Color(1, 1, 1, 0);
		GameObject obj = Instantiate ( g_fadeImage, Vector3.zero, Quaternion.identity) as GameObject;
		obj.name = "FadeImage";
		Tools.setLocalPosition (obj, Vector3.zero);
		Tools.setLocalScale (obj, Vector3.zero);	//大きさをセット
		obj.GetComponent<Image>().color = setc;
		// White with alpha 0 under the BackGround-tagged object, so it starts invisible.
		obj.transform.SetParent ( GameObject.FindWithTag ("BackGround").transform );

		float f_time = 0.4f;
		// RoomScene uses a shorter 0.3 s ramp.
		if( Application.loadedLevelName == "RoomScene" ) f_time = 0.3f;

		// Repeats until FlashStop: alpha goes from 0.1 to 0.9, holds 0.2 s, returns to 0.1, then
		// pauses 0.5 s. One cycle takes about 0.4+0.2+0.4+0.5 = 1.5 s, or 0.8 s in RoomScene.
		while(true)
		{
			Vector3 fop = new Vector3 (0.1f, 0, 0);
			Vector3 top = new Vector3 (0.9f, 0.5f, 0.5f);
			
			float s_t = Time.time;
			float m_t = f_time;
			
			while(true)
			{
				float t = (Time.time - s_t) / m_t;
				
				//透明度変更
				if(obj != null)
				{
					obj.GetComponent<Image>().color = new Color(setc.r, setc.g, setc.b, Vector3.Lerp (fop, top, t).x);
				}
				
				if (t > 1) {
					break;
				}
				yield return null;
			}

			yield return new WaitForSeconds( 0.2f );

			fop = new Vector3 (0.9f, 0.5f, 0.5f);
			top = new Vector3 (0.1f, 0, 0);
			
			s_t = Time.time;
			m_t = f_time;
			
			while(true)
			{
				float t = (Time.time - s_t) / m_t;
				
				//透明度変更
				if(obj != null)
				{
					obj.GetComponent<Image>().color = new Color(setc.r, setc.g, setc.b, Vector3.Lerp (fop, top, t).x);
				}
				
				if (t > 1) {
					break;
				}
				yield return null;
			}

			// RoomScene skips the pause, so its flashes follow one another directly.
			if( Application.loadedLevelName == "RoomScene" )
			{}
			else{
				yield return new WaitForSeconds( 0.5f );
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
