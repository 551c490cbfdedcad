/*
 * Posts fixed text to LINE through SocialConnector.PostMessage, passing empty strings for the last
 * two arguments. Start only logs the full message. Each lineN method posts a longer leading part
 * of that message, so the number sets how many of its lines are sent.
 */
using UnityEngine;

public class LINEBTNCTRL : MonoBehaviour 
{

	void Start()
	{
		// The complete message; line5 posts all of it except this last line, and no method posts
		// this string itself.
		string texts = "＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n┌(┌๑´o`๑)┐\n" +
			"【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】\n" + 
			"ダウンロードURL #垢プリ";

		Debug.Log (texts);
	}

    public void line1()
    {
        SocialConnector.PostMessage(SocialConnector.ServiceType.Line, "＿人人人人人人人人人＿", "", "");
    }

	public void line2()
	{
		SocialConnector.PostMessage(SocialConnector.ServiceType.Line, "＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n", "", "");
	}

	public void line3()
	{
		SocialConnector.PostMessage(SocialConnector.ServiceType.Line, 
			"＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n", "", "");
	}

	public void line4()
	{
		SocialConnector.PostMessage(SocialConnector.ServiceType.Line, 
			"＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n┌(┌๑´o`๑)┐\n", "", "");

	}

	public void line5()
	{
		SocialConnector.PostMessage(SocialConnector.ServiceType.Line, 
			"＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n┌(┌๑´o`๑)┐\n" +
			"【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】\n", "", "");

	}
	public void line6()
	{
		// Sends only a line break and no other text.
		SocialConnector.PostMessage(SocialConnector.ServiceType.Line, 
			"\n", "", "");

	}


	void Update () {
	}
}
