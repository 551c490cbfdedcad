/*
 * Drives a short-lived star effect. It tints the child image with one of three colors, pushes the
 * Rigidbody2D in a random direction and spins it every frame. After 0.7 seconds it fades both
 * images to transparent over 0.3 seconds and then destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StarCtrl : MonoBehaviour {

	IEnumerator ie_doRote;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes its upper bound, so only cases 0 to 2 occur.
		int i_IRO = Random.Range(0,3);
		float r = 0;
		float g = 0;
		float b = 0;
		switch(i_IRO)
		{
		case 0:
			r = 1f;
			g = 0.8f;
			b = 0.2f;		
			transform.GetChild(0).GetComponent<Image>().color = new Color(r,g,b,1);
			
			break;
			
		case 1:
			r = 1f;
			g = 0.5019608f;
			b = 0.9411765f;
			transform.GetChild(0).GetComponent<Image>().color = new Color(r,g,b,1);
			break;
			
		case 2:
			r = 0.3529412f;
			g = 0.61960787f;
			b = 0.94509804f;
			transform.GetChild(0).GetComponent<Image>().color = new Color(r,g,b,1);
			break;
		default:
			transform.GetChild(0).GetComponent<Image>().color = new Color(r,g,b,1);
			break;
		}
		
		// Horizontal force runs from −100 to 99; vertical force runs from 0 to 149, so the push
		// never points downward.
		int iRangePosX = Random.Range(-100, 100);
		int iRangePosY = Random.Range(0, 150);
		
		GetComponent<Rigidbody2D>().AddForce(new Vector2(iRangePosX, iRangePosY));
		
		StartCoroutine (ie_fadeout ());
	}
	
	IEnumerator ie_rote()
	{
		float f_rot = 0f;
		float f_time = Random.Range(0.01f,0.07f);
		while(true)
		{
			gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0,0,1),f_rot);
			
			f_rot = 0.5f;
			
			f_rot += 0.1f;
			
			yield return null;
		}
	}
	
	IEnumerator ie_fadeout()
	{
		ie_doRote = ie_rote ();
		StartCoroutine (ie_doRote);
		yield return new WaitForSeconds (0.7f);
		float r = transform.GetChild(0).GetComponent<Image>().color.r;
		float g = transform.GetChild(0).GetComponent<Image>().color.g;
		float b = transform.GetChild(0).GetComponent<Image>().color.b;
		Vector3 fop = Vector3.one;
		Vector3 top = Vector3.zero;
		float s_t = Time.time;
		float m_t = 0.3f;
		while(true)
		{
			// t runs from 0 to 1 over m_t; Vector3.Lerp clamps t, so alpha reaches 0 on the frame
			// where t exceeds 1, and the loop breaks there.
			float t = (Time.time - s_t) / m_t;
			this.gameObject.GetComponent<Image>().color =new Color(1,1,1, Vector3.Lerp (fop,top,t).x);
			transform.GetChild(0).GetComponent<Image>().color = new Color(r,g,b,Vector3.Lerp (fop,top,t).x);
			if(t > 1f)
				break;
			yield return null;
		}
		StopCoroutine (ie_doRote);
		Destroy (this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
