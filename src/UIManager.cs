/*
 * Shared UI helper reached through its singleton: it shows, hides and places the banner, switches
 * room and library controls for the zoomed view, animates the exercise gauge and moves the
 * tutorial talk window. Its state lives on DataManager, EventManager, FadeManager and
 * TouchManager, and scene objects are looked up by name or tag on each call. The banner methods
 * return early when no banner exists, but the other lookups require their objects to be present.
 * The long gauge coroutine takes touch control and hands it back on every exit path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using NendUnityPlugin.Layout;

public class UIManager : SingletonMonoBehaviour<UIManager> {

    /** チュートリアル用台詞ウィンドウ **/
    public GameObject g_tutrial;
    /** 感想投稿可否レビュー時用キャプチャ **/
    public Sprite s_reviewCap;

    /** banner情報 **/
    public GameObject NendAdBanner_;

    // Use this for initialization
    void Start() {
    }

    public void BannerShow() {
        // Returns quietly when no object named NendAdBanner exists, so callers can use it in
        // scenes without a banner.
        if(GameObject.Find("NendAdBanner") == null) {
            return;
        }
        NendAdBanner ad_banner = GameObject.Find("NendAdBanner").GetComponent<NendAdBanner>();
        ad_banner.Show();
        ad_banner.Resume();
    }

    public void BannerHide() {
        if (GameObject.Find("NendAdBanner") == null) {
            return;
        }
        NendAdBanner ad_banner = GameObject.Find("NendAdBanner").GetComponent<NendAdBanner>();
        ad_banner.Hide();
        ad_banner.Pause();
    }

    /// <summary>
    /// バナー表示
    /// </summary>
	public void BannerPosRoom() {

        if (GameObject.Find("NendAdBanner") == null) {
            return;
        }
        NendAdBanner ad_banner = GameObject.Find("NendAdBanner").GetComponent<NendAdBanner>();

        //場所移動
        ad_banner.Show();
        ad_banner.Resume();
        if (Application.platform == RuntimePlatform.Android) {

            // The arithmetic is integer: Screen.height * 280 is divided by 1920 before becoming a
            // float, so 1920 gives 280 and 1334 gives 194. The result is used as a bottom margin
            // in DIP units.
            float height = Screen.height * 280 / 1920;
            ad_banner.Layout(new NendAdDefaultLayoutBuilder()
                .Gravity(Gravity.CENTER_VERTICAL | Gravity.RIGHT)
                .Unit(ComplexUnit.DIP)
                .MarginBottom(height));
        }
        //縦向き
        float ratio = (Screen.height / 2) * 0.375f / 568f;
        // ratio only feeds this log. Screen.height / 2 is integer division, so 1334 gives 667 *
        // 0.375 / 568 ≈ 0.44 and the log shows 902.
        Debug.Log(Mathf.CeilToInt(ratio * 2048f));
        // This test is independent of the Android one, so other platforms get only Show and
        // Resume. The top margin is three quarters of half the height: 1334 gives 500.25, rounded
        // up to 501.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            ad_banner.Layout(new NendAdDefaultLayoutBuilder()
                .Gravity(Gravity.CENTER_VERTICAL)
                .MarginTop(Mathf.CeilToInt((Screen.height / 2) * 0.75f)));
        }
    }

    /// <summary>
    /// バナー表示
    /// </summary>
    public void BannerPosDefault() {

        if (GameObject.Find("NendAdBanner") == null) {
            return;
        }
        NendAdBanner ad_banner = GameObject.Find("NendAdBanner").GetComponent<NendAdBanner>();

        //場所移動
        ad_banner.Show();
        ad_banner.Resume();
        // Returns the banner to the vertical centre of the right edge, as in the Android room
        // layout but without its margin.
        ad_banner.Layout(new NendAdDefaultLayoutBuilder().Gravity(Gravity.CENTER_VERTICAL | Gravity.RIGHT));

    }

    //回文：ゲストには内緒
    void kaibun(string str_origin) {
        // Appends the string reversed minus its last character, so "abc" logs "abcba". Strings of
        // length 0 or 1 skip the loop and log themselves.
        string res = string.Empty;
        List<string> temp = new List<string>();
        for(int i = str_origin.Length - 2; i >= 0; i--) {
            temp.Add(str_origin.Substring(i, 1));
        }
        foreach (string str_temp in temp) {
            res += str_temp;
        }
        Debug.Log(str_origin + res);
    }

    /// <summary>
    /// 部屋表示系ボタン非表示用
    /// </summary>
    /// <param name="b_disp"></param>
    public void DispRoomBtns(bool b_disp) {

        // Every RoomBtns-tagged object must carry a Button.
        GameObject[] g_objs = GameObject.FindGameObjectsWithTag("RoomBtns");
        for(int i = 0; i < g_objs.Length; i++) {
            g_objs[i].GetComponent<Button>().interactable = b_disp;
        }
    }

    /// <summary>
    /// 図鑑画面表示切替
    /// </summary>
    /// <param name="b_zoom"></param>
    public void LibDispChange(bool b_zoom) {

        //もし、詳細ならすでに表示されている詳細アカを削除
        if (!b_zoom) {
            // Leaving the zoomed view destroys every ZoomObj-tagged object; entering it keeps
            // them.
            GameObject[] g_objs = GameObject.FindGameObjectsWithTag("ZoomObj");
            for (int i = 0; i < g_objs.Length; i++) {
                Destroy(g_objs[i]);
            }
        }

        //アカボタン、Goh, Es, Pkボタンの反応停止
        GameObject[] g_objs1 = GameObject.FindGameObjectsWithTag("RoomBtns");
        // Each control below gets the opposite of b_zoom, so zooming blocks room colliders, the
        // back and close buttons and scrolling. LibMenuBackButton, LibAkaCloseBtn and ScrollView
        // must exist in the scene.
        for (int i = 0; i < g_objs1.Length; i++) {
            g_objs1[i].GetComponent<BoxCollider2D>().enabled = !b_zoom;
        }
        //部屋に戻るボタンの反応停止
        GameObject.Find("LibMenuBackButton").GetComponent<Button>().interactable = !b_zoom;
        //図鑑表示の×ボタンの反応停止
        GameObject.Find("LibAkaCloseBtn").GetComponent<Button>().interactable = !b_zoom;
        //スクロールビューの反応停止
        GameObject.Find("ScrollView").GetComponent<ScrollRect>().enabled = !b_zoom;
    }


    /// <summary>
    /// 運動ゲージ移動(長)
    /// </summary>
    public void GaugeActionLong() {

        
        //運動ゲージの開始を停止
        GameObject.Find("BtnExercise").GetComponent<Button>().enabled = false;

        //イベント中：起動
        SingletonMonoBehaviour<EventManager>.Instance.b_event = true;
        //Akaの動き停止
        SingletonMonoBehaviour<EventManager>.Instance.AkaMoveStop();
        // The exercise button is disabled before the coroutine starts, so it cannot restart the
        // gauge mid-animation. Only the coroutine's tail re-enables it, and only outside
        // TutrialScene.
        StartCoroutine(ie_GaugeActionLong());
    }

    //ゲージ移動コルーチン
    IEnumerator ie_GaugeActionLong() {

        //フェード中なら停止
        while (SingletonMonoBehaviour<FadeManager>.Instance.b_isfade) {
            // FlashBegin and the FadeImage reparenting wait until no fade is running.
            yield return null;
        }
        //タッチの停止
        SingletonMonoBehaviour<TouchManager>.Instance.b_enable = false;

        SingletonMonoBehaviour<FadeManager>.Instance.FlashBegin();
        Tools.setPapa(GameObject.Find("FadeImage"), GameObject.Find("GaugeIn"));


        //Akaの移動を停止
        SingletonMonoBehaviour<EventManager>.Instance.AkaMoveStop();
        //SE
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(31);

        //レベル、ウエイト、実際に表示するウエイト、レベルアップ時のウエイトを直値で。
        int nowLv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
        int preLv = nowLv - 1;
        int nexLv = nowLv + 1;
        float f_WEIGHT = 0; //アップ後の重さ
        float f_MAX = 0;    //アップ後の最大値

        // f_MAX is the weight span of the current level: getSetWeight(0) at level 0, otherwise
        // getSetWeight(level) minus getSetWeight(level - 1). For example, 100 and 60 give 40.
        if (nowLv == 0) {
            f_WEIGHT = SingletonMonoBehaviour<DataManager>.Instance.f_weight;
            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(nowLv);
        } else {
            f_WEIGHT = SingletonMonoBehaviour<DataManager>.Instance.f_weight
                        + SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(preLv);
            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(nowLv)
                     - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(preLv);
        }
        Debug.Log("FMAX:::" + f_MAX);

        //調整
        float f_startW = SingletonMonoBehaviour<DataManager>.Instance.f_weight;
        float f_endW = SingletonMonoBehaviour<DataManager>.Instance.f_weight + SingletonMonoBehaviour<DataManager>.Instance.f_exercise;

        Vector3 fromPos = new Vector3(f_startW, 0, 0);
        // Only x matters. Vector3.Lerp clamps t to 0..1, so f_weight moves from its start to start
        // plus f_exercise over 2 s and then holds.
        Vector3 toPos = new Vector3(f_endW, 1, 1);

        //lerpを使う
        float startTime = Time.time;    //開始時間取得
        float moveTime = 2f;
        while (true) {
            //移動割合 = (現在の時間 - 開始時間) / 移動にかかる時間
            float t = (Time.time - startTime) / moveTime;

            //実際にウエイトに反映
            SingletonMonoBehaviour<DataManager>.Instance.f_weight = Vector3.Lerp(fromPos, toPos, t).x;

            //限界値を超えたら
            if (SingletonMonoBehaviour<DataManager>.Instance.f_weight > f_MAX) {
                //足りない分を記録して
                SingletonMonoBehaviour<DataManager>.Instance.f_exercise = f_endW - SingletonMonoBehaviour<DataManager>.Instance.f_weight;
                //レベルアップ！
                if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial) {
                    //チュートリアルならスルー
                    break;
                } else {
                    //通常
                    SingletonMonoBehaviour<TouchManager>.Instance.b_enable = true;
                    // Crossing f_MAX stores the leftover exercise: start 30, exercise 20 and span
                    // 40 cross just after t = 0.5, leaving just under 10. This path returns
                    // without the tail, so b_event stays true and Aka stays stopped.
                    SingletonMonoBehaviour<EventManager>.Instance.LevelUp();
                    SingletonMonoBehaviour<FadeManager>.Instance.FlashStop();
                    yield break;
                    
                }
            } else {
                // Reached only while the weight has not passed f_MAX. Once t exceeds 1 the weight
                // equals f_endW, and the stored exercise is cleared.
                if (t > 1) {
                    //記録値を初期化
                    SingletonMonoBehaviour<DataManager>.Instance.f_exercise = 0;
                    SingletonMonoBehaviour<DataManager>.Instance.b_exercise = false;

                    //メーターが最大なら遷移する
                    if (SingletonMonoBehaviour<DataManager>.Instance.f_weight == f_MAX) {
                        //チュートリアルの場合は仕方なくスルー
                        if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial) {
                            // In the tutorial both level-up cases fall through to the tail without
                            // calling LevelUp.
                            break;
                        } else {
                            // Landing exactly on f_MAX also levels up outside the tutorial. It
                            // resets b_event here but skips AkaMoveStart and the exercise button.
                            SingletonMonoBehaviour<EventManager>.Instance.LevelUp();
                            SingletonMonoBehaviour<EventManager>.Instance.b_event = false;
                            //運動アクションを再度使用できるようにする。
                            SingletonMonoBehaviour<DataManager>.Instance.b_exercise = false;
                            SingletonMonoBehaviour<FadeManager>.Instance.FlashStop();
                            //タッチとか
                            SingletonMonoBehaviour<TouchManager>.Instance.b_enable = true;
                            yield break;
                        }
                    } else {
                        break;
                    }
                }
            }
            yield return null;
        }
        //チュートリアル以外は運動ボタン反応
        if(Application.loadedLevelName != "TutrialScene") {
            GameObject.Find("BtnExercise").GetComponent<Button>().enabled = true;
        }

        SingletonMonoBehaviour<FadeManager>.Instance.FlashStop();
        SingletonMonoBehaviour<DataManager>.Instance.i_exercise = 0;
        //開始戻る
        SingletonMonoBehaviour<EventManager>.Instance.AkaMoveStart();
        SingletonMonoBehaviour<TouchManager>.Instance.b_enable = true;
        SingletonMonoBehaviour<EventManager>.Instance.b_event = false;
    }



    /// <summary>
    /// 運動ゲージ移動(短)
    /// </summary>
    public void GaugeActionShort(float f_plus) {

        // StartCoroutine runs the body up to its single yield at once, so the weight and any
        // level-up change before this call returns.
        StartCoroutine(ie_GaugeActionShort(f_plus));
    }

    //ゲージ移動コルーチン
    IEnumerator ie_GaugeActionShort(float f_plus) {

        //レベル、ウエイト、実際に表示するウエイト、レベルアップ時のウエイトを直値で。
        int nowLv = SingletonMonoBehaviour<DataManager>.Instance.i_level;
        int preLv = nowLv - 1;
        float f_MAX = 0;    //アップ後の最大値

        // Uses the same per-level span as the long gauge, but here reaching it exactly counts,
        // because the test is >=.
        if (nowLv == 0) {
            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(nowLv);
        } else {
            f_MAX = SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(nowLv)
                     - SingletonMonoBehaviour<DataManager>.Instance.getSetWeight(preLv);
        }

        //ウエイトを増加
        SingletonMonoBehaviour<DataManager>.Instance.f_weight += f_plus;
        //限界値を超えたら
        if (SingletonMonoBehaviour<DataManager>.Instance.f_weight >= f_MAX) {
            //レベルアップ処理ストップ限定で限界値を記録する
            if (SingletonMonoBehaviour<EventManager>.Instance.b_levelup == false) {
                // b_levelup is checked first and set here, so further calls over f_MAX do not
                // level up again while it stays true. For example, span 50, weight 45 and f_plus 8
                // give 53 and a leftover of 3.
                SingletonMonoBehaviour<DataManager>.Instance.f_esaNokori = SingletonMonoBehaviour<DataManager>.Instance.f_weight - f_MAX;
                SingletonMonoBehaviour<EventManager>.Instance.LevelUp();
                SingletonMonoBehaviour<EventManager>.Instance.b_levelup = true;
                Debug.Log(SingletonMonoBehaviour<EventManager>.Instance.b_crash);
            }
        } else {
            SingletonMonoBehaviour<DataManager>.Instance.f_esaNokori = 0;
        }

        yield return null;
    }

    public void tutrialSlide(bool b_in) {
        StartCoroutine(ie_tutrialSlide(b_in));
    }

    IEnumerator ie_tutrialSlide(bool b_in) {

        //wakuがなければ
        GameObject parent;
        // A window is created under the BackGround-tagged object only when no Tutrial-tagged
        // object exists. The prefab needs that tag for later calls to reuse it.
        if (GameObject.FindWithTag("Tutrial") == null) {
            parent = Instantiate(g_tutrial, Vector3.zero, Quaternion.identity) as GameObject;
            parent.name = "TutrialTalkBack";
            parent.transform.SetParent(GameObject.FindWithTag("BackGround").transform);
            Tools.setLocalScale(parent, Vector3.zero);
            Tools.setLocalPosition(parent, g_tutrial.GetComponent<RectTransform>().localPosition);
        }
        //あったらそのwakuを取得
        else {
            parent = GameObject.FindWithTag("Tutrial");
        }

        //中身クリア
        GameObject.Find("TalkText").GetComponent<Text>().text = string.Empty;

        // The placement is immediate: b_in puts the window at (0, -480), otherwise at (660, -368).
        Vector3 to = Vector3.zero;
        if (b_in) {
            to = new Vector3(0, -480, 0);
        } else {
            to = new Vector3(660, -368, 0);
        }

        parent.GetComponent<RectTransform>().localPosition = to;

        yield return null;

    }


    /// <summary>
    /// キセキコイン演出
    /// </summary>
    private IEnumerator ie_Point() {

        // Counts i_point up by 300 over two seconds, updating the Point text each frame, so 1000
        // shows 1,150AP at t = 0.5. The last frame snaps to the exact total. With {0:#,#}, a value
        // of 0 prints no digits.
        GameObject g_pt = GameObject.Find("Point");
        float startTime = Time.time;    //開始時間取得
        float moveTime = 2f;

        int i_LoginAP = 300;
        int i_nowAP = SingletonMonoBehaviour<DataManager>.Instance.i_point;
        int i_totalAP = SingletonMonoBehaviour<DataManager>.Instance.i_point + i_LoginAP;
        while (true) {
            //移動割合 = (現在の時間 - 開始時間) / 移動にかかる時間
            float t = (Time.time - startTime) / moveTime;

            SingletonMonoBehaviour<DataManager>.Instance.i_point = (int)(i_nowAP + i_LoginAP * t);
            g_pt.GetComponent<Text>().text = string.Format("{0:#,#}", SingletonMonoBehaviour<DataManager>.Instance.i_point) + "AP";

            if (t > 1 || SingletonMonoBehaviour<DataManager>.Instance.i_point >= i_totalAP) {
                SingletonMonoBehaviour<DataManager>.Instance.i_point = i_totalAP;
                break;
            }

            yield return null;
        }
        yield return null;
    }

    // Update is called once per frame
    void Update () {

        //DEBUG::ウエイトフル
        if (Input.GetKey(KeyCode.Alpha0)) {
            // Holding key 0 adds 10 every frame it is held; the other keys act once per press.
            SingletonMonoBehaviour<DataManager>.Instance.f_weight += 10;
        }
            //DEBUG::キセキ演出
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 0) {
                // Key 1 sets the weight to exactly the current level's span from Af_AkaWeight.
                // GaugeActionShort(0) then meets the >= test and levels up unless b_levelup is
                // set.
                SingletonMonoBehaviour<DataManager>.Instance.f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level];
            } else {
                SingletonMonoBehaviour<DataManager>.Instance.f_weight = (SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level])
                                                                         - SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level - 1];
            }
            SingletonMonoBehaviour<UIManager>.Instance.GaugeActionShort(0);
        }
            //DEBUG::クエスト
        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            SingletonMonoBehaviour<QuestManager>.Instance.poppop(7, 0);
            SingletonMonoBehaviour<QuestManager>.Instance.poppop(6, 1);
        }
            //DEBUG::フィーバー残り時間
        if (Input.GetKeyDown(KeyCode.Alpha3)) {
            // Key 3 sets i_TimeFev to 60 * 60 + 1 = 3601, and key 4 sets i_TimeCra to 29 * 60 =
            // 1740.
            SingletonMonoBehaviour<DataManager>.Instance.i_TimeFev = (60 * 60) + 1;
        }
            //DEBUG::グラディエーター残り時間
        if (Input.GetKeyDown(KeyCode.Alpha4)) {
            SingletonMonoBehaviour<DataManager>.Instance.i_TimeCra = 29 * 60;
        }
            //タイトル
        if (Input.GetKeyDown(KeyCode.Alpha5)) {
            Application.LoadLevel("TopScene");
        }
            // DEBUG::フィーバー
        if (Input.GetKeyDown(KeyCode.Alpha6)) {
            SingletonMonoBehaviour<EventManager>.Instance.FeverStart();
        }
    }
        
}
