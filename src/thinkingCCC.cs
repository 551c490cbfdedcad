using UnityEngine;
using DYApiForUnity;
using DYApiForUnity.MediaMovieInterface;

/// <summary>
/// Holds an Animator field; tapAction has no body.
/// </summary>
public class thinkingCCC : MonoBehaviour 
{
	private Animator anim;
	// Use this for initialization
	void Start () 
	{
	}

	public void tapAction ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
