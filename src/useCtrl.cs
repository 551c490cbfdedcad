/*
 * Flies a found item into the BtnLibrary button when a collider named "touch" hits it. It moves
 * under BtnLibrary, slides to the button's origin over 0.5 seconds and shrinks to half size over
 * 0.3 seconds. It then spawns a copy of mark under the button that grows from zero to full size,
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class useCtrl : MonoBehaviour {

	public GameObject mark;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if( col.name == "touch")
		{
			// The collider is disabled at once so the animation starts only once.
			GetComponent<BoxCollider2D>().enabled = false;
			move();
		}

	}
	// 失せ物移動
	void move()
	{
		StartCoroutine(ie_move());

	}
	IEnumerator ie_move()
	{
		// After reparenting, the lerp runs in BtnLibrary's local space, so a target of zero is the
		// button's own origin.
		Tools.setPapa(gameObject, GameObject.Find("BtnLibrary") );

		// 移動アニメーション
		Vector3 fop = Tools.getPosition(gameObject);
		Vector3 top = Vector3.zero;
		float s_t = Time.time;
		float m_t = 0.5f;
		while(true)
		{
			float t = (Time.time - s_t) / m_t;
			gameObject.GetComponent<RectTransform>().localPosition = Vector3.Lerp( fop, top, t);
			if ( t > 1)
			{
				break;
			}
			yield return null;
		}

		// 縮小アニメーション
		fop = Tools.getScale(gameObject);
		top = Tools.getScale(gameObject) / 2;

		s_t = Time.time;
		m_t = 0.3f;
		while(true)
		{
			float t = (Time.time - s_t) / m_t;
			gameObject.GetComponent<RectTransform>().localScale = Vector3.Lerp( fop, top, t);
			if ( t > 1)
			{
				break;
			}
			yield return null;
		}

		GameObject obj = Instantiate(mark, Vector3.zero, Quaternion.identity ) as GameObject;
		obj.name = "mark";
		Tools.setPapa(obj, GameObject.Find("BtnLibrary") );
		Tools.setLocalScale( obj, Vector3.zero );
		// The copy is placed at the local position returned for the mark prefab.
		Tools.setLocalPosition(obj, Tools.getPosition( mark ) );

		// マークのアニメーション
		fop = Vector3.zero;
		top = Vector3.one;

		s_t = Time.time;
		m_t = 0.3f;
		while(true)
		{
			float t = (Time.time - s_t) / m_t;
			obj.GetComponent<RectTransform>().localScale = Vector3.Lerp( fop, top, t);
			if ( t > 1)
			{
				break;
			}
			yield return null;
		}

		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
