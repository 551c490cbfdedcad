/*
 * Plays a talk scene for one exercise picked at random from those flagged in
 * DataManager.Ab_Exercise. It shows that exercise's title and image, adds its points to the shared
 * totals, and loads a matching text resource split into lines. Each line is typed into the talk
 * text one character at a time. A click first completes the line being typed and then advances to
 * the next line. The click after the last shown line calls EventManager.ExResultShow and disables
 * this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ExerciseTalkCtrl : MonoBehaviour {
	
	/// <summary>
	/// Speaker names, indexed by the number before "_" in each talk line; index 0 comes from
	/// DataManager and index 7 is empty.
	/// </summary>
	string[] Ast_Names;	//名前管理配列
	public TextAsset TextDate;
	public string TextFileString;
	public string[] OneTalks;
	public string[] Serif;
	private bool b_oneTalkEnd = false; // フィードが終わったかどうか
	public int i_EndNo;
	private int length = 0; // フィードで表示する現在の文字数
	private float nextTime = 0.0f; // フィードの更新時間
	private string oneTalk = string.Empty;  // フィード元の文
	public int touchCounter = 0; 
	private float delay = 0.02f; // フィードのインターバル
	private int i_StoryNo = 0;

	public string[] Ast_ExNames;
	public Sprite[] As_ExSprites;

	//運動名の管理配列
	public Sprite[] As_ExNames;

    //キャラ名の格納変数
    public string s_charName;

    private Text t_talk;
    private Text t_name;
    private bool b_start = false;
    private string fileName;

    private IEnumerator ie_DoBlink;
	
	void Start () {
		
		SingletonMonoBehaviour<DataManager>.Instance.b_exercise = true;

		Ast_Names = new string[9];
		Ast_Names[0] = SingletonMonoBehaviour<DataManager>.Instance.t_name;
		Ast_Names[1] = "排水溝さん";
		Ast_Names[2] = "垢太郎";
		Ast_Names[3] = "ユート";
		Ast_Names[4] = "カイ";
		Ast_Names[5] = "ロウ";
		Ast_Names[6] = "猿";
		Ast_Names[7] = string.Empty;
		Ast_Names[8] = "街の人";

        t_talk = GameObject.Find ("TalkText").GetComponent<Text> ();
        t_name = GameObject.Find ("NameText").GetComponent<Text> ();

        Initialize();

        StartCoroutine(ie_start());

        ie_DoBlink = ie_blink();

        StartCoroutine(ie_DoBlink);

	}

    IEnumerator ie_start()
    {
        yield return new WaitForSeconds(1f);

        b_start = true;
    }

    IEnumerator ie_blink()
    {
        GameObject blink = GameObject.Find("BlinkMark");

        while (true)
        {
            if (blink.GetComponent<Image>().enabled)
            {
                blink.GetComponent<Image>().enabled = false;
            }
            else
            {
                blink.GetComponent<Image>().enabled = true;
            }

            yield return new WaitForSeconds(0.8f);
        }
    }

	void Initialize()
	{
		//チェックが付いている運動をリストに詰めていく
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		for(int i = 0;i < SingletonMonoBehaviour<DataManager>.Instance.Ab_Exercise.Length;i++)
		{
			if(SingletonMonoBehaviour<DataManager>.Instance.Ab_Exercise[i])
			list.Add(i);
		}

		//チェックされた運動に偏りのないように繰り返し詰め込んでいく
		int i_cnt = list.Count;
		int i_repeat = (i_cnt-4);
		// With five or more checked exercises, the last three are appended again (count − 4)
		// times; e.g. 6 checked gives 2 repeats, so the list grows from 6 to 12 entries, and those
		// three make up 9 of them.
		if(i_cnt >= 5)
		{
		for(int i = 0;i < i_repeat ;i++)
		{
			list.Add(list[i_cnt-1]);
			list.Add(list[i_cnt-2]);
			list.Add(list[i_cnt-3]);
		}
		}

		SingletonMonoBehaviour<DataManager>.Instance.i_exercise = 0;
		//配列のランダムな部分から指定した文の配列へ格納してあげる
		int i_RND = Random.Range(0,list.Count);

		//運動名を入れる
		Tools.SpriteResize(GameObject.Find("TitleText"),As_ExNames[list[i_RND]]);

		//運動画像を入れる
		GameObject.Find("ExImage").GetComponent<Image>().sprite = As_ExSprites[list[i_RND]];

		//運動値を入れる
		SingletonMonoBehaviour<DataManager>.Instance.i_point += SingletonMonoBehaviour<DataManager>.Instance.Ai_ExcPoint[list[i_RND]];
		SingletonMonoBehaviour<DataManager>.Instance.i_exercise = SingletonMonoBehaviour<DataManager>.Instance.Ai_ExcPoint[list[i_RND]];

		SingletonMonoBehaviour<DataManager>.Instance.f_exercise = SingletonMonoBehaviour<DataManager>.Instance.Af_ExcWeight[list[i_RND]];

		// Loads the talk for the chosen index (index 2 reads Exercise/ExTalk2) and splits it on
		// "^" followed by a newline.
		TextDate = Resources.Load ("Exercise/ExTalk" + list[i_RND]) as TextAsset;
		TextFileString = TextDate.text;
		OneTalks = TextFileString.Split(new string[] { "^\n" }, System.StringSplitOptions.None);

		// Lines are shown only while touchCounter is below this value, so the last split segment
		// is never displayed.
		i_EndNo = OneTalks.Length - 1;

		TriggerAction();
	}

	void TriggerAction(){
		// A line that is still typing is completed at once; TextFeed then renders it whole on its
		// next tick.
		if(length < oneTalk.Length)
		{
			length = oneTalk.Length;

		}else{
			if(touchCounter < i_EndNo){

				// Each line has the form "speaker_text"; speaker code 7 hides the name background.
				Serif = OneTalks[touchCounter].Split(new string[] { "_" }, System.StringSplitOptions.None);
				
				oneTalk = Serif[1];

				t_name.text = Ast_Names[int.Parse(Serif[0])];

				if(Serif[0] == "7")
				{
					GameObject.Find("NameBG").GetComponent<Image>().enabled = false;
				}else{
					GameObject.Find("NameBG").GetComponent<Image>().enabled = true;
				}

				t_talk.text = string.Empty;
				
				length = 0;
				touchCounter++;
				b_oneTalkEnd = false;

                // Once the last line is loaded, the blink prompt stops and is hidden; the next
                // advancing click ends the scene.
                if(touchCounter == i_EndNo)
                {
                    StopCoroutine(ie_DoBlink);
                    GameObject blink = GameObject.Find("BlinkMark");
                    blink.GetComponent<Image>().enabled = false;
                }

			}else{
				Debug.Log("talkend!!!");
				SingletonMonoBehaviour<EventManager>.Instance.ExResultShow();
				this.enabled = false;
			}
		}
	}

	void Update () 
	{
        // Clicks and feeding are ignored until ie_start sets b_start after one second.
        if (!b_start)
            return;

	    if(Input.GetMouseButtonDown(0))
	    {
			TriggerAction();
		}

		if(!b_oneTalkEnd)
			TextFeed();
	}
	
	private void TextFeed() 
	{
		if (Time.time > nextTime) 
		{
			// Adds one character every delay (0.02 s), so a 50-character line takes about one
			// second; at full length b_oneTalkEnd stops Update from calling this method.
			if (length < oneTalk.Length) 
			{
				length++;
				b_oneTalkEnd = false;
			}
			else if (!b_oneTalkEnd)
			{
				b_oneTalkEnd = true;
			}
			t_talk.text = oneTalk.Substring(0, length);
			nextTime = Time.time + delay;
		}
	}
}
