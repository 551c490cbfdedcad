/*
 * Handles the UI buttons of several scenes: external and store links, a reward movie, the mission
 * stamp card with its scripted help talk, Twitter and LINE sharing, scene changes, shop purchases
 * and answer choices in novel dialogue. All state it changes lives in singleton managers
 * (DataManager, LibraryManager, EventManager, FadeManager, UIManager, TouchManager, SoundManager),
 * so any handler may change flags that other scenes read. Many handlers find scene objects by name
 * ("FadeBlack", "stampwin", "TalkBack", "question", "ZoomAka", "NOBtn") and expect them to exist
 * and be active. Coroutines pause flows across frames by polling mouse input or manager flags, and
 * several end by destroying the window that holds this button. b_android is filled in Start, so
 * LinkButton and ReviewBtn depend on Start having run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LibraryButtons : MonoBehaviour {
    /// <summary>
    /// Set once in Start from the runtime platform and read only by LinkButton and ReviewBtn; until
    /// Start runs it keeps its initial false, so those two methods take their non-Android branch.
    /// </summary>
    bool b_android = false;

    /// <summary>
    /// Prefab that QuestShowBtn instantiates; the prefab's own position is reused as the local
    /// position of the copy once it is parented under "FadeBlack".
    /// </summary>
    public GameObject g_stampcard;

    /// <summary>
    /// Prefab for LibShareBtn's window; its RectTransform localPosition becomes the local position
    /// of the spawned copy.
    /// </summary>
    public GameObject TweConfirmWin;

    /// <summary>
    /// Holds the running ie_fevAdStart enumerator so that FevAdStartBtn can stop it; this keeps a
    /// component to one reward-movie flow at a time.
    /// </summary>
    IEnumerator ie_dofevadstart;

    /// <summary>
    /// Prefab for the help talk window; ie_firstQuestShow expects it to contain an object named
    /// "TalkText" carrying a Text, which it finds by name after instantiating.
    /// </summary>
    public GameObject g_questTalk;

    /// <summary>
    /// Sprite put on "NOBtn" by ie_ReviewNoBtnChange once the app comes back to the foreground
    /// after ReviewBtn.
    /// </summary>
    public Sprite s_BtnRevClose;
    // Use this for initialization
    void Start () {

        // The platform is cached here for the link methods, while ie_fevAdStart and Tweet query
        // Application.platform directly each time they run.
        if (Application.platform == RuntimePlatform.Android)
        {
            b_android = true;
        }
        else
        {
            b_android = false;
        }

    }

    /// <summary>
    /// Opens the external site in the system browser through Application.OpenURL, with the string
    /// chosen by the cached b_android flag.
    /// </summary>
    public void LinkButton()
    {
        string url = string.Empty;
        if (b_android)
        {
            url = "http://studio-site.example/";
        }
        else
        {
            url = "http://studio-site.example/";
        }
        Application.OpenURL(url);
    }

    /// <summary>
    /// StopCoroutine succeeds here because it gets the same enumerator instance that StartCoroutine
    /// was given. A second tap therefore stops the first flow before a new one starts, so two flows
    /// never both call FlowHaisuikou and both destroy the parent window.
    /// </summary>
    public void FevAdStartBtn()
    {
        if (ie_dofevadstart != null) StopCoroutine(ie_dofevadstart);
        ie_dofevadstart = ie_fevAdStart();
        StartCoroutine(ie_dofevadstart);

    }

    /// <summary>
    /// Plays the reward movie if the ad manager is ready, then waits for the movie to end (a fixed
    /// delay on Android, polling elsewhere). After that it restores the room UI and shows the
    /// banner again, then destroys the window that holds this button. If AdfuriManager.i_status is
    /// not FINISH no movie plays, but the rest of the flow still runs.
    /// </summary>
    IEnumerator ie_fevAdStart()
    {
        // Waits one frame, so the status check happens after the button's click handler has
        // returned.
        yield return null;

        // BGM is stopped and the banner hidden before the movie starts; both are undone only by
        // later managers or by the BannerShow call at the end.
        if(SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
            SingletonMonoBehaviour<UIManager>.Instance.BannerHide();
            AdfurikunMovieRewardUtility.instance.playMovieReward();
        }



        // On Android the status is not polled; a fixed 0.4 second wait passes before
        // FlowHaisuikou(3) and the room UI reset.
        if (Application.platform == RuntimePlatform.Android)
        {
            yield return new WaitForSeconds(0.4f);
            SingletonMonoBehaviour<EventManager>.Instance.FlowHaisuikou(3);
            SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
            SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
            SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
        }
        else
        {
            // Checks i_status once per frame with no timeout. Until it reaches 4 or more, the flow
            // stays here and the window stays open; destroying this object ends the coroutine.
            while (true)
            {
                if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status >= 4)
                {

                    SingletonMonoBehaviour<EventManager>.Instance.FlowHaisuikou(3);
                    SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
                    SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
                    SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
                    break;
                }
                yield return null;
            }
        }
        // Both platform branches reach this line, so the banner comes back whether or not a movie
        // played.
        SingletonMonoBehaviour<UIManager>.Instance.BannerShow();

        // Destroys the parent of this button, which also removes this component; that is harmless
        // here only because it is the last step of the coroutine.
        Destroy(this.gameObject.transform.parent.gameObject);
    }

    /// <summary>
    /// Opens the stamp card on a grey fade. The copy is named "stampwin" so that ie_firstQuestShow
    /// can find it by name, the touch mode switches to CL_Zoom1, the room buttons are hidden and
    /// DataManager.b_timestop is set to true.
    /// </summary>
    public void QuestShowBtn()
    {
        SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
        GameObject winobj = Instantiate(g_stampcard, Vector3.zero, Quaternion.identity) as GameObject;
        winobj.name = "stampwin";
        // GameObject.Find returns active objects only, so "FadeBlack" must be active for the card
        // to get a parent.
        Tools.setPapa(winobj, GameObject.Find("FadeBlack"));
        Tools.setLocalScale(winobj, Vector3.one * 1f);
        // The position is applied after parenting, so the prefab's position is read as a position
        // relative to FadeBlack.
        Tools.setLocalPosition(winobj, Tools.getPosition(g_stampcard));
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
        SingletonMonoBehaviour<DataManager>.Instance.b_timestop = true;
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
    }

    /// <summary>
    /// Starts the help talk and clears b_MissionFirst at once, so the flag is already false while
    /// the talk is still running. "stampwin" must already exist, which means QuestShowBtn has to
    /// run first.
    /// </summary>
    public void QuestHelpBtn()
    {
        StartCoroutine(ie_firstQuestShow());
        SingletonMonoBehaviour<DataManager>.Instance.b_MissionFirst = false;
    }

    /// <summary>
    /// Greys out and locks the stamp card, then spawns the talk window and steps through seven
    /// lines of dialogue, one click per line. At the end it restores the card, calls
    /// DataManager.ShowInter and destroys the talk window.
    /// </summary>
    IEnumerator ie_firstQuestShow()
    {
        GameObject stamp = GameObject.Find("stampwin");
        // Enumerating a Transform yields direct children only, so buttons or images nested deeper
        // in the card are neither disabled nor tinted.
        foreach (Transform t in stamp.transform)
        {
            if (t.GetComponent<Button>() != null)
            {
                t.GetComponent<Button>().interactable=false;
            }
            if (t.GetComponent<Image>() != null)
            {
                t.GetComponent<Image>().color = Color.gray;
            }
        }
        // The root of "stampwin" must carry an Image; without one this line throws and the talk
        // never appears.
        stamp.GetComponent<Image>().color = Color.gray;
        // Each object tagged "stamps" must have an Image. Only enabled images are tinted, and the
        // restore pass at the end uses the same test, so hidden stamps are left alone in both
        // passes.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("stamps"))
        {
            if(g.GetComponent<Image>().enabled) g.GetComponent<Image>().color = Color.gray;
        }

        GameObject obj = Instantiate(g_questTalk, Vector3.zero, Quaternion.identity) as GameObject;
        obj.name = "QuestTalk";
        Tools.setPapa(obj, GameObject.Find("FadeBlack"));
        Tools.setLocalPosition(obj, Tools.getPosition(g_questTalk));
        Tools.setLocalScale(obj, Vector3.one);
        GameObject talkText = GameObject.Find("TalkText");
        // The first line starts with the player's name, read from DataManager.t_name.
        talkText.GetComponent<Text>().text = "" + SingletonMonoBehaviour<DataManager>.Instance.t_name + "よ…\n垢太郎のお世話を\n頑張っているようじゃな。";
        // This first loop waits only for a release. The down-then-up pairs that follow make one
        // full click the trigger for each later line.
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }
        // A press followed by its release (two loops) advances the talk by one line; an extra
        // frame then passes before the text changes.
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;

        }
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }
        yield return null;
        // Each of the later text changes follows the same down, up and one-frame wait pattern
        // before the new line is written.
        talkText.GetComponent<Text>().text = "そんなお主の頑張りを\n褒め称えるのじゃ、この\nミッションカードじゃ！";
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;

        }
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }
        yield return null;
        talkText.GetComponent<Text>().text = "ミッションを達成すると\nなんとあの…";
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;

        }
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }
        yield return null;
        talkText.GetComponent<Text>().text = "アマランサスのグッズが\nコレクションできるぞ！";
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;

        }
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }
        yield return null;
        talkText.GetComponent<Text>().text = "ツアー限定グッズに\nコラボ商品、CD…\nファン垂涎の品ばかりじゃ。";
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;

        }
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }
        yield return null;
        talkText.GetComponent<Text>().text = "ワシ、話のわかる\nじじいじゃろ〜？\nふぉっふぉっふぉ〜。";
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;

        }
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }
        yield return null;
        talkText.GetComponent<Text>().text = "集めたグッズは、ずかんの\n「わたしの部屋」に\n飾られるからの。";
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;

        }
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }
        // This is the last line of the talk; the click that dismisses it leads straight into the
        // restore pass below.
        talkText.GetComponent<Text>().text = "部屋をグッズでうめつくす\n快感…お主にぜひ\n味わってほしいのう！";
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;

        }
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;

        }

        // Mirrors the greying pass: each direct child's Button becomes interactable again and each
        // child Image is set to white.
        foreach (Transform t in stamp.transform)
        {
            if (t.GetComponent<Button>() != null)
            {
                t.GetComponent<Button>().interactable = true;
            }
            if (t.GetComponent<Image>() != null)
            {
                t.GetComponent<Image>().color = Color.white;
            }
        }
        stamp.GetComponent<Image>().color = Color.white;
        // Uses the same enabled test as the greying pass, so only the stamps that were tinted are
        // turned back to white.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("stamps"))
        {
            if (g.GetComponent<Image>().enabled) g.GetComponent<Image>().color = Color.white;
        }
        // ShowInter is called before the talk window is destroyed; Destroy takes effect at the end
        // of the frame either way.
        SingletonMonoBehaviour<DataManager>.Instance.ShowInter();
        Destroy(obj);
    }

    /// <summary>
    /// Opens the share confirmation under "FadeBlack" and locks the window that holds this button.
    /// The copy starts at zero scale, so it stays invisible until its scale is changed. Unlike
    /// QuestShowBtn, this sets b_timestop to false.
    /// </summary>
    public void LibShareBtn()
    {
        GameObject obj = Instantiate(TweConfirmWin, Vector3.zero, Quaternion.identity) as GameObject;
        Tools.setPapa(obj, GameObject.Find("FadeBlack"));
        Tools.setLocalPosition(obj, TweConfirmWin.GetComponent<RectTransform>().localPosition);
        Tools.setLocalScale(obj, Vector3.zero);
        obj.name = "ConfirmMenu";
        // The siblings of this button (children of its parent) are handled in two passes: first
        // every Button is disabled, then every Image is tinted.
        foreach (Transform t in transform.parent.transform)
        {
            if (t.GetComponent<Button>() != null)
            {
                t.GetComponent<Button>().interactable = false;
            }
        }
        foreach (Transform t in transform.parent.transform)
        {
            if (t.GetComponent<Image>() != null)
            {
                // (0.5, 0.5, 0.5, 1) is the same value as Color.gray, so these siblings match the
                // parent and "ZoomAka" below.
                t.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
        }
        transform.parent.transform.GetComponent<Image>().color = Color.gray;
        // "ZoomAka" must exist and be active in the scene, or this line throws before the room
        // buttons and touch mode are changed.
        GameObject.Find("ZoomAka").GetComponent<Image>().color = Color.gray;
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
        SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;
    }

    /// <summary>
    /// Forwards to ReviewBtn, so this button opens the store page and starts the NOBtn watcher.
    /// </summary>
    public void RomShareBtn()
    {
        ReviewBtn();
    }

    /// <summary>
    /// The branch depends on the GameObject's name in the scene: "SHARE", "TwiBtn" and "LINEBtn"
    /// share (b_twitter true for Twitter, false for LINE), and any other name opens the store
    /// review page. Renaming one of these buttons changes what it does.
    /// </summary>
    public void ShareBtn(bool b_twitter)
    {
        if (gameObject.name == "SHARE" || gameObject.name == "TwiBtn" || gameObject.name == "LINEBtn")
        {
            SharePrepare(b_twitter);
        }
        else
        {
            ReviewBtn();
        }
    }

    /// <summary>
    /// Gathers level, character and happy flag, then uses them to pick a share picture and a
    /// caption index. In RoomScene the values come from DataManager; in any other scene they come
    /// from LibraryManager. The picture arrays always come from LibraryManager, whichever scene is
    /// active.
    /// </summary>
    void SharePrepare(bool b_twitter)
    {
        int i_lv = 0;
        int i_chara = 0;
        bool b_happy = false;
        Sprite[] st = null;
        Sprite s_pict = null;
        int stringNo = 0;
        // Application.loadedLevelName is the name of the scene that is loaded now.
        if(Application.loadedLevelName == "RoomScene")
        {
            i_lv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
            i_chara = SingletonMonoBehaviour<DataManager>.Instance.i_chara;
            b_happy = SingletonMonoBehaviour<DataManager>.Instance.b_happy;
        }
        else
        {
            i_lv = SingletonMonoBehaviour<LibraryManager>.Instance.i_level;
            // Library levels above 14 are shifted down by 3 to line up with the room numbering;
            // for example, library level 15 becomes 12, 17 becomes 14, and 14 is kept as it is.
            if (i_lv > 14)
            {
                i_lv -= 3;
            }
            i_chara = SingletonMonoBehaviour<LibraryManager>.Instance.i_chara;
            b_happy = SingletonMonoBehaviour<LibraryManager>.Instance.b_happy;
        }
        // Each character 0 to 3 has its own sprite array. Any other value leaves st null.
        switch(i_chara)
        {
            case 0:
                st = SingletonMonoBehaviour<LibraryManager>.Instance.As_Twe_c;
                break;
            case 1:
                st = SingletonMonoBehaviour<LibraryManager>.Instance.As_Twe_y;
                break;
            case 2:
                st = SingletonMonoBehaviour<LibraryManager>.Instance.As_Twe_x;
                break;
            case 3:
                st = SingletonMonoBehaviour<LibraryManager>.Instance.As_Twe_r;
                break;
            default:
                break;

        }
        // Picks the share picture by level. Levels 0–7 map straight to an index (level 3 → st[3]).
        // Levels 8–11 and the non-happy branch from 12 subtract 8 (level 10 → st[2], level 14 →
        // st[6]). Happy levels from 12 subtract 5 (level 12 → st[7], level 14 → st[9]). If i_chara
        // is outside 0–3, st stays null and indexing throws.
        if (i_lv < 8)
        {
            s_pict = st[i_lv];
        }
        else if (11 < i_lv)
        {
            if (b_happy)
            {
                s_pict = st[i_lv - 5];
            }
            else
            {
                s_pict = st[i_lv - 8];
            }
        }
        else
        {
            s_pict = st[i_lv - 8];
        }

        // stringNo indexes LibraryManager.Ast_AkaName through makeTweetStr. Characters 0 and 1 add
        // no offset, character 2 adds 10 and character 3 adds 20. From level 12, characters 1 to 3
        // add 3 more when b_happy is false. Examples: character 2 at level 13, happy, gives 23;
        // not happy, it gives 26. Character 0 never adds the 3.
        switch(i_chara)
        {
            case 0:
                stringNo = i_lv;
                break;
            case 1:
                if (i_lv < 12)
                {
                    stringNo = i_lv;
                }
                else
                {
                    stringNo = i_lv;
                    if (!b_happy)
                    {
                        stringNo = i_lv + 3;
                    }
                }
                break;
            case 2:
                if (i_lv < 12)
                {
                    stringNo = i_lv +10;
                }
                else
                {
                    stringNo = i_lv + 10;
                    if (!b_happy)
                    {
                        stringNo = i_lv + 10 + 3;
                    }
                }
                break;
            case 3:
                if (i_lv < 12)
                {
                    stringNo = i_lv + 20;
                }
                else
                {
                    stringNo = i_lv + 20;
                    if (!b_happy)
                    {
                        stringNo = i_lv + 20 + 3;
                    }
                }
                break;
            default:
                break;

        }
        Debug.Log(s_pict);
        // The coroutine receives the chosen sprite, the caption index and the choice of service.
        StartCoroutine(Tweet(s_pict, stringNo, b_twitter));
    }

    /// <summary>
    /// Locks this window, then posts. For Twitter, the sprite's texture is first written as
    /// tweet.png under persistentDataPath, and the post carries a caption and that image. For LINE,
    /// the post is text only. After posting, LINE closes the window and resets the room state at
    /// once, while Twitter waits 0.5 seconds and unlocks the window. Both paths set
    /// EventManager.b_share.
    /// </summary>
    IEnumerator Tweet(Sprite sp, int nameNo, bool b_twitter)
    {
        foreach (Transform t in transform.parent.transform)
        {
            if (t.GetComponent<Button>() != null)
            {
                t.GetComponent<Button>().interactable = false;
            }
        }
        foreach (Transform t in transform.parent.transform)
        {
            if (t.GetComponent<Image>() != null)
            {
                t.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
        }
        // Unlike LibShareBtn, the parent here is tinted with an explicit (0.5, 0.5, 0.5, 1), which
        // has the same value as Color.gray.
        transform.parent.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        if (b_twitter)
        {
            string imagePath = string.Empty;

            // Sprite.texture is the whole texture the sprite uses (a full atlas if the sprite is
            // packed), and EncodeToPNG needs that texture to be readable.
            Texture2D tex = sp.texture;
            // The 0.2 second pauses split reading, encoding and writing across separate frames.
            yield return new WaitForSeconds(0.2f);
            byte[] bytes = tex.EncodeToPNG();
            yield return new WaitForSeconds(0.2f);
            // The same file name is used every time, so each share overwrites the image from the
            // previous one.
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/tweet.png", bytes);
            imagePath = Application.persistentDataPath + "/tweet.png";
            yield return new WaitForSeconds(0.2f);
            // A small activity indicator is shown while the loop below waits for the file.
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);

            Handheld.StartActivityIndicator();

            long filesize = 0;
            // Checks the file length once per frame and leaves the loop only when it is greater
            // than zero; there is no timeout.
            while (filesize == 0)
            {
                yield return null;

                System.IO.FileInfo fi = new System.IO.FileInfo(imagePath);

                if (fi != null)
                {
                    filesize = fi.Length;
                }
            }

            Handheld.StopActivityIndicator();
        }
        else
        {
            // For LINE, b_tweet is set here before posting; for Twitter, it is set only on
            // Android, inside the branch below.
            SingletonMonoBehaviour<DataManager>.Instance.b_tweet = true;
        }
        string str_line = "＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n┌(┌๑´o`๑)┐\n【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】\nダウンロードURL #垢プリ";
        // For Twitter, the message text is the caption from makeTweetStr plus a site line, and the
        // second argument is the store link for the current platform with the hashtag. The third
        // argument is the PNG written above.
        if (b_twitter)
        {
            str_line = "＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n┌(┌๑´o`๑)┐\n【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】\nダウンロードURL #垢プリ";
            if (Application.platform == RuntimePlatform.Android)
            {
                SingletonMonoBehaviour<DataManager>.Instance.b_tweet = true;
                str_line = "https://play.google.com/store/apps/details?id=com.example.app #垢プリ";
            }
            else
            {
                str_line = "https://itunes.apple.com/jp/app/id0000000000?l=ja&ls=1&mt=8 #垢プリ";
            }
            SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, makeTweetStr(nameNo) + "\n【垢のプリンス〜恋の人体錬成〜】http://studio-site.example/\n", str_line, Application.persistentDataPath + "/tweet.png");
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // The Android LINE text uses %0D%0A for line breaks where the other platform uses
                // \n; both end with the store link for their platform.
                str_line = "＿人人人人人人人人人＿%0D%0A＞どうも、きみの垢です＜%0D%0A￣Y^Y^Y^ Y^Y^Y^ Y^￣%0D%0A┌(┌๑´o`๑)┐%0D%0A【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】%0D%0A https://play.google.com/store/apps/details?id=com.example.app #垢プリ";
            }
            else
            {
                str_line = "＿人人人人人人人人人＿\n＞どうも、きみの垢です＜\n￣Y^Y^Y^ Y^Y^Y^ Y^￣\n┌(┌๑´o`๑)┐\n【垢と恋愛】垢のプリンス～恋の人体錬成～【育成ゲーム】\n https://itunes.apple.com/jp/app/id0000000000?l=ja&ls=1&mt=8 #垢プリ";
            }
            SocialConnector.PostMessage(SocialConnector.ServiceType.Line, str_line, string.Empty, string.Empty);
        }
        // One frame passes after posting before the UI is restored or torn down.
        yield return null;

        // The LINE path ends here. Outside RoomScene it unlocks and whitens the "zoom" panel, this
        // window and "ZoomAka". It then resets the touch mode, the room buttons and b_timestop,
        // and destroys the window.
        if (!b_twitter)
        {
            SingletonMonoBehaviour<EventManager>.Instance.b_share = true;
            if (Application.loadedLevelName != "RoomScene")
            {
                Debug.Log(123123123123L);
                GameObject zoom = GameObject.Find("zoom");
                foreach (Transform t in zoom.transform)
                {
                    if (t.GetComponent<Button>() != null)
                    {
                        t.GetComponent<Button>().interactable = true;
                    }
                }
                foreach (Transform t in zoom.transform)
                {
                    if (t.GetComponent<Image>() != null)
                    {
                        t.GetComponent<Image>().color = Color.white;
                    }
                }
                transform.parent.transform.GetComponent<Image>().color = Color.white;
                GameObject.Find("ZoomAka").GetComponent<Image>().color = Color.white;
                zoom.GetComponent<Image>().color = Color.white;
            }
            SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
            SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
            SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;
            // Destroy only takes effect at the end of the frame, so BlackOFF below still runs
            // before yield break ends the coroutine.
            Destroy(this.gameObject.transform.parent.gameObject);
            SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
            yield break;
        }

        // The Twitter path keeps the window open: after 0.5 seconds its siblings and parent turn
        // white and their buttons are enabled again.
        yield return new WaitForSeconds(0.5f);

        foreach (Transform t in transform.parent.transform)
        {
            if (t.GetComponent<Image>() != null)
            {
                t.GetComponent<Image>().color = Color.white;
            }
        }
        transform.parent.GetComponent<Image>().color = Color.white;
        foreach (Transform t in transform.parent.transform)
        {
            if (t.GetComponent<Button>() != null)
            {
                t.GetComponent<Button>().interactable = true;
            }
        }
        SingletonMonoBehaviour<EventManager>.Instance.b_share = true;
    }

    /// <summary>
    /// i_name must be a valid index into Ast_AkaName; for example, stringNo 23 from SharePrepare
    /// inserts element 23 into the caption.
    /// </summary>
    string makeTweetStr(int i_name)
    {
        return "【私の垢を見よ】うちの垢太郎が「" + SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName[i_name] + "」になったよ！！";
    }

    /// <summary>
    /// Opens the store page for the platform cached in b_android, starts the watcher that changes
    /// "NOBtn", and sets DataManager.b_review.
    /// </summary>
    public void ReviewBtn()
    {
        string url = string.Empty;
        if (b_android)
        {
            url = "https://play.google.com/store/apps/details?id=com.example.app";
        }
        else
        {
            url = "https://itunes.apple.com/jp/app/id0000000000?l=ja&ls=1&mt=8";
        }
        Application.OpenURL(url);
        StartCoroutine(ie_ReviewNoBtnChange());
        SingletonMonoBehaviour<DataManager>.Instance.b_review = true;
    }

    /// <summary>
    /// Waits for EventManager.b_background to become true (the app leaves the foreground), lets one
    /// frame pass, then waits for it to become false again. Only then does it change NOBtn's
    /// sprite. If the app never goes to the background, the coroutine waits until this object is
    /// destroyed.
    /// </summary>
    IEnumerator ie_ReviewNoBtnChange()
    {
        while(true)
        {
            if(SingletonMonoBehaviour<EventManager>.Instance.b_background)
            {
                break;
            }
            yield return null;
        }
        yield return null;
        while (true)
        {
            if (!SingletonMonoBehaviour<EventManager>.Instance.b_background)
            {
                break;
            }
            yield return null;
        }
        // "NOBtn" must be active when the app returns; Tools.SpriteResize then gets s_BtnRevClose.
        Tools.SpriteResize(GameObject.Find("NOBtn"), s_BtnRevClose);
    }

    /// <summary>
    /// Sets b_replay before the fade starts, so the novel scene and SkipBtn and the Answer methods
    /// see replay mode. Disabling the button keeps a second tap from starting another fade.
    /// </summary>
    public void ReplayBtn()
    {
        SingletonMonoBehaviour<DataManager>.Instance.b_replay = true;
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("NovelScene", 1f, false);
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
        GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Stops the flash, then picks a target. In replay mode it clears the LibraryManager selection
    /// and b_replay and returns to LibAkatarou. With no character chosen (i_chara == -1) or during
    /// the tutorial it goes to TutrialScene. Otherwise it goes to RoomScene. b_novelStop is cleared
    /// in every branch; b_timestop is cleared only on the way to the room.
    /// </summary>
    public void SkipBtn()
    {
        SingletonMonoBehaviour<FadeManager>.Instance.FlashStop();
        if (SingletonMonoBehaviour<DataManager>.Instance.b_replay == true)
        {
            // The selection is reset to level 0, character 0, index 0 and not happy, so the next
            // LibraryManager read starts from zero.
            SingletonMonoBehaviour<LibraryManager>.Instance.i_level = 0;
            SingletonMonoBehaviour<LibraryManager>.Instance.i_chara = 0;
            SingletonMonoBehaviour<LibraryManager>.Instance.i_index = 0;
            SingletonMonoBehaviour<LibraryManager>.Instance.b_happy = false;
            SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
            SingletonMonoBehaviour<DataManager>.Instance.b_replay = false;

            SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LibAkatarou", 1f, true);
        }
        else
        {
            if (SingletonMonoBehaviour<DataManager>.Instance.i_chara == -1 || SingletonMonoBehaviour<DataManager>.Instance.b_tutrial)
            {
                SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
                SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("TutrialScene", 1f, true);
            }
            else
            {
                SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;
                SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
                SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("RoomScene", 1f, true);
            }
        }
    }

    /// <summary>
    /// Disables itself first, so a double tap during the one second fade cannot queue a second
    /// scene change.
    /// </summary>
    public void LibMenuBackBtn()
    {
        gameObject.GetComponent<Button>().interactable = false;
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LibMenuScene", 1f, true);
    }

    /// <summary>
    /// Hides the room buttons and fades to LibAkatarou; unlike LibGohBtn and LibUseBtn, it does not
    /// call stopEsaBirth.
    /// </summary>
    public void LibAkaBtn()

    {
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LibAkatarou", 1f, true);
    }

    /// <summary>
    /// Stops the EventManager spawner with stopEsaBirth, hides the room buttons and resets the
    /// touch mode before fading to LibGohoubi.
    /// </summary>
    public void LibGohBtn()
    {
        SingletonMonoBehaviour<EventManager>.Instance.stopEsaBirth();
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();

        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LibGohoubi", 1f, true);
    }

    /// <summary>
    /// Same as LibGohBtn except that the touch mode is left unchanged; the target is LibUsemono.
    /// </summary>
    public void LibUseBtn()
    {
        SingletonMonoBehaviour<EventManager>.Instance.stopEsaBirth();
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);

        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LibUsemono", 1f, true);
    }

    /// <summary>
    /// Disables itself before the fade to LvMenuScene, for the same double-tap reason as
    /// LibMenuBackBtn.
    /// </summary>
    public void LvMenuBackBtn()
    {
        gameObject.GetComponent<Button>().interactable = false;
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LvMenuScene", 1f, true);
    }

    /// <summary>
    /// This and the next two handlers only hide the room buttons and fade to one Lv scene each.
    /// </summary>
    public void LvEsaKBtn()
    {
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LvFoodKind", 1f, true);
    }

    public void LvEsaSBtn()
    {
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LvFoodSize", 1f, true);
    }

    public void LvExeKBtn()
    {
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LvExercise", 1f, true);
    }

    /// <summary>
    /// DataManager.i_select picks the item in Ai_ExeKVal, Ab_Exercise and Ast_ExeName alike. For
    /// example, with i_point 500 and a price of 120 the balance becomes 380. The purchase is
    /// marked, and ie_LvExeK turns the window into a confirmation.
    /// </summary>
    public void LvExeKBuyBtn()
    {
        SingletonMonoBehaviour<DataManager>.Instance.i_point -= SingletonMonoBehaviour<DataManager>.Instance.Ai_ExeKVal[SingletonMonoBehaviour<DataManager>.Instance.i_select];
        SingletonMonoBehaviour<DataManager>.Instance.Ab_Exercise[SingletonMonoBehaviour<DataManager>.Instance.i_select] = true;
        StartCoroutine(ie_LvExeK());
    }

    /// <summary>
    /// Turns the purchase window into a "bought" message. It whitens "Esa", hides "WinCloseBtn" and
    /// "ExeKBuyBtn", removes "Weight" and "Price", then moves and restyles "Name". After a sound
    /// plays it waits for a press, restores the room and destroys every object tagged "ZoomObj".
    /// Each of these names must exist, or the first missing Find throws.
    /// </summary>
    IEnumerator ie_LvExeK()
    {
        GameObject.Find("Esa").GetComponent<Image>().color = Color.white;
        GameObject.Find("WinCloseBtn").GetComponent<Image>().enabled = false;
        GameObject.Find("ExeKBuyBtn").GetComponent<Image>().enabled = false;
        Destroy(GameObject.Find("Weight"));
        Destroy(GameObject.Find("Price"));
        // Adding to localPosition moves "Name" 70 units down from where it is now, so the move is
        // relative and would repeat on every run if the window survived.
        GameObject.Find("Name").GetComponent<RectTransform>().localPosition += new Vector3(0, -70, 0);
        // The message is built from Ast_ExeName at the same i_select index that was charged.
        GameObject.Find("Name").GetComponent<Text>().text = "「"+SingletonMonoBehaviour<DataManager>.Instance.Ast_ExeName[SingletonMonoBehaviour<DataManager>.Instance.i_select]+"」を購入しました！";
        GameObject.Find("Name").GetComponent<Text>().fontSize = 30;
        GameObject.Find("Name").GetComponent<Text>().color = Color.black;

        SingletonMonoBehaviour<DataManager>.Instance.Ab_Exercise[SingletonMonoBehaviour<DataManager>.Instance.i_select] = true;
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(24);
        // A press is enough to continue; unlike the help talk, this does not wait for the release.
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            yield return null;
        }
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
        SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();

        // Every object tagged "ZoomObj" is destroyed, including this window.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("ZoomObj");
        for(int i =0;i< objs.Length;i++)
        {
            Object.Destroy(objs[i]);
        }
    }

    /// <summary>
    /// Charges Ai_EsaKVal[i_select], marks Ab_Esa[i_select] as owned and closes the ZoomObj window
    /// right away, with no confirmation step. Destroy is deferred to the end of the frame, so the
    /// lines after the loop still run.
    /// </summary>
    public void LvEsaKBuyBtn()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("ZoomObj");
        for (int i = 0; i < objs.Length; i++)
        {
            Object.Destroy(objs[i]);
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(24);
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
        SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
        SingletonMonoBehaviour<DataManager>.Instance.i_point -= SingletonMonoBehaviour<DataManager>.Instance.Ai_EsaKVal[SingletonMonoBehaviour<DataManager>.Instance.i_select];
        SingletonMonoBehaviour<DataManager>.Instance.Ab_Esa[SingletonMonoBehaviour<DataManager>.Instance.i_select] = true;
    }
    /// <summary>
    /// Charges Ai_EsaVVal[i_select], then raises i_ESAVLV and i_MAXESA by one each instead of
    /// setting an owned flag.
    /// </summary>
    public void LvEsaVBuyBtn()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("ZoomObj");
        for (int i = 0; i < objs.Length; i++)
        {
            Object.Destroy(objs[i]);
        }
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(24);
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
        SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
        SingletonMonoBehaviour<DataManager>.Instance.i_point -= SingletonMonoBehaviour<DataManager>.Instance.Ai_EsaVVal[SingletonMonoBehaviour<DataManager>.Instance.i_select];
        SingletonMonoBehaviour<DataManager>.Instance.i_ESAVLV++;
        SingletonMonoBehaviour<DataManager>.Instance.i_MAXESA++;
    }

    //-------------
    public void AnswerA()
    {
        // Handles the first answer of a novel choice. Level and character come from LibraryManager
        // in replay mode and from DataManager otherwise. The switch sets i_EndNo on TalkBack's
        // NovelTextCtrl and may change the b_answer flags. The novel then resumes through
        // TriggerAction, and the "question" object is destroyed.
        GameObject tb = GameObject.Find("TalkBack");
        int i_level = 0;
        int i_chara = 0;
        if (SingletonMonoBehaviour<DataManager>.Instance.b_replay == true)
        {
            i_level = SingletonMonoBehaviour<LibraryManager>.Instance.i_level;
            i_chara = SingletonMonoBehaviour<LibraryManager>.Instance.i_chara;
        }
        else
        {
            i_level = SingletonMonoBehaviour<DataManager>.Instance.i_level;
            i_chara = SingletonMonoBehaviour<DataManager>.Instance.i_chara;
        }
        // The five answer flags are saved here so that, in replay mode, they can be written back
        // after the switch.
        bool b_hikidasi = SingletonMonoBehaviour<DataManager>.Instance.b_answer1;
        bool b_purin = SingletonMonoBehaviour<DataManager>.Instance.b_answer2;
        bool b_study = SingletonMonoBehaviour<DataManager>.Instance.b_answer3;
        bool b_crab = SingletonMonoBehaviour<DataManager>.Instance.b_answer4;
        bool b_fighting = SingletonMonoBehaviour<DataManager>.Instance.b_answer5;
        // Only some character and level pairs set anything; all others fall through with no
        // changes. Example: character 2 at level 11 sets b_answer4 false, b_answer5 true and
        // i_EndNo 24.
        switch (i_chara)
        {
            case 0:
                switch (i_level)
                {

                    case 2:
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 13;
                        break;
                    case 4:
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 15;
                        break;
                    case 7:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer1 = true;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer2 = false;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer3 = false;
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 17;
                        break;
                    default:
                        break;
                }
                break;
            case 1:
                switch (i_level)
                {

                    case 9:
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 19;
                        break;
                    case 11:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = false;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = true;
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 23;
                        break;
                    default:
                        break;
                }
                break;
            case 2:
                switch (i_level)
                {

                    case 9:
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 19;
                        break;
                    case 11:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = false;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = true;
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 24;
                        break;
                    default:
                        break;
                }
                break;
            case 3:
                switch (i_level)
                {

                    case 9:
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 19;
                        break;
                    case 11:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = false;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = true;
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 21;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;

        }
        // In replay mode the saved flags are written back, so choices made during a replay never
        // change the saved answers, while i_EndNo keeps its new value.
        if (SingletonMonoBehaviour<DataManager>.Instance.b_replay == true)
        {
            SingletonMonoBehaviour<DataManager>.Instance.b_answer1 = b_hikidasi;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer2 = b_purin;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer3 = b_study;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = b_crab;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = b_fighting;
        }

        // b_novelStop is cleared before TriggerAction, so the talk can move on from the values set
        // above.
        SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
        tb.GetComponent<NovelTextCtrl>().TriggerAction();
        Destroy(GameObject.Find("question"));
    }
    public void AnswerB()
    {
        // Same shape as AnswerA, but it mostly sets touchCounter instead of i_EndNo. Example:
        // character 2 at level 9 jumps to 18 where the other characters use 19; character 0 at
        // level 7 also sets i_EndNo 22.
        GameObject tb = GameObject.Find("TalkBack");
        int i_level = 0;
        int i_chara = 0;
        if (SingletonMonoBehaviour<DataManager>.Instance.b_replay == true)
        {
            i_level = SingletonMonoBehaviour<LibraryManager>.Instance.i_level;
            i_chara = SingletonMonoBehaviour<LibraryManager>.Instance.i_chara;
        }
        else
        {
            i_level = SingletonMonoBehaviour<DataManager>.Instance.i_level;
            i_chara = SingletonMonoBehaviour<DataManager>.Instance.i_chara;
        }
        // As in AnswerA, the flags are saved for the replay restore below.
        bool b_hikidasi = SingletonMonoBehaviour<DataManager>.Instance.b_answer1;
        bool b_purin = SingletonMonoBehaviour<DataManager>.Instance.b_answer2;
        bool b_study = SingletonMonoBehaviour<DataManager>.Instance.b_answer3;
        bool b_crab = SingletonMonoBehaviour<DataManager>.Instance.b_answer4;
        bool b_fighting = SingletonMonoBehaviour<DataManager>.Instance.b_answer5;
        switch (i_chara)
        {
            case 0:
                switch (i_level)
                {
                    case 2:
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 13;
                        break;
                    case 4:
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 15;
                        break;
                    case 7:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer1 = false;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer2 = true;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer3 = false;
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 17;
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 22;
                        break;
                    default:
                        break;
                }
                break;
            case 1:
                switch (i_level)
                {
                    case 9:
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 19;
                        break;
                    case 11:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = true;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = false;
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 23;
                        break;
                    default:
                        break;
                }
                break;
            case 2:
                switch (i_level)
                {

                    case 9:
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 18;
                        break;
                    case 11:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = true;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = false;
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 24;
                        break;
                    default:
                        break;
                }
                break;
            case 3:
                switch (i_level)
                {
                    case 9:
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 19;
                        break;
                    case 11:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = true;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = false;
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 21;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;

        }
        // In replay mode the saved flags replace the values set in the switch, leaving only
        // touchCounter and i_EndNo changed.
        if (SingletonMonoBehaviour<DataManager>.Instance.b_replay == true)
        {
            SingletonMonoBehaviour<DataManager>.Instance.b_answer1 = b_hikidasi;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer2 = b_purin;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer3 = b_study;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = b_crab;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = b_fighting;
        }

        SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
        tb.GetComponent<NovelTextCtrl>().TriggerAction();
        Destroy(GameObject.Find("question"));
    }
    public void AnswerC()
    {
        // Third answer, handled only for character 0; for other characters it only resumes the
        // talk. At level 2 it clears b_answer1 and at level 4 b_answer2, jumping to 13 or 15. At
        // level 7 it sets b_answer3 alone, with touchCounter 23 and i_EndNo 27.
        GameObject tb = GameObject.Find("TalkBack");
        int i_level = 0;
        int i_chara = 0;
        if (SingletonMonoBehaviour<DataManager>.Instance.b_replay == true)
        {
            i_level = SingletonMonoBehaviour<LibraryManager>.Instance.i_level;
            i_chara = SingletonMonoBehaviour<LibraryManager>.Instance.i_chara;
        }
        else
        {
            i_level = SingletonMonoBehaviour<DataManager>.Instance.i_level;
            i_chara = SingletonMonoBehaviour<DataManager>.Instance.i_chara;
        }
        // These saved values let replay mode undo the flag changes made in the switch.
        bool b_hikidasi = SingletonMonoBehaviour<DataManager>.Instance.b_answer1;
        bool b_purin = SingletonMonoBehaviour<DataManager>.Instance.b_answer2;
        bool b_study = SingletonMonoBehaviour<DataManager>.Instance.b_answer3;
        bool b_crab = SingletonMonoBehaviour<DataManager>.Instance.b_answer4;
        bool b_fighting = SingletonMonoBehaviour<DataManager>.Instance.b_answer5;
        switch (i_chara)
        {
            case 0:
                switch (i_level)
                {
                    case 2:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer1 = false;
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 13;
                        break;
                    case 4:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer2 = false;
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 15;
                        break;
                    case 7:
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer1 = false;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer2 = false;
                        SingletonMonoBehaviour<DataManager>.Instance.b_answer3 = true;
                        tb.GetComponent<NovelTextCtrl>().touchCounter = 23;
                        tb.GetComponent<NovelTextCtrl>().i_EndNo = 27;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        // In replay mode the flags get their saved values back, as in AnswerA and AnswerB.
        if (SingletonMonoBehaviour<DataManager>.Instance.b_replay == true)
        {
            SingletonMonoBehaviour<DataManager>.Instance.b_answer1 = b_hikidasi;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer2 = b_purin;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer3 = b_study;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer4 = b_crab;
            SingletonMonoBehaviour<DataManager>.Instance.b_answer5 = b_fighting;
        }

        // Resumes the novel with the new counters, then removes the choice window by name.
        SingletonMonoBehaviour<DataManager>.Instance.b_novelStop = false;
        tb.GetComponent<NovelTextCtrl>().TriggerAction();
        Destroy(GameObject.Find("question"));
    }
    //--------
    public void PointOn()
    {
        // Plays sound 0 and makes this button the EventSystem's selected object when the pointer
        // enters it.
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(0);
        GetComponent<Button>().Select();
    }
    public void PointExit()
    {
        // When the pointer leaves, selection goes back to the object named "SelectBtn", which must
        // exist and carry a Button.
        GameObject.Find("SelectBtn").GetComponent<Button>().Select();
    }
    // Update is called once per frame
    void Update () {

    }
}
