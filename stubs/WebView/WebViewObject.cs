// Stand-in for the WebViewObject plug-in (a native web view drawn over the game): it keeps the
// state it is given; no page is loaded.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	public Callback OnMessage { get; private set; }
	public string Url { get; private set; }
	public bool Visible { get; private set; }
	public int[] Margins { get; private set; }

	public void Init(Callback cb = null) { OnMessage = cb; }
	public void SetMargins(int left, int top, int right, int bottom) { Margins = new[] { left, top, right, bottom }; }
	public void LoadURL(string url) { Url = url; }
	public void SetVisibility(bool v) { Visible = v; }
}
