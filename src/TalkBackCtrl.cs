using UnityEngine;
using UnityEngine.UI;

public class TalkBackCtrl : MonoBehaviour {
    /// <summary>
    /// Static so SetActive can be called without a reference; the last Start to run decides which
    /// panel it uses.
    /// </summary>
    private static Image _panel;

	// Use this for initialization
	void Start () {
		_panel = GetComponent<Image>();

		//iPhone5用サイズ調整
		if (Screen.height < 1136) {
			RectTransform rect = gameObject.GetComponent<RectTransform>();
			rect.localPosition = rect.localPosition + new Vector3(0,20,0);
		}
	}

	/// <summary>
	/// ボタンなどを押下できるように。
	/// </summary>
	/// <param name="b">If set to <c>true</c> b.</param>
	public static void SetActive(bool b)
	{
		// Toggles only the direct children; the panel Image itself stays visible.
		foreach (Transform child in _panel.transform) {
			child.gameObject.SetActive(b);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
