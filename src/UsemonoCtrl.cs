/*
 * Runs a tappable reward ball on the UI canvas. On spawn it sparkles, and if Ai_Use has exactly 20
 * negative entries and DataManager.b_SukaFirst is false, it plays a four-step tutorial before it
 * can be tapped. A tap from a "Touch"-tagged collider stops the sparkles and rolls a chance
 * weighted by how many Ai_Use entries are still negative. A hit marks one such entry NEW and opens
 * UseWin through EventManager; a miss shows a rising, fading "+N AP" glyph row and adds i_UseAP to
 * i_point. Both outcomes decrement i_showUse and destroy the ball together with its parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UsemonoCtrl : MonoBehaviour
{

	GameObject	g_AkaOut;
	GameObject	g_usemono;

	public GameObject	talk;
	/// <summary>
	/// True when every Ai_Use entry is still negative on spawn; it forces the tutorial path and a
	/// guaranteed hit on entry 0.
	/// </summary>
	bool		b_first = false;
	/// <summary>
	/// Indices of Ai_Use entries that are still negative, rebuilt on each hit so the random pick
	/// only chooses among those.
	/// </summary>
	List<int>	UseList = new List<int>();

	public  GameObject g_krkr;
	public	GameObject eff_back;	// EFF
	public	GameObject eff_in;		// EFF
	public	Sprite[] As_points;
	/// <summary>
	/// Holds the running sparkle coroutine so kiraStop can stop that exact instance; kiraStop
	/// relies on kiraStart having set it.
	/// </summary>
	IEnumerator	ie_dokira;

	void Start()
	{
		// The collider stays off until ie_touch or the tutorial finishes, so the spawn animation
		// cannot be tapped.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		TouchManager.Instance.CL_Zoom1();
		SoundManager.Instance.PlaySE(25);

		// 最初の使い方発見かどうか
		int i_cnt = 0;
		for( int i=0; i<DataManager.Instance.Ai_Use.Length; i++ )
		{
			if( DataManager.Instance.Ai_Use[i] < 0 ) i_cnt++;
		}
		// Exactly 20 negative entries is read as "nothing found yet"; the flag is copied to
		// EventManager as well as kept here.
		if( i_cnt == 20) { b_first = true; EventManager.Instance.b_first = true;}


		g_AkaOut  = GameObject.Find("AkaOut");

		Tools.setLocalScale(gameObject, Vector3.one * 0.8f);

		GetComponent<BoxCollider2D>().enabled = false;
		// Sparkles are spawned inside this object's own rect, one burst every 0.3 seconds.
		kiraStart( gameObject,  0.3f );

		if( b_first )
		{
			if(!DataManager.Instance.b_SukaFirst)
			{
				GetComponent<BoxCollider2D>().enabled = false;
				StartCoroutine(ie_firstBallShow());
			}else{
				StartCoroutine(ie_touch());
			}
		}else{
			StartCoroutine(ie_touch());
		}
	}

		/// <summary>
		/// Gives the ball half a second before it accepts taps, then restores the default touch
		/// mode.
		/// </summary>
		IEnumerator ie_touch()
		{
			yield return new WaitForSeconds(0.5f);
			TouchManager.Instance.CL_Default();
			gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}
	/// <summary>
	/// Each tutorial line advances only after a full press-and-release. Because GetMouseButtonDown
	/// is true for a single frame, waiting for Down and then Up lets one click advance exactly one
	/// step, even if the button is held.
	/// </summary>
	IEnumerator ie_firstBallShow()
	{
		yield return new WaitForSeconds(1);
		showTalk(0);
		TouchManager.Instance.CL_Zoom1();

		FadeManager.Instance.GlayON();

		// The ball is moved under FadeBlack and greyed while the grey overlay is on; both are
		// undone after the last line.
		Tools.setPapa( GameObject.Find("usemono")   , GameObject.Find("FadeBlack"));
		yield return null;
	GameObject.Find("Usemono").GetComponent<Image>().color = Color.gray;

		while(true)
		{
			if(Input.GetMouseButtonDown(0))
			{
				break;
			}
			yield return null;
		}
		while(true)
		{
			if(Input.GetMouseButtonUp(0))
			{
					break;
			}
			yield return null;
		}
		TouchManager.Instance.CL_Zoom1();
		showTalk(1);
		while(true)
		{
			if(Input.GetMouseButtonDown(0))
			{
				break;
			}
			yield return null;
		}
		while(true)
		{
			if(Input.GetMouseButtonUp(0))
			{
					break;
			}
			yield return null;
		}

		showTalk(2);
		TouchManager.Instance.CL_Zoom1();
		while(true)
		{
			if(Input.GetMouseButtonDown(0))
			{
				break;
			}
			yield return null;
		}
		TouchManager.Instance.CL_Zoom1();
		while(true)
		{
			if(Input.GetMouseButtonUp(0))
			{
				break;
			}
			yield return null;
		}
		showTalk(3);

		while(true)
		{
			if(Input.GetMouseButtonDown(0))
			{
				break;
			}
			yield return null;
		}
		while(true)
		{
			if(Input.GetMouseButtonUp(0))
			{
					break;
			}
			yield return null;
		}
		// After the fourth line the bubble is removed and the ball is restored to white and made
		// tappable.
		Destroy(GameObject.Find("RepearTalk"));
	GameObject.Find("Usemono").GetComponent<Image>().color = Color.white;
		TouchManager.Instance.CL_Default();
		GetComponent<BoxCollider2D>().enabled = true;
		yield return null;
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		// Taps are ignored while EventManager reports a level-up in progress.
		if( col.gameObject.tag == "Touch" && !EventManager.Instance.b_levelup)
		{
			TapAction();
		}
	}

	void TapAction()
	{
		kiraStop();
		// Both the collider and the image are turned off at once, so the ball cannot be tapped a
		// second time while its result plays.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.GetComponent<Image>().enabled = false;

		// 失せ物が残っているかどうか
		bool b_use = false;
		int  mi_cnt = 0;
		foreach( int i in DataManager.Instance.Ai_Use )
		{
			if( i < 0) { b_use = true; mi_cnt++;}

		}
		int i_range = 0;
		// Fewer remaining entries lower the hit chance, because only rnd values 2, 3 and 4 count
		// as a hit. For example, 15 to 20 remaining gives 3/15 = 20%, 5 to 14 gives 3/20 = 15%,
		// and 1 to 4 gives 3/30 = 10%. Any other count lands in the 20000 range.
		switch( mi_cnt )
		{
			case 15: case 16: case 17: case 18: case 19: case 20:
				i_range =15;
				break;
			case 5: case 6: case 7: case 8: case 9: case 10: case 11: case 12: case 13: case 14:
				i_range =20;
				break;
			case 1: case 2: case 3: case 4:
				i_range =30;
				break;
			default:
				i_range =20000;
				break;
		}
		int rnd = Random.Range(0, i_range);
		// On the first find the roll is forced to 2 so the tutorial always ends in a hit.
		if( b_first ) rnd = 2;
		// With no negative entries b_use stays false, so the ball always falls back to the AP
		// reward.
		if( b_use)
		{
			switch( rnd )
			{
				case 2: case 3: case 4:
					{
						StartCoroutine( ie_PostProc() );
					}
					break;

				default:
					{
						StartCoroutine( ie_suka() ) ;
					}
					break;
			}
		}else{
			StartCoroutine( ie_suka() ) ;
		}		
	}

	IEnumerator ie_suka()
	{
		SoundManager.Instance.PlaySE(34);
		gameObject.GetComponent<Image>().enabled = false;
		// The point animation runs to completion before the points are added and the ball is
		// destroyed.
		yield return StartCoroutine( ie_pointShow() );
		DataManager.Instance.i_showUse--;
		DataManager.Instance.i_point += DataManager.Instance.i_UseAP;

		// The parent is destroyed too, so the container spawned with the ball does not linger.
		Destroy(transform.parent.gameObject);

		Destroy(gameObject);
	}

	/// <summary>
	/// Hides the room buttons and removes any crashTalk bubble so only one speech bubble shows.
	/// Within this class only indices 0 to 3 are passed.
	/// </summary>
	void showTalk( int i_get )
	{
		UIManager.Instance.DispRoomBtns(false);

		if(GameObject.Find("crashTalk") != null )Destroy(GameObject.Find("crashTalk"));
		StartCoroutine(ie_showtalk(i_get));
	}
	IEnumerator ie_showtalk( int i_get )
	{
		// Unity destroys objects at the end of the frame, so waiting one frame keeps the crashTalk
		// bubble from still being found.
		yield return null;


		GameObject o = null;
		// 吹き出しの生成
		if( GameObject.Find("RepearTalk") == null )
		{
			o = Instantiate(talk, Vector3.zero, Quaternion.identity ) as GameObject;
			o.name = "RepearTalk";
			Tools.setPapa(o, GameObject.Find("Canvas") );
			Tools.setLocalScale(o, Vector3.one );
			Tools.setLocalPosition(o, talk.GetComponent<RectTransform>().localPosition );
		}else{
			o = GameObject.Find("RepearTalk");
		}

		GameObject text = GameObject.Find("TalkText");
		switch( i_get )
		{
			case 0:
			text.GetComponent<Text>().text = "む！なにやら\nピカピカ光るものが出たのう。\nこれは「ごほうび玉」じゃ。";
				break;
			case 1:
				// From the second line on, the bubble sits under FadeBlack beside the greyed ball.
				Tools.setPapa( o, GameObject.Find("FadeBlack") );
				text.GetComponent<Text>().text = "これには、成長ゲージアップ！\nさらにAPゲット！…の、\nご褒美が詰まっておる。";
				break;
			case 2:
				text.GetComponent<Text>().text = "こまめに戻してやると\nご褒美もたくさん貰えるぞい。";
				break;
			case 3:
				text.GetComponent<Text>().text = "ほれ、さっそく\n光るたまに触ってみるのじゃ！";
				// The last tutorial line removes BlinkMark.
				Destroy(GameObject.Find("BlinkMark"));
				break;

			case 4:
				// Index 4 leaves whatever text is already showing.
				break;

			case 5:
				text.GetComponent<Text>().text = "ややっ！\nこれは大ラッキー！\n失せ物ゲットじゃ〜！！";
				break;
			case 6:
				text.GetComponent<Text>().text = "失せ物はの、" + DataManager.Instance.t_name + "、\nお主がこの部屋で失くし\n忘れてしまったものなのじゃ。";
				break;
			case 7:
				text.GetComponent<Text>().text = "しかし石とは…。この失せ物、\n" + DataManager.Instance.t_name + "の闇が明かされて\nしまう気がするのう…？";
				break;
			case 8:
				text.GetComponent<Text>().text = "失せ物はずかんの「失せ物の\n記録」に飾られるからの。\n目指せコンプリート！じゃ！";
				break;
			case 9:
				text.GetComponent<Text>().text = "ぶるぶるっ。";
				break;
			case 10:
				text.GetComponent<Text>().text = "と、とにかく！\n失せ物はたまにしか出ぬが、\n探してみるのも面白いぞよ。";
				break;
			case 11:
				text.GetComponent<Text>().text = "失せ物はずかんの「失せ物の\n記録」に飾られるからの。\n目指せコンプリート！じゃ！";
				break;
		}
	}

	IEnumerator ie_PostProc()
	{

		UseList = new List<int>();

		for( int i = 0; i < DataManager.Instance.Ai_Use.Length; i++ )
		{
			if( DataManager.Instance.Ai_Use[i] < 0 ) UseList.Add( i );
		}


		SoundManager.Instance.PlaySE(26);

		Tools.setPapa( GameObject.Find("AkaOut")    , GameObject.Find("BackGround"));
		Tools.setPapa( GameObject.Find("usemono")   , GameObject.Find("BackGround"));
		FadeManager.Instance.GlayON();
		yield return null;
		Tools.setPapa( GameObject.Find("AkaOut")    , GameObject.Find("FadeBlack"));

		// UseList cannot be empty here: a hit needs at least one negative entry, and on the first
		// find all 20 are negative. Random.Range excludes its upper bound, so the pick is a valid
		// index.
		int random = Random.Range(0, UseList.Count);
		if( b_first) {
			// The first find always reveals entry 0 rather than a random one.
			DataManager.Instance.Ai_Use[0] = (int)DataManager.LIB_STATUS.NEW;
			yield return null;
			EventManager.Instance.ShowUseWin(0);
		}else{
			
			DataManager.Instance.Ai_Use[UseList[random]] = (int)DataManager.LIB_STATUS.NEW;
			yield return null;
			EventManager.Instance.ShowUseWin(UseList[random]);}
		
		Tools.setPapa( GameObject.Find("AkaOut")    , GameObject.Find("BackGround"));
		Tools.setPapa( GameObject.Find("RepearTalk"), GameObject.Find("FadeBlack"));
		Tools.setPapa( GameObject.Find("UseWin")    , GameObject.Find("FadeBlack"));

		// 最初の失せ物発見時はボタンを使えなくする
		if( b_first )
		{
			// Every UseWin button is disabled first, and only LibUseBtn is turned back on further
			// down.
			foreach( Transform c in GameObject.Find("UseWin").transform)
			{
				if( c.GetComponent<Button>() != null )
				{
					c.GetComponent<Button>().interactable = false;
				}
			}
		}
		yield return null;


		// The counter is decremented only after the window is built and reparented.
		DataManager.Instance.i_showUse--;
		EventManager.Instance.showLibMark();


		GameObject usewin = GameObject.Find("UseWin");

			Tools.setPapa( GameObject.Find("AkaOut")    , GameObject.Find("BackGround"));

			// Clears any grey tint left on the window and its direct children by the overlay.
			usewin.GetComponent<Image>().color = Color.white;
			foreach( Transform c in usewin.transform)
			{
				if( c.GetComponent<Image>() != null )
				{
					c.GetComponent<Image>().color = Color.white;
				}
			}
		GameObject.Find("Image").GetComponent<Image>().color = Color.white;

		// On the first find only LibUseBtn is usable and CloseBtn stays locked; otherwise every
		// button in the window is re-enabled.
		if( b_first )
		{
			GameObject.Find("LibUseBtn").GetComponent<Button>().interactable = true;
			GameObject.Find("CloseBtn").GetComponent<Button>().interactable = false;
		}else{
			foreach( Transform c in GameObject.Find("UseWin").transform)
			{
				if( c.GetComponent<Button>() != null )
				{
					c.GetComponent<Button>().interactable = true;
				}
			}
		}


		Destroy(transform.parent.gameObject);
		Destroy(gameObject);

	}


	public void kiraStart( GameObject papa, float f_time  )
	{
		ie_dokira = ie_kiraStart( papa , f_time);
		StartCoroutine( ie_dokira );

	}
	void kiraStop()
	{
		StopCoroutine(ie_dokira);
	}
	/// <summary>
	/// Runs until kiraStop is called. Each pass spawns one or two sparkles, since the int
	/// Random.Range(1,3) excludes 3, at random points within the parent's sizeDelta centred on its
	/// pivot. Each sparkle's first child is scaled to 0.1.
	/// </summary>
	IEnumerator ie_kiraStart( GameObject papa, float f_time )
	{
		float XX = papa.GetComponent<RectTransform>().sizeDelta.x;
		float YY = papa.GetComponent<RectTransform>().sizeDelta.y;


		SoundManager.Instance.PlaySE(16);
		while(true)
		{
			int i_rnd = Random.Range(1,3);
			for( int i = 0; i < i_rnd; i++ )
			{
				Vector3 pos = new Vector3(Random.Range(-XX/2,XX/2),Random.Range(-YY/2,YY/2),1);
				GameObject obj = Instantiate(g_krkr, Vector3.zero, Quaternion.identity ) as GameObject;
				obj.name = "kira";
				Tools.setPapa( obj, papa );
				Tools.setLocalPosition(obj , pos );
				Tools.setLocalScale( obj , Vector3.one);
				Tools.setLocalScale( obj.transform.GetChild(0).gameObject , Vector3.one * 0.1f);

			}
			yield return new WaitForSeconds( f_time );
		}
	}

	IEnumerator ie_pointShow()
	{

		// 数字のImageリソースをディクショナリにメモ
		Dictionary <string, Sprite> dic_point = new Dictionary<string, Sprite>();
		dic_point.Add("0", As_points[0]);
		dic_point.Add("1", As_points[1]);
		dic_point.Add("2", As_points[2]);
		dic_point.Add("3", As_points[3]);
		dic_point.Add("4", As_points[4]);
		dic_point.Add("5", As_points[5]);
		dic_point.Add("6", As_points[6]);
		dic_point.Add("7", As_points[7]);
		dic_point.Add("8", As_points[8]);
		dic_point.Add("9", As_points[9]);
		dic_point.Add("+", As_points[10]);
		dic_point.Add("A", As_points[11]);
		dic_point.Add("P", As_points[12]);
 


		// 演出用のエフェクト画像を生成する
		GameObject o_effback = Instantiate(eff_back, Vector3.zero, Quaternion.identity) as GameObject;
		o_effback.name = "effff";
		Tools.setPapa( o_effback, gameObject);
		Tools.setLocalPosition( o_effback, Vector3.zero);
		Tools.setLocalScale(o_effback, Vector3.one);


		// 値の取得
		string str_p = "+" + DataManager.Instance.i_UseAP + "AP";


		// 値を配列に変換する
		string[] astr_points = new string[ str_p.Length ];
		for( int j = 0; j < astr_points.Length; j++ )
		 {
			 astr_points[j] = str_p.Substring(j, 1);
		 }

		// 配列をImageにして配置
		for(int i = 0; i < astr_points.Length; i++ )
		 {
			 GameObject o_point = Instantiate( eff_in, Vector3.zero, Quaternion.identity ) as GameObject;

			 Tools.setPapa( o_point, o_effback);
			 Tools.setLocalPosition( o_point, Vector3.zero );
			 Tools.setLocalScale(o_point, Vector3.one);
			 Tools.SpriteResize(o_point, dic_point[astr_points[i]]);
			 // The LayoutElement takes each sprite's texture size, so a layout group on eff_back
			 // can space glyphs of different widths.
			 o_point.GetComponent<LayoutElement>().preferredWidth = dic_point[astr_points[i]].textureRect.width;
			 o_point.GetComponent<LayoutElement>().preferredHeight = dic_point[astr_points[i]].textureRect.height;
			 
		 }


		// 位置アニメーション 上に上がる
		Vector3 fop = o_effback.GetComponent<RectTransform>().localPosition;
		Vector3 top = new Vector3(0,50,0);
		float s_t = Time.time;
		float m_t = 0.5f;
		while(true)
		{
			// t passes 1 after 0.5 seconds. Vector3.Lerp clamps t, so the last frame lands exactly
			// on (0,50,0) before the loop breaks.
			float t = (Time.time - s_t) / m_t;
			Tools.setLocalPosition(o_effback, Vector3.Lerp( fop, top, t)  );
			if ( t > 1)
			{
				break;
			}
			yield return null;
		}

        // 不透明アニメーション
        fop = Vector3.one;
        top = Vector3.zero;
		s_t = Time.time;
		while(true)
		{
			float t = (Time.time - s_t) / m_t;
			foreach( Transform _o in o_effback.transform)
			{
				// Only the x component of the lerp is used, so alpha falls from 1 to 0 over 0.5
				// seconds on every glyph.
				_o.GetComponent<Image>().color = new Color(1,1,1, Vector3.Lerp(fop, top, t).x);
			}
			if ( t > 1)
			{
				break;
			}
			yield return null;
		}
		Destroy(o_effback);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
