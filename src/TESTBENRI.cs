using UnityEngine;

/// <summary>
/// Holds empty private tool methods with the same names as the Tools helpers; none of them does
/// anything.
/// </summary>
public class TESTBENRI : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}

#region TOOLS

	/// <summary>
	/// Has no body and takes no arguments.
	/// </summary>
	void SpriteResize ()
	{
	}
	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <param name="obj">Object.</param>

	void getPosition( GameObject obj )
	{
	}
	/// <summary>
	/// Gets the scale.
	/// </summary>
	/// <param name="obj">Object.</param>

	void getScale( GameObject obj )
	{
	}
	/// <summary>
	/// Sets the positoin.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="scale">Scale.</param>

	void setPositoin( GameObject obj, Vector3 scale )
	{
	}
	/// <summary>
	/// Sets the scale.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="scale">Scale.</param>

	void setScale( GameObject obj , Vector3 scale )
	{
	}
	/// <summary>
	/// Sets the color.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="col">Col.</param>

	void setColor( GameObject obj, Color col )
	{
	}
	/// <summary>
	/// Gets the color.
	/// </summary>
	/// <param name="obj">Object.</param>

	void getColor( GameObject obj )
	{
	}
	/// <summary>
	/// Sets the papa.
	/// </summary>
	/// <param name="child">Child.</param>
	/// <param name="papa">Papa.</param>

	void setPapa( GameObject child, GameObject papa )
	{
	}
	/// <summary>
	/// Fades the image.
	/// </summary>
	/// <param name="b_black">If set to <c>true</c> b_black.</param>
	/// <param name="b_out">If set to <c>true</c> b_out.</param>
	/// <param name="f_time">F_time.</param>

	void FadeImage( bool b_black, bool b_out, float f_time )
	{
	}
	/// <summary>
	/// Fades the scene.
	/// </summary>
	/// <param name="b_black">If set to <c>true</c> b_black.</param>
	/// <param name="f_time">F_time.</param>
	/// <param name="str_scene">String scene.</param>

	void FadeScene( bool b_black, float f_time, string str_scene )
	{
	}
	/// <summary>
	/// Flashs the start.
	/// </summary>
	/// <param name="b_white">If set to <c>true</c> b_white.</param>
	/// <param name="f_time">F_time.</param>

	void FlashStart( bool b_white, float f_time )
	{
	}
	/// <summary>
	/// Flashs the end.
	/// </summary>

	void FlashEnd()
	{
	}
	/// <summary>
	/// Glays the on.
	/// </summary>

	void GlayOn()
	{
	}
	/// <summary>
	/// Glays the off.
	/// </summary>

	void GlayOff()
	{
	}

#endregion
	// Update is called once per frame
	void Update () 
	{
	}
}
