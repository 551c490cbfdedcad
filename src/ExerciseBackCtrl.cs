using UnityEngine;

/// <summary>
/// Holds exercise sprites and names set in the inspector; it has no runtime logic.
/// </summary>
public class ExerciseBackCtrl : MonoBehaviour {

	//運動画像を格納する配列
	public Sprite[] As_Exercise;
    public string[] Ast_ExNames;

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () {
	
	}

}
