using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the player name from this InputField, falling back to a default.
/// </summary>
public class testInputField : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		DataManager.Instance.t_name = "よし子";
	}
	public void ChangeName()
	{
		string str = GetComponent<InputField>().text;
		// An empty entry falls back to the default name and is written back into the field.
		if( str == string.Empty ) { str = "よし子"; }
		DataManager.Instance.t_name = str;
		GetComponent<InputField>().text = str;
	}
	// Update is called once per frame
	void Update () 
	{
	}
}
