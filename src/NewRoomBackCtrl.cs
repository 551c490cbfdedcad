/*
 * Builds the room scene and then runs its event logic for as long as the scene is live. Start
 * shows the banner, scatters yellow markers, and picks the room sprite and name text from
 * DataManager's level and chara. It then resets event flags, saves, and takes one of several entry
 * paths (exercise, already crashed, fever or haisuiko). Every path ends in startCheck. The
 * ie_EventChecker loop spreads its checks over many frames and waits on the helper coroutines.
 * They share the b_return flag, so an earlier check can suppress later ones in the same pass, and
 * the b_crashed latch decides whether the crashed check runs. Update mirrors AdfuriManager's att
 * text, and pausing the app credits pending consumable purchases when a shop menu is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NewRoomBackCtrl : MonoBehaviour
{

    /// <summary>
    /// Room backgrounds, one sprite per two levels; Start indexes up to 6, so levels 12–13 need at
    /// least seven entries.
    /// </summary>
    public Sprite[] As_room;

    /// <summary>
    /// Prefab cloned once per DataManager.i_showUse in Start.
    /// </summary>
    public GameObject g_usemono;
    public GameObject g_fadeimage;
    private GameObject g_fade;
    /// <summary>
    /// ADFURI object, found once in Start and written every Update.
    /// </summary>
    private GameObject adfu;

    bool b_logb;
    /// <summary>
    /// Local latch that is set once this controller has triggered or seen a crash. It keeps
    /// ie_CrashedCheck from running again, and ie_CrashCheck clears it whenever
    /// EventManager.b_cra100 is false.
    /// </summary>
    bool b_crashed;
    /// <summary>
    /// Per-pass flag in ie_EventChecker. Once any check sets it, the later checks guarded by
    /// !b_return are skipped until the next pass resets it.
    /// </summary>
    public bool b_return;

    private void Start()
    {
        // Forces a full garbage collection before the scene builds its objects.
        System.GC.Collect();
        SingletonMonoBehaviour<UIManager>.Instance.BannerPosRoom();
        SingletonMonoBehaviour<UIManager>.Instance.BannerShow();

        adfu = GameObject.Find("ADFURI");

        SingletonMonoBehaviour<DataManager>.Instance.b_timestop = false;

        // Runs before the b_FirstTime tests below, which read DataManager's first-time state.
        SingletonMonoBehaviour<DataManager>.Instance.FirstTimeCheck();

        // One marker per i_showUse; zero or a negative count spawns none.
        if (SingletonMonoBehaviour<DataManager>.Instance.i_showUse > 0) {
            for (int i = 0; i < SingletonMonoBehaviour<DataManager>.Instance.i_showUse; i++) {
                GameObject usemono = Instantiate(g_usemono, Vector3.zero, Quaternion.identity) as GameObject;
                usemono.name = "usemono";

                // x is drawn between the TR and BL anchors' x and y between BL's and TR's y, so
                // each marker lands inside the rectangle those two anchors span.
                float posiX = Random.Range(Tools.getPosition(GameObject.Find("TR")).x, Tools.getPosition(GameObject.Find("BL")).x);
                float posiY = Random.Range(Tools.getPosition(GameObject.Find("BL")).y, Tools.getPosition(GameObject.Find("TR")).y);

                Vector3 posi = new Vector3(posiX,posiY,0);
                usemono.GetComponent<Image> ().color = Color.yellow;
                // Reparenting comes before the scale and position calls, so the position is
                // applied locally under BackGround.
                Tools.setPapa(usemono, GameObject.Find("BackGround"));
                Tools.setLocalScale(usemono, Vector3.one);
                Tools.setLocalPosition(usemono, posi);
            }
        }

        // The login feeding event starts only on a first-time entry with no crash timer running
        // (i_TimeCrad at or below 0).
        if (SingletonMonoBehaviour<DataManager>.Instance.b_FirstTime && SingletonMonoBehaviour<DataManager>.Instance.i_TimeCrad <= 0)
        {
            SingletonMonoBehaviour<EventManager>.Instance.LoginEsaBirth();
        }

        // An interstitial is shown on re-entry when no exercise or level tweet is pending, or, in
        // the next branch, on a first-time entry before b_roomin was set.
        if (SingletonMonoBehaviour<DataManager>.Instance.b_roomin&&!SingletonMonoBehaviour<DataManager>.Instance.b_exercise && !SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet)
        {
            SingletonMonoBehaviour<DataManager>.Instance.ShowInter();
        }

        if (!SingletonMonoBehaviour<DataManager>.Instance.b_roomin && SingletonMonoBehaviour<DataManager>.Instance.b_FirstTime)
        {
            SingletonMonoBehaviour<DataManager>.Instance.ShowInter();
        }

        // Set only after both interstitial checks, so the second check applies only while b_roomin
        // is still false.
        SingletonMonoBehaviour<DataManager>.Instance.b_roomin = true;



        // Sprite index is i_level / 2 for levels 0–13, e.g. level 5 gives As_room[2]; any other
        // level keeps the current sprite.
        switch (SingletonMonoBehaviour<DataManager>.Instance.i_level)
        {
            case 0:
            case 1:
                GetComponent<Image>().sprite = As_room[0];
                break;
            case 2:
            case 3:
                GetComponent<Image>().sprite = As_room[1];
                break;
            case 4:
            case 5:
                GetComponent<Image>().sprite = As_room[2];
                break;
            case 6:
            case 7:
                GetComponent<Image>().sprite = As_room[3];
                break;
            case 8:
            case 9:
                GetComponent<Image>().sprite = As_room[4];
                break;
            case 10:
            case 11:
                GetComponent<Image>().sprite = As_room[5];
                break;
            case 12:
            case 13:
                GetComponent<Image>().sprite = As_room[6];
                break;
            default:
                break;
        }


        // Displays the level 1-based: i_level 0 shows "Lv1".
        GameObject.Find("NameTag").GetComponent<Text>().text = "Lv" + (SingletonMonoBehaviour<DataManager>.Instance.i_level+1);



        Text nameTxt = GameObject.Find("NameTxt").GetComponent<Text>();

        // Ast_AkaName index is i_level plus an offset of 0, 10 or 20 for chara 1, 2 or 3. From
        // level 11 up, 3 more is added when b_happy is false. Example: chara 2, level 12, not
        // happy gives 12+10+3 = 25. Chara 0 uses i_level with no offset at any level, and other
        // chara values leave the text unchanged.
        switch (SingletonMonoBehaviour<DataManager>.Instance.i_chara) {
            case 0:
                nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level];
                break;
            case 1:
                if (SingletonMonoBehaviour<DataManager>.Instance.i_level < 11) {
                    nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level];
                } else {
                    if (SingletonMonoBehaviour<DataManager>.Instance.b_happy) {
                        nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level]; 
                    } else {
                        nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level + 3];

                    }
                }
                break;
            case 2:
                if (SingletonMonoBehaviour<DataManager>.Instance.i_level < 11) {
                    nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level+10];
                } else {
                    if (SingletonMonoBehaviour<DataManager>.Instance.b_happy) {
                        nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level+10]; 
                    } else {
                        nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level+10 + 3];

                    }
                }
                break;
            case 3:
                if (SingletonMonoBehaviour<DataManager>.Instance.i_level < 11) {
                    nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level+20];
                } else {
                    if (SingletonMonoBehaviour<DataManager>.Instance.b_happy) {
                        nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level+20]; 
                    } else {
                        nameTxt.text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_AkaName [SingletonMonoBehaviour<DataManager>.Instance.i_level+20 + 3];

                    }
                }
                break;
            default: break;
        }

        SingletonMonoBehaviour<EventManager>.Instance.b_eating = false;

        SingletonMonoBehaviour<EventManager>.Instance.b_StopAka = false;

        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();

        SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(1);

        // The quest check is skipped while f_exercise is positive or a level tweet is still
        // pending.
        if (SingletonMonoBehaviour<DataManager>.Instance.f_exercise > 0) { } else if (!SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet) { SingletonMonoBehaviour<QuestManager>.Instance.checkQuest(); };

        // EsaReBirth runs before startEsaBirth.
        SingletonMonoBehaviour<EventManager>.Instance.EsaReBirth();
        SingletonMonoBehaviour<EventManager>.Instance.startEsaBirth();

        // Saves after b_roomin and the entry flags above have been changed.
        SingletonMonoBehaviour<DataManager>.Instance.SaveData ();


        // The short gauge animation runs only when some feed remains (f_esaNokori above 0).
        if (SingletonMonoBehaviour<DataManager>.Instance.f_esaNokori > 0) { SingletonMonoBehaviour<UIManager>.Instance.GaugeActionShort (SingletonMonoBehaviour<DataManager>.Instance.f_esaNokori); }

        // Chooses the entry path: exercise plays the long gauge, a running crash timer calls
        // AkaCrashed, and otherwise fever and haisuiko state is handled. Each path calls
        // startCheck, so exactly one event loop is started per Start.
        if (SingletonMonoBehaviour<DataManager>.Instance.b_exercise)
        {
            SingletonMonoBehaviour<UIManager>.Instance.GaugeActionLong();
            startCheck();
        }
        else
        {

            if (SingletonMonoBehaviour<DataManager>.Instance.i_TimeCrad >= 1)
            {
                Debug.Log("already Crashed");
                SingletonMonoBehaviour<EventManager>.Instance.AkaCrashed();
                startCheck();
            }
            else
            {
                // 海水浴中判定
                if (SingletonMonoBehaviour<EventManager>.Instance.b_haisuiko)
                {
                    if (SingletonMonoBehaviour<EventManager>.Instance.b_fever)
                    {
                        // Fever with i_TimeFevd above 12 ends here: the counter is zeroed, any
                        // HAISUIKOU object is destroyed, and FeverEnd runs. Otherwise FeverStart
                        // is called.
                        if (12 < SingletonMonoBehaviour<DataManager>.Instance.i_TimeFevd)
                        {
                            SingletonMonoBehaviour<DataManager>.Instance.i_TimeFevd = 0;
                            if (GameObject.Find("HAISUIKOU") != null)
                            {
                                Destroy(GameObject.Find("HAISUIKOU"));
                            }
                            SingletonMonoBehaviour<EventManager>.Instance.FeverEnd();
                        }
                        else
                        {
                            SingletonMonoBehaviour<EventManager>.Instance.FeverStart();
                        }
                    }
                    else
                    {
                        // Haisuiko without fever flows with argument 2, unless a level tweet is
                        // pending.
                        if (!SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet) { SingletonMonoBehaviour<EventManager>.Instance.FlowHaisuikou(2); }
                    }
                    startCheck();
                }
                else
                {
                    startCheck();
                }
            }
        }


    }

    /// <summary>
    /// Each call starts another independent loop, which is why Start calls it on exactly one path.
    /// </summary>
    private void startCheck()
    {
        StartCoroutine(ie_EventChecker());
    }

    /// <summary>
    /// Endless loop whose checks are separated by yield return null, so one pass spans many frames.
    /// The first five checks (fade, ZoomObj, HAISUIKOU, exercise, HOLLCAKE) each set b_return
    /// independently. The tutorial, level-tweet, haisuikou, level-up, fever, crash and quest steps
    /// run only while it is still clear. The coroutine stops when Unity destroys or deactivates
    /// this component's object.
    /// </summary>
    IEnumerator ie_EventChecker()
    {

        b_return = false;

        while (true)
        {

            // 処理続行用変数初期化
            b_return = false;

            // シーン遷移中の防止・吸い込みチェック
            if (SingletonMonoBehaviour<FadeManager>.Instance.b_fadeScene) {
                b_return = true;
            }

            yield return null;

            // １回のオブジェクトタップ判定
            if (GameObject.FindGameObjectsWithTag("ZoomObj").Length > 0)
            {
                // Zeroes i_ShowAD, the counter that the ad check below compares against 210;
                // several blocking states do the same.
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                b_return = true;
            }

            yield return null;

            // 海水浴判定
            if (GameObject.Find("HAISUIKOU") != null)
            {
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                b_return = true;
            }

            yield return null;

            // 運動判定
            if (SingletonMonoBehaviour<DataManager>.Instance.f_exercise > 0)
            {
                b_return = true;
            }

            yield return null;

            // ホールケーキ展開中判定
            if (GameObject.Find("HOLLCAKE")!=null)
            {
                b_return = true;
            }

            yield return null;

            // 初回時チュートリアル
            if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial && !b_return)
            {
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                SingletonMonoBehaviour<DataManager>.Instance.FirstTimeCheck();
                SingletonMonoBehaviour<DataManager>.Instance.b_FirstTime = true;
                SingletonMonoBehaviour<DataManager>.Instance.b_tutrial = false;
                b_return = true;
            }


            // レベルアップつぶやき有効化確認
            if (!b_return)
            {
                // yield return StartCoroutine waits for the helper to finish. Because helpers can
                // set b_return, their order matters: tweet, then haisuikou, then level-up, then
                // fever.
                yield return StartCoroutine(ie_LvupTweetCheck());
            }


            yield return null;

            // レベルアップ海水浴タイムイベント確認
            if (!b_return)
            {
                yield return StartCoroutine(ie_LvupHaisuikouCheck());
            }


            yield return null;


            // レベルアップチェック
            if (SingletonMonoBehaviour<EventManager>.Instance.b_levelup && !b_return)
            {
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                b_return = true;
            }


            yield return null;


            // 全ての処理
            if (!b_return)
            {
                yield return StartCoroutine(ie_FeverCheck());
            }


            // 一定条件広告チェック
            if (SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD > 210)
            {
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                SingletonMonoBehaviour<DataManager>.Instance.SaveData();
                SingletonMonoBehaviour<DataManager>.Instance.GoodAdShow_PIC();
            }

            float f_weight = 0;


            yield return null;

            // Per-level weight span: level 0 uses Af_AkaWeight[0], higher levels subtract the
            // previous entry. With weights {10, 25} at level 1 the span is 15.
            if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 0)
            {
                f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level];
            }
            else
            {
                f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level] - SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level - 1];
            }


            yield return null;


            yield return null;

            // クラッシュチェック
            if (!b_return && !b_crashed && !SingletonMonoBehaviour<EventManager>.Instance.b_levelup)
            {
                yield return StartCoroutine(ie_CrashedCheck());
            }


            yield return null;

            // クラッシュ前兆チェック
            if (!b_return && !SingletonMonoBehaviour<EventManager>.Instance.b_levelup)
            {
                yield return StartCoroutine(ie_CrashCheck());
            }

            // 前兆処理
            if (SingletonMonoBehaviour<EventManager>.Instance.b_crashed)
            {
                if (SingletonMonoBehaviour<DataManager>.Instance.i_TimeCrad < 3600 && SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash < 1 && SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash != 1)
                {
                    if (GameObject.Find("CrashGauge") != null) {
                        Tools.SpriteResize (GameObject.Find ("CrashGauge"), GameObject.Find ("Akatarou").GetComponent<AkatarouCtrl> ().As_CrashGauge [0]);
                        SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash = 1;
                        SingletonMonoBehaviour<EventManager>.Instance.i_CrashTap = 30;
                        int i_lv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
                        float f_MAX;
                        if (i_lv == 0) {
                            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv);
                        } else {
                            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv) - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv - 1);
                        }
                        // Tap repair share is span × fraction / taps. A span of 100 gives
                        // 100×0.03/30 = 0.1 here, 100×0.05/50 = 0.1 in stage 2 and 100×0.2/70 ≈
                        // 0.286 in stage 3.
                        float f_repear = f_MAX * 0.03f;
                        GameObject.Find("Akatarou").GetComponent<AkatarouCtrl>().f_tap = f_repear / SingletonMonoBehaviour<EventManager>.Instance.i_CrashTap;
                    }
                }
                if (SingletonMonoBehaviour<DataManager>.Instance.i_TimeCrad >= 3600 && SingletonMonoBehaviour<DataManager>.Instance.i_TimeCrad < 21600 && SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash < 2 && SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash != 2)
                {
                    if (GameObject.Find("CrashGauge") != null) {
                        Tools.SpriteResize(GameObject.Find("CrashGauge"), GameObject.Find("Akatarou").GetComponent<AkatarouCtrl>().As_CrashGauge[1]);
                        SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash = 2;
                        SingletonMonoBehaviour<EventManager>.Instance.i_CrashTap = 50;
                        int i_lv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
                        float f_MAX;
                        if (i_lv == 0)
                        {
                            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv);
                        }
                        else
                        {
                            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv) - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv - 1);
                        }
                        float f_repear = f_MAX * 0.05f;
                        GameObject.Find("Akatarou").GetComponent<AkatarouCtrl>().f_tap = f_repear / SingletonMonoBehaviour<EventManager>.Instance.i_CrashTap;
                    }
                }
                if (SingletonMonoBehaviour<DataManager>.Instance.i_TimeCrad >= 21600 && SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash < 3 && SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash != 3)
                {
                    if (GameObject.Find("CrashGauge") != null) {
                        Tools.SpriteResize(GameObject.Find("CrashGauge"), GameObject.Find("Akatarou").GetComponent<AkatarouCtrl>().As_CrashGauge[2]);
                        SingletonMonoBehaviour<EventManager>.Instance.i_StateCrash = 3;
                        SingletonMonoBehaviour<EventManager>.Instance.i_CrashTap = 70;
                        int i_lv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
                        float f_MAX;
                        if (i_lv == 0)
                        {
                            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv);
                        }
                        else
                        {
                            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv) - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(i_lv - 1);
                        }
                        float f_repear = f_MAX * 0.2f;
                        GameObject.Find("Akatarou").GetComponent<AkatarouCtrl>().f_tap = f_repear / SingletonMonoBehaviour<EventManager>.Instance.i_CrashTap;
                    }
                }
            }

            // クエスト判定
            if (!b_return && !SingletonMonoBehaviour<EventManager>.Instance.b_fever && !SingletonMonoBehaviour<EventManager>.Instance.b_crash && !SingletonMonoBehaviour<EventManager>.Instance.b_cra100 && !SingletonMonoBehaviour<EventManager>.Instance.b_LvuptoCrash && SingletonMonoBehaviour<EventManager>.Instance.b_repeared)
            {
                SingletonMonoBehaviour<QuestManager>.Instance.checkQuest();
            }
        }

    }


    /// <summary>
    /// After one frame, it stops the pass if EventManager is already crashed or crashing. Otherwise
    /// a running crash timer (i_TimeCrad ≥ 1) calls AkaCrashed and latches b_crashed without
    /// setting b_return, so the rest of the pass continues.
    /// </summary>
    IEnumerator ie_CrashedCheck()
    {

        yield return null;

        if (SingletonMonoBehaviour<EventManager>.Instance.b_crashed){
            b_return = true;
            yield break;
        }

        if (SingletonMonoBehaviour<EventManager>.Instance.b_crash){
            b_return = true;
            yield break;
        }

        if (SingletonMonoBehaviour<DataManager>.Instance.i_TimeCrad >= 1){
            SingletonMonoBehaviour<EventManager>.Instance.AkaCrashed();
            b_crashed = true;
        }

    }

    /// <summary>
    /// Acts only while b_cra100 is set; otherwise it clears the b_crashed latch, which re-arms
    /// ie_CrashedCheck. Fever, level-up, haisuikou flow, a HAISUIKOU object, an existing crash or a
    /// crash in progress each end the check and set b_return. Only the crashed case also latches
    /// b_crashed.
    /// </summary>
    IEnumerator ie_CrashCheck()
    {

        yield return null;

        if (SingletonMonoBehaviour<EventManager>.Instance.b_cra100){
            if (SingletonMonoBehaviour<EventManager>.Instance.b_fever){
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                b_return = true;
                yield break;
            }

            if (SingletonMonoBehaviour<EventManager>.Instance.b_levelup){
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                b_return = true;
                yield break;
            }

            if (SingletonMonoBehaviour<EventManager>.Instance.b_haiFlow){
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                b_return = true;
                yield break;
            }

            if (GameObject.Find("HAISUIKOU") != null)
            {
                SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                b_return = true;
                yield break;
            }

            if (SingletonMonoBehaviour<EventManager>.Instance.b_crashed)
            {
                b_crashed = true;
                b_return = true;
                yield break;
            }

            if (SingletonMonoBehaviour<EventManager>.Instance.b_crash){
                b_return = true;
                yield break;
            }


            float f_weight = 0;


            yield return null;

            if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 0)
            {
                f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level];
            }
            else
            {
                f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level] - SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level - 1];
            }


            yield return null;

            Debug.Log(Mathf.CeilToInt(f_weight) +"::::"+Mathf.CeilToInt(SingletonMonoBehaviour<DataManager>.Instance.f_weight));


            yield return null;

            // Compares the rounded-up level span with the rounded-up DataManager.f_weight. A span
            // of 15.2 gives 16, so a weight of 16.0 passes, while 12.3 gives 13 and triggers the
            // crash. The zoom touch mode is set 0.8 s before AkaCrash fires.
            if (!b_return && Mathf.CeilToInt(f_weight) != Mathf.CeilToInt(SingletonMonoBehaviour<DataManager>.Instance.f_weight))
            {
                Debug.Log("AkaCrash!!!!");
                SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
                yield return new WaitForSeconds(0.8f);
                SingletonMonoBehaviour<EventManager>.Instance.AkaCrash();
                b_crashed = true;
            }

        }
        else
        {
            b_crashed = false;
        }

    }


    /// <summary>
    /// Shows the level-up tweet once, when no feed remains, no exercise, fever or level-up is
    /// active and no ZoomObj exists. Clearing b_LvTweet keeps it from repeating. At level 2 with
    /// Ab_Aka_c[3] false, it also sets i_TimeCra to 1440.
    /// </summary>
    IEnumerator ie_LvupTweetCheck()
    {

        yield return null;
        if (SingletonMonoBehaviour<DataManager>.Instance.f_esaNokori == 0 && !SingletonMonoBehaviour<DataManager>.Instance.b_exercise && SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet && !SingletonMonoBehaviour<EventManager>.Instance.b_fever && !SingletonMonoBehaviour<EventManager>.Instance.b_levelup && GameObject.FindGameObjectsWithTag("ZoomObj").Length == 0)
        {
            SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
            SingletonMonoBehaviour<EventManager>.Instance.LvTweetShow();

            if (!SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_c[3] && SingletonMonoBehaviour<DataManager>.Instance.i_level == 2){
                SingletonMonoBehaviour<DataManager>.Instance.i_TimeCra = 1440;
            }

            SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet = false;
            b_return = true;
        }
    }

    /// <summary>
    /// Consumes b_LvTweet2 with a type 3 haisuikou flow, clearing the flag so the flow runs once.
    /// </summary>
    IEnumerator ie_LvupHaisuikouCheck()
    {

        yield return null;
        if (SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet2)
        {
            SingletonMonoBehaviour<EventManager>.Instance.FlowHaisuikou(3);
            SingletonMonoBehaviour<EventManager>.Instance.b_LvTweet2 = false;
            SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
            b_return = true;
        }
    }

    /// <summary>
    /// Acts only when i_TimeFev exceeds 3601, and then always sets b_return; at or below that
    /// value, later checks proceed. During fever, FeverEnd runs once i_TimeFevd exceeds 12, the
    /// same rule Start uses. Otherwise it sets b_haisuiko and starts a type 1 flow. b_haiFlow and
    /// the HAISUIKOU lookup keep that flow from starting twice, and it waits while a crash is
    /// active.
    /// </summary>
    IEnumerator ie_FeverCheck()
    {

        yield return null;
        if (3601 < SingletonMonoBehaviour<DataManager>.Instance.i_TimeFev)
        {
            if (SingletonMonoBehaviour<EventManager>.Instance.b_fever)
            {
                // 海水浴中判定
                if (12 < SingletonMonoBehaviour<DataManager>.Instance.i_TimeFevd)
                {
                    SingletonMonoBehaviour<EventManager>.Instance.FeverEnd();
                    SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                    b_return = true;
                }
                b_return = true;
            }
            else
            {
                SingletonMonoBehaviour<EventManager>.Instance.b_haisuiko = true;
                if (SingletonMonoBehaviour<EventManager>.Instance.b_haisuiko && !SingletonMonoBehaviour<EventManager>.Instance.b_haiFlow && GameObject.Find("HAISUIKOU") == null)
                {
                    // 海水浴中判定
                    if (!SingletonMonoBehaviour<EventManager>.Instance.b_crashed && !SingletonMonoBehaviour<EventManager>.Instance.b_crash)
                    {
                        SingletonMonoBehaviour<EventManager>.Instance.FlowHaisuikou(1);
                        SingletonMonoBehaviour<EventManager>.Instance.b_haiFlow = true;
                        SingletonMonoBehaviour<DataManager>.Instance.i_ShowAD = 0;
                        b_return = true;
                    }
                }
            }
            b_return = true;
        }
    }

    private void Update()
    {
        // Copies AdfuriManager's att string into the ADFURI text every frame.
        adfu.GetComponent<Text>().text = SingletonMonoBehaviour<AdfuriManager>.Instance.att;
    }

    /// <summary>
    /// Does nothing unless BuyMenuBack exists. For each consumable with a positive count, it adds
    /// the pack's points times the count, e.g. two E360 units give 2 × 70000 = 140000. It then
    /// zeroes the count so the same purchase is not credited again. E120E sets i_ExcPoint to 3
    /// rather than adding to it. Data is saved at the end even when nothing was credited.
    /// </summary>
    void CheckPurchase()
    {
        if (GameObject.Find("BuyMenuBack") == null)
        {
            // ショップシーン以外無効
            return;
        }
        int i_getcugub = AppC.GetConsumableItemCount(Settings.STORE_ID.E120);
        if (0 < i_getcugub)
        {
            SingletonMonoBehaviour<DataManager>.Instance.i_point = SingletonMonoBehaviour<DataManager>.Instance.i_point + (20000 * i_getcugub);
            testi = testi + 20000;
            // The count must be read before it is zeroed; the other packs keep the same order.
            AppC.SetItemCount(Settings.STORE_ID.E120, 0);
            Debug.Log("120yen");
        }

        if (0 < AppC.GetConsumableItemCount(Settings.STORE_ID.E360))
        {
            SingletonMonoBehaviour<DataManager>.Instance.i_point = SingletonMonoBehaviour<DataManager>.Instance.i_point + (70000 * AppC.GetConsumableItemCount(Settings.STORE_ID.E360));
            testi = testi + 70000;
            AppC.SetItemCount(Settings.STORE_ID.E360, 0);
            Debug.Log("360yen");
        }

        if (0 < AppC.GetConsumableItemCount(Settings.STORE_ID.E600))
        {
            SingletonMonoBehaviour<DataManager>.Instance.i_point = SingletonMonoBehaviour<DataManager>.Instance.i_point + (130000 * AppC.GetConsumableItemCount(Settings.STORE_ID.E600));
            testi = testi + 130000;
            AppC.SetItemCount(Settings.STORE_ID.E600, 0);
            Debug.Log("600yen");
        }

        if (0 < AppC.GetConsumableItemCount(Settings.STORE_ID.E1200))
        {
            SingletonMonoBehaviour<DataManager>.Instance.i_point = SingletonMonoBehaviour<DataManager>.Instance.i_point + (300000 * AppC.GetConsumableItemCount(Settings.STORE_ID.E1200));
            testi = testi + 300000;
            AppC.SetItemCount(Settings.STORE_ID.E1200, 0);
            Debug.Log("1200yen");
        }

        if (0 < AppC.GetConsumableItemCount(Settings.STORE_ID.E2400))
        {
            SingletonMonoBehaviour<DataManager>.Instance.i_point = SingletonMonoBehaviour<DataManager>.Instance.i_point + (500000 * AppC.GetConsumableItemCount(Settings.STORE_ID.E2400));
            testi = testi + 500000;
            AppC.SetItemCount(Settings.STORE_ID.E2400, 0);
            Debug.Log("2400yen");
        }


        if (0 < AppC.GetConsumableItemCount(Settings.STORE_ID.E120E))
        {
            SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint = 3;
            AppC.SetItemCount(Settings.STORE_ID.E120E, 0);
            Debug.Log("120yen");
        }

        Debug.Log("apoint:::"+SingletonMonoBehaviour<DataManager>.Instance.i_point);
        testi = 0;
        SingletonMonoBehaviour<DataManager>.Instance.SaveData();
    }

    /// <summary>
    /// Sums the pack values credited within one CheckPurchase call; the end of that call resets it
    /// to 0.
    /// </summary>
    int testi = 0;

    /// <summary>
    /// Unity passes true when the app pauses and false when it resumes. Pausing marks EventManager
    /// as backgrounded, moves the banner to the room position and credits pending purchases;
    /// resuming only clears the background flag.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // ポーズ開始
            SingletonMonoBehaviour<EventManager>.Instance.b_background = true;
            SingletonMonoBehaviour<UIManager>.Instance.BannerPosRoom();
            CheckPurchase();
        }
        else
        {
            // ポーズ解除
            SingletonMonoBehaviour<EventManager>.Instance.b_background = false;
        }


    }



}
