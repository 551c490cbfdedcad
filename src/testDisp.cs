/*
 * Each frame builds a multi-line readout of fever, crash and quest values from the DataManager,
 * EventManager and TouchManager singletons, plus the screen size, and writes it to this object's
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class testDisp : MonoBehaviour
{
	public int		i_timeFev;
	public int		i_timeCra;
	
	public bool		b_hai;
	public bool		b_cra;
	public bool		b_event;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		string st = string.Empty;
		// Each section starts with a header line of colons, and values are grouped two or three to
		// a line.
		st = 
			":::::::FEVER::::::::" + 
			"\nT_fev : " + DataManager.Instance.i_TimeFev + 
			"    T_fed : " + DataManager.Instance.i_TimeFevd + 
			"    b_hai : " + EventManager.Instance.b_haisuiko + 
			"\nb_Flo : " + EventManager.Instance.b_haiFlow + 
			"    b_fev : " + EventManager.Instance.b_fever +
			"\n:::::::CRASH::::::::" +
			"\nt_Crd : " + DataManager.Instance.i_TimeCrad +
			"    b_100 : " + EventManager.Instance.b_cra100 + 
			"    b_cra : " + EventManager.Instance.b_crash + 
			"\nb_Crd : " + EventManager.Instance.b_crashed +
			"    b_LTC : " + EventManager.Instance.b_LvuptoCrash +
			"    i_lay : " + TouchManager.Instance.i_Layer +
			"\n:::::::QUEST::::::::" + 
			"\ni_tap : " + DataManager.Instance.i_akaTap +
			"    i_esa : " + DataManager.Instance.i_esaGet + 
			"    i_exe : " + DataManager.Instance.i_exeCnt + 
			"\nb_first : " + DataManager.Instance.b_FirstTime +
			"    i_esa : " + DataManager.Instance.i_esaGet + 
			"    i_esa : " + DataManager.Instance.i_esaGet + 
			"\nscr_w : " + Screen.width + 
			"    scr_h : " + Screen.height + 
			"    ";
		// GetComponent runs every frame; without a Text on this object this line throws.
		GetComponent<Text>().text = st;
	}
}
