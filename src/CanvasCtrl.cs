/*
 * Keeps the Canvas found in Start in a static field so that any code can show or hide one of its
 * children by name.
 */
using UnityEngine;

public class CanvasCtrl : MonoBehaviour {

	static Canvas _canvas;

	void Start () {
		_canvas = GetComponent <Canvas>();
	}

	// <summary>
	// 引数のオブジェクト名に、引数のbool値にしたがって、アクティブ化、非アクティブ化をする
	// </summary>
	// <param name="name">オブジェクト名</param>
	// <param name="b">アクティブ、非アクティブ</param>
	public static void SetActive(string name ,bool b) {
		// Only direct children are searched, and the first one whose name matches is changed; a
		// name with no match only logs a warning.
		foreach (Transform child in _canvas.transform) {
			if(child.name == name) {
				child.gameObject.SetActive (b);
				return;
			}
		}
		Debug.LogWarning("Not found objname:"+name);
	}

	void Update () {
	
	}
}
