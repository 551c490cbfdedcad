using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers for the UI objects the scripts create: parenting, local position and scale, and
/// sizing an Image to its sprite.
/// </summary>
public static class Tools
{
	//	***	親子関係
	//	The world position is kept (SetParent's default), so an object already on screen stays where
	//	it is under its new parent; callers set the local position afterwards where they need one.
	//	A child that is not there is passed over: UsemonoCtrl moves "RepearTalk", which its talk has
	//	already removed by then, on every find. With no parent the child goes to the scene's root,
	//	as SetParent(null) does.
	public static void setPapa(GameObject child, GameObject papa)
	{
		if (child == null) return;
		child.transform.SetParent(papa == null ? null : papa.transform);
	}

	//	***	座標
	public static void setLocalPosition(GameObject obj, Vector3 pos)
	{
		obj.transform.localPosition = pos;
	}

	public static Vector3 getPosition(GameObject obj)
	{
		return obj.transform.localPosition;
	}

	//	***	スケール
	//	Vector3.zero stands for the natural scale (one): callers pass it right after creating a
	//	window, overlay or food to undo the scale that parenting left. Any other value is set as is.
	public static void setLocalScale(GameObject obj, Vector3 scale)
	{
		if (scale == Vector3.zero) {
			scale = Vector3.one;
		}
		obj.transform.localScale = scale;
	}

	public static Vector3 getScale(GameObject obj)
	{
		return obj.transform.localScale;
	}

	//	***	画像差し替え
	//	Sets the Image's sprite and sizes the RectTransform to the sprite's rect in its texture.
	public static void SpriteResize(GameObject obj, Sprite sp)
	{
		obj.GetComponent<Image>().sprite = sp;
		obj.GetComponent<RectTransform>().sizeDelta = new Vector2(sp.textureRect.width, sp.textureRect.height);
	}
}
