/*
 * A ScrollRect that sets EventManager's b_scroll while the list is dragged or still gliding, and
 * clears it 0.1 s after the drag has ended and the glide has slowed.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LibAkaScrollCtrl : ScrollRect
{
	/// <summary>
	/// Set when a drag begins and cleared as soon as the clearing coroutine starts, so each drag
	/// starts ie_DragOFF once.
	/// </summary>
	private bool isScroll = false;
	private bool isDrag = false;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		
	}

	void Update()
	{
		// Fires only after the finger has lifted and the vertical speed has fallen below 10.
		if(Mathf.Abs( base.velocity.y ) < 10 && !isDrag && isScroll)
		{
			isScroll = false;
			base.StartCoroutine(ie_DragOFF());
		}
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);
		isDrag = true;
		isScroll = true;
		Debug.Log ("DRAG_ON");
		SingletonMonoBehaviour<EventManager>.Instance.b_scroll = true;


	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);
		isDrag = false;
	}

	IEnumerator ie_DragOFF(){
		Debug.Log ("DRAG_OFF");
		yield return new WaitForSeconds(0.1f);

			SingletonMonoBehaviour<EventManager>.Instance.b_scroll = false;
	}


}
