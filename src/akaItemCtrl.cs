/*
 * Plays the unlock sequence for one library entry. Start takes the entry's index from its own
 * object name and finds its image, the matching line_N marker and an optional Check child. Release
 * runs four timed steps: the marker grows, Check fades out and is destroyed, the image goes from
 * black to full colour, and an instance of g_Zoom pops up under AkaLibCanvas.
 */
using UnityEngine;
using System.Collections;

public class akaItemCtrl : MonoBehaviour 
{
	GameObject g_line;
	GameObject g_back;
	GameObject g_aka;
	GameObject g_check;
	public GameObject g_Zoom;

	int i_this;

	void Start()
	{
		g_back = this.gameObject;
		g_aka = this.gameObject.transform.GetChild (0).gameObject;
		// The object's name must parse as a whole number; it picks line_N and the test key in
		// Update.
		i_this = int.Parse (g_back.name);
		g_line = GameObject.Find ("line_" + i_this).transform.GetChild (0).gameObject;
		// Check is optional, so g_check may stay null.
		if (this.gameObject.transform.FindChild ("Check") != null) {
			g_check = this.gameObject.transform.FindChild ("Check").gameObject;
		}
	}

	void OnTriggerEnter2D( Collider2D col )
	{

	}

	void Release(){
		StartCoroutine (ie_release());
	}

	IEnumerator ie_release()
	{
		Vector3 fop = new Vector3 (0f, 0f, 0f);
		Vector3 top = new Vector3 (1f, 1f, 1f);
		float s_t = Time.time;
		float m_t = 0.5f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			// The line marker scales from 0 to 1 over 0.5 s.
			g_line.GetComponent<RectTransform>().localScale = Vector3.Lerp (fop, top, t);
			if (t > 1f) {
				break;
			}
			yield return null;
		}

		fop = new Vector3 (1f, 1f, 1f);
		top = new Vector3 (0f, 0f, 0f);
		s_t = Time.time;
		m_t = 0.5f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			// The alpha is taken from the x of the lerp; y and z are unused. An entry without a
			// "Check" child only waits out this phase.
			if (g_check != null) {
				g_check.GetComponent<UnityEngine.UI.Image>().color =  new Color(1f,1f,1f,Vector3.Lerp (fop, top, t).x);
				g_check.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().color =  new Color(1f,1f,1f,Vector3.Lerp (fop, top, t).x);
			}
			if (t > 1f) {
				break;
			}
			yield return null;
		}
		Destroy (g_check);

		fop = new Vector3 (0f, 0f, 0f);
		top = new Vector3 (1f, 1f, 1f);
		s_t = Time.time;
		m_t = 0.5f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			// The tint rises from black to white over 0.5 s, with alpha held at 1.
			g_aka.GetComponent<UnityEngine.UI.Image>().color =  new Color(Vector3.Lerp (fop, top, t).x,Vector3.Lerp (fop, top, t).x,Vector3.Lerp (fop, top, t).x,1f);
			if (t > 1f) {
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds (0.8f);
		GameObject zoom = Instantiate (g_Zoom, Vector3.zero, Quaternion.identity) as GameObject;
		Tools.setPapa( zoom, GameObject.Find ("AkaLibCanvas"));
		Tools.setLocalPosition( zoom, Vector3.zero);
		// Scale zero hides the new zoom until the loop's first frame sets 0.5; it then reaches
		// full size in 0.1 s.
		Tools.setLocalScale( zoom, Vector3.zero);
		fop = new Vector3 (0.5f, 0.5f, 0.5f);
		top = new Vector3 (1f, 1f, 1f);
		s_t = Time.time;
		m_t = 0.1f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			zoom.GetComponent<RectTransform>().localScale = Vector3.Lerp (fop, top, t);
			if (t > 1f) {
				break;
			}
			yield return null;
		}
	}

	void Update () {
		// Keys 1 and 2 play the sequence only on the entries named 1 and 2.
		if( Input.GetKeyDown(KeyCode.Alpha1) && i_this == 1){
			Release ();
		}
		if( Input.GetKeyDown(KeyCode.Alpha2) && i_this == 2){
			Release ();
		}
	}
}
