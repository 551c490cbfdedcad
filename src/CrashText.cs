/*
 * Each frame rewrites this object's Text, one labelled value per line. Values come from the
 * EventManager, DataManager and AdfuriManager singletons and from the AkatarouCtrl on the object
 * named Akatarou.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrashText : MonoBehaviour
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The lookup runs every frame, so Akatarou must exist while this is active or the next
		// line throws.
		GameObject g_aka = GameObject.Find( "Akatarou" );
		GetComponent<Text>().text = 
			"b_repeared:" + EventManager.Instance.b_repeared + 
			"\nb_LvuptoCrash:" + EventManager.Instance.b_LvuptoCrash + 
			"\nb_cra100:" + EventManager.Instance.b_cra100 + 
			"\nb_crash:" + EventManager.Instance.b_crash + 
			"\nb_crashed:" + EventManager.Instance.b_crashed + 
			"\ni_esaGet:" + DataManager.Instance.i_esaGet +
			"\ni_adStatus:" + AdfuriManager.Instance.i_status + 
			"\ni_tap_r:" + g_aka.GetComponent<AkatarouCtrl>().i_tapRepearCnt +
			"\ni_showad:" + DataManager.Instance.i_ShowAD +
			"\n";
	}
}
