/*
 * Keeps the library's text and sprite tables on one object that survives scene loads. Awake keeps
 * a single copy alive. Start then fills the string arrays from text assets under
 * Resources/Library, putting DataManager's t_name into the two intro tables.
 */
using UnityEngine;

public class LibraryManager : SingletonMonoBehaviour<LibraryManager>
{
	//住人図鑑
	public bool b_happy;
	public int i_index;
	public int i_chara;
	public int i_level;
	public Sprite s_zoomSp;

	//赤太郎
	public string[] Ast_AkaIntro;
	public string[] Ast_GohIntro;
	public string[] Ast_UseIntro;
	public string[] Ast_AkaName;
	public string[] Ast_GohName;
	public string[] Ast_UseName;
	public string[] Ast_GohQuest;

	public Sprite[] As_Aka_c;			//通常
	public Sprite[] As_Aka_y;			//嬉しい
	public Sprite[] As_Aka_x;			//悲しい
	public Sprite[] As_Aka_r;			//怒り
	public Sprite[] As_Aka_cf;			//通常
	public Sprite[] As_Aka_yf;			//嬉しい
	public Sprite[] As_Aka_xf;			//悲しい
	public Sprite[] As_Aka_rf;			//怒り
	public Sprite[] As_Gohoubi;
	public Sprite[] As_Usemono;
	public Sprite[] As_AkaName;
	
	//通天閣
	public Sprite[] As_Twe_c;			//通常
	public Sprite[] As_Twe_y;			//嬉しい
	public Sprite[] As_Twe_x;			//悲しい
	public Sprite[] As_Twe_r;			//怒り
	
	//デフォニャー
	public Sprite[] As_ShopEsa;
	public Sprite[] As_ShopEsaName;
	public Sprite[] As_ShopExe;
	public Sprite[] As_ShopExeName;
	public Sprite[] As_UseName;
	public Sprite[] As_GohName;

	public TextAsset TextDate;
	public string TextFileString;

	public string[] OneTalks;
	public string[] Serif;

	public string[] Ast_Names;

	public string s_charName;

	private void Awake ()
	{
		// When more than one object carries this tag, this one is destroyed; otherwise it is kept
		// across scene loads.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("LibraryManager");
		
		if (objs.Length > 1) {
						Destroy (this.gameObject);
				} else {
						DontDestroyOnLoad (this.gameObject);
				}
		
		// Any copy that is not the base class's registered instance removes itself.
		if(this != Instance)
		{
			Destroy(this.gameObject);
			return;
		}
	}
	// Use this for initialization
	void Start ()
	{
		// Every table is split on "^\n", and StringSplitOptions.None keeps empty pieces, so
		// "A^\nB^\n" gives three entries with the last one empty. TextDate and TextFileString are
		// reused as scratch for each load.
		TextDate = Resources.Load("Library/LibAkaName") as TextAsset;
		TextFileString = TextDate.text;
		Ast_AkaName = TextFileString.Split(new string[]{"^\n"},System.StringSplitOptions.None);

		TextDate = Resources.Load("Library/LibAkaIntro") as TextAsset;
		TextFileString = TextDate.text;
		Ast_AkaIntro = TextFileString.Split(new string[]{"^\n"},System.StringSplitOptions.None);

		TextDate = Resources.Load("Library/LibUseIntro") as TextAsset;
		TextFileString = TextDate.text;
		Ast_UseIntro = TextFileString.Split(new string[]{"^\n"},System.StringSplitOptions.None);

		for(int i = 0; i < Ast_UseIntro.Length; i++)
		{
			// Each entry's fixed placeholder name is replaced with DataManager's t_name as it
			// stands when Start runs. Later changes to t_name do not reach these arrays.
			Ast_UseIntro[i] = Ast_UseIntro[i].Replace("よし子",SingletonMonoBehaviour<DataManager>.Instance.t_name);
		}

		TextDate = Resources.Load("Library/LibGohIntro") as TextAsset;
		TextFileString = TextDate.text;
		Ast_GohIntro = TextFileString.Split(new string[]{"^\n"},System.StringSplitOptions.None);
		
		for(int i = 0; i < Ast_GohIntro.Length; i++)
		{
			// Same substitution for Ast_GohIntro.
			Ast_GohIntro[i] = Ast_GohIntro[i].Replace("よし子",SingletonMonoBehaviour<DataManager>.Instance.t_name);
		}
		
		TextDate = Resources.Load("Library/LibUseName") as TextAsset;
		TextFileString = TextDate.text;
		Ast_UseName = TextFileString.Split(new string[]{"^\n"},System.StringSplitOptions.None);

		TextDate = Resources.Load("Library/LibGohName") as TextAsset;
		TextFileString = TextDate.text;
		Ast_GohName = TextFileString.Split(new string[]{"^\n"},System.StringSplitOptions.None);

		TextDate = Resources.Load("Library/LibGohQuest") as TextAsset;
		TextFileString = TextDate.text;
		Ast_GohQuest = TextFileString.Split(new string[]{"^\n"},System.StringSplitOptions.None);
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
