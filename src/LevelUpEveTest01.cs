/*
 * Plays a level-up sequence from debug keys. S and D run ie_levelup: it moves "AkaOut" under
 * "FadeBlack" to its origin, shakes it, fades its first child to black and shakes it again. With 1
 * it then shows a g_winback copy and runs the flow-chart animation. With 2 it shows g_winback,
 * starts falling stars and places a g_mark copy under "BtnLibrary". A runs the flow chart alone.
 * Every step is a coroutine timed with Time.time, and scene objects are looked up by name when
 * each step runs, so they must exist at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class LevelUpEveTest01 : MonoBehaviour {
    public GameObject g_winback;
    public GameObject g_flowchart;
    public GameObject g_star;
    public GameObject g_mark;

	void Start(){
	}
    /// <summary>
    /// Each round spawns 1 to 6 star copies 0.01 s apart, because the int Random.Range leaves out
    /// 7, then waits 0.7 to 1.5 s. With i_result at 0, each star gets a maxParticles of 1 to 4.
    /// </summary>
    IEnumerator ie_ExDropStar(){
        int i_result = 0;
        int i_rndNo = 0;
        float f_rand = 0f;
        int i_max = 0;
        while(true){
            i_rndNo = Random.Range(1,7);
            for (int i = 0; i < i_rndNo; i++){
                GameObject g_obj = Instantiate(g_star, Vector3.zero, Quaternion.identity) as GameObject;
                g_obj.name = "Star";

                f_rand = Random.Range(-80,80);

                Tools.setPapa(g_obj,GameObject.Find("FadeBlack"));
                // The int overload gives x from -310 to 309 and y from -230 to 469 relative to
                // FadeBlack, with z fixed at -30.
                Tools.setLocalPosition(g_obj,new Vector3(Random.Range(-310,310),Random.Range(-230,470),-30f));

                if(i_result == 0){
                    i_max = Random.Range(1,5);
                    g_obj.GetComponent<ParticleSystem>().maxParticles = i_max;
                }
                if(i_result == 2){
                    i_max = Random.Range(5,10);
                    g_obj.GetComponent<ParticleSystem>().maxParticles = i_max;
                }
                if(i_result == 3){
                    i_max = Random.Range(15,20);
                    g_obj.GetComponent<ParticleSystem>().maxParticles = i_max;
                }
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(Random.Range(0.7f,1.5f));
        }
    }
    void LevelUpTest(int i_no){
        StartCoroutine(ie_levelup(i_no));
    }
    /// <summary>
    /// The steps run strictly in order, because each one waits on the previous lerp loop or
    /// WaitForSeconds.
    /// </summary>
    IEnumerator ie_levelup(int i_no){
        SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
        GameObject aka = GameObject.Find("AkaOut");
        // Turned off so the child's own animation stops while this sequence changes the child's
        // color.
        aka.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        // After reparenting, localPosition is relative to FadeBlack, so the lerp toward zero ends
        // at FadeBlack's origin.
        Tools.setPapa(aka,GameObject.Find("FadeBlack"));

        Vector3 fop = aka.GetComponent<RectTransform>().localPosition;
        Vector3 top = Vector3.zero;
        float s_t = Time.time;
        float m_t = 1.2f;
        while(true){
            // t is elapsed time over duration. Vector3.Lerp clamps t to 1, so the frame where t
            // first passes 1 lands exactly on top. Example: 0.6 s into the 1.2 s move, t = 0.5 and
            // the object is halfway.
            float t = (Time.time - s_t) / m_t;
            aka.GetComponent<RectTransform>().localPosition = Vector3.Lerp(fop,top,t);
            if(t > 1){
                break;
            }
            yield return null;
        }
        //レベルが上がったぞ！
        yield return new WaitForSeconds(0.2f);

        // Shakes the object at +10, -10, +10 and -10 on x, which leaves it where it started.
        RectTransform tr;
        tr = aka.GetComponent<RectTransform>();
        tr.localPosition += new Vector3(10f,0f,0f);
        yield return new WaitForSeconds(0.01f);
        tr = aka.GetComponent<RectTransform>();
        tr.localPosition += new Vector3(-10f,0f,0f);
        yield return new WaitForSeconds(0.01f);
        tr = aka.GetComponent<RectTransform>();
        tr.localPosition += new Vector3(10f,0f,0f);
        yield return new WaitForSeconds(0.01f);
        tr = aka.GetComponent<RectTransform>();
        tr.localPosition += new Vector3(-10f,0f,0f);
        yield return new WaitForSeconds(0.2f);

        //"レベルが上がったぞ！"を消す
        fop = new Vector3(1f,1f,1f);
        top = Vector3.zero;
        s_t = Time.time;
        m_t = 1f;
        while(true){
            float t = (Time.time - s_t) / m_t;
            aka.transform.GetChild(0).GetComponent<Image>().color = new Color(Vector3.Lerp(fop,top,t).x,Vector3.Lerp(fop,top,t).x,Vector3.Lerp(fop,top,t).x,1f);
            if(t > 1){
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.01f);

        tr = aka.GetComponent<RectTransform>();
        tr.localPosition += new Vector3(10f,0f,0f);
        yield return new WaitForSeconds(0.01f);
        tr = aka.GetComponent<RectTransform>();
        tr.localPosition += new Vector3(-10f,0f,0f);
        yield return new WaitForSeconds(0.01f);
        tr = aka.GetComponent<RectTransform>();
        tr.localPosition += new Vector3(10f,0f,0f);
        yield return new WaitForSeconds(0.01f);
        tr = aka.GetComponent<RectTransform>();
        tr.localPosition += new Vector3(-10f,0f,0f);
        yield return new WaitForSeconds(0.5f);

        //イベントを出して終了。
        if(i_no == 1){
            GameObject g_alert = Instantiate(g_winback, Vector3.zero, Quaternion.identity) as GameObject;
            Tools.setPapa(g_alert,GameObject.Find("FadeBlack"));
            // The copy takes the prefab's own local position and scale, applied after reparenting
            // so they hold relative to FadeBlack.
            Tools.setLocalPosition(g_alert,g_winback.GetComponent<RectTransform>().localPosition);
            Tools.setLocalScale(g_alert,g_winback.GetComponent<RectTransform>().localScale);
            FlowMove();
        }
        if(i_no == 2){
            GameObject g_alert = Instantiate(g_winback, Vector3.zero, Quaternion.identity) as GameObject;
            Tools.setPapa(g_alert,GameObject.Find("FadeBlack"));
            Tools.setLocalPosition(g_alert,g_winback.GetComponent<RectTransform>().localPosition);
            Tools.setLocalScale(g_alert,g_winback.GetComponent<RectTransform>().localScale);
            // Waits one second after the window appears before the stars start and the mark is
            // added to BtnLibrary.
            yield return new WaitForSeconds(1f);
            StartCoroutine(ie_ExDropStar());
            GameObject g_mar = Instantiate(g_mark, Vector3.zero, Quaternion.identity) as GameObject;
            Tools.setPapa(g_mar,GameObject.Find("BtnLibrary"));
            Tools.setLocalPosition(g_mar,Tools.getPosition(g_mark));
            Tools.setLocalScale(g_mar,Tools.getScale(g_mark));
        }
    }
    void FlowMove(){
		StartCoroutine (ie_FlowMove ());
	}
    /// <summary>
    /// Creates the chart under FadeBlack, then in order it grows LINE1's first child from scale 0
    /// to 1 over 0.8 s, pauses 0.6 s, moves the chart's first child 140 units up over 1 s,
    /// brightens "main" from black to white over 1 s, and finally starts the star loop.
    /// </summary>
    IEnumerator ie_FlowMove(){
        GameObject flo = Instantiate(g_flowchart, Vector3.zero, Quaternion.identity) as GameObject;
        Tools.setPapa(flo,GameObject.Find("FadeBlack"));
        Tools.setLocalPosition(flo,g_flowchart.GetComponent<RectTransform>().localPosition);
        Tools.setLocalScale(flo,g_flowchart.GetComponent<RectTransform>().localScale);

        // From here on, flo is the chart's first child, and that child is what moves up later.
        flo = flo.transform.GetChild(0).gameObject;

        //線を真ん中に広げる。
        Vector3 fop = new Vector3 (0, 0, 0);
        Vector3 top = new Vector3 (1f, 1f, 1f);
        GameObject obj = GameObject.Find("LINE1").transform.GetChild(0).gameObject;

		float s_t = Time.time;
		float m_t = 0.8f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			obj.GetComponent<RectTransform> ().localScale = Vector3.Lerp (fop, top, t);
			if (1f < t) {
				break;
			}
			yield return null;
		}

        //ちょっと休憩
        yield return new WaitForSeconds(0.6f);

        //上に移動
        fop = flo.GetComponent<RectTransform> ().localPosition;
        // top is computed from the current position, so the move is always 140 units above
        // wherever the child was.
        top = flo.GetComponent<RectTransform> ().localPosition + new Vector3 (0, 140f, 0);
        s_t = Time.time;
        m_t = 1f;
        while (true) {
            float t = (Time.time - s_t) / m_t;
            flo.GetComponent<RectTransform> ().localPosition = Vector3.Lerp (fop, top, t);
            if (1f < t) {
                break;
            }
            yield return null;
        }

        //背景を出す
        obj = GameObject.Find ("main");
        fop = new Vector3 (0, 0, 0);
        top = new Vector3 (1f, 1f, 1f);
        s_t = Time.time;
        m_t = 1f;
        while (true) {
            float t = (Time.time - s_t) / m_t;
            obj.GetComponent<Image>().color = new Color(Vector3.Lerp(fop,top,t).x,Vector3.Lerp(fop,top,t).x,Vector3.Lerp(fop,top,t).x,1f);
            if (1f < t) {
                break;
            }
            yield return null;
        }
        StartCoroutine(ie_ExDropStar());
	}
    /// <summary>
    /// Nothing guards against a run already in progress, so pressing a key again starts a second
    /// sequence that overlaps the first.
    /// </summary>
    void Update () {
        if (Input.GetKeyDown(KeyCode.A)){
			FlowMove ();
		}
        if (Input.GetKeyDown(KeyCode.S)){
			LevelUpTest (1);
		}
        if (Input.GetKeyDown(KeyCode.D)){
			LevelUpTest (2);
		}
    }
}
