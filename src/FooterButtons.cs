/*
 * Public methods here either spawn a popup prefab or change state held in the DataManager,
 * EventManager, TouchManager and UIManager singletons, often before fading to another scene.
 * Popups are made by instantiating a prefab, renaming the copy so other handlers can find it later
 * with GameObject.Find, parenting it under Canvas, FadeBlack or ExerciseMenu, and copying a
 * position. The exercise flow runs furthest: TapExerciseButton builds the menu, ExeDoBtn either
 * spends an exercise point and leaves for ExerciseScene or starts ie_AdExe, which plays a reward
 * movie, grants one point and rebuilds the menu. ExeBuyBtn dims the menu for the purchase
 * confirmation and BuyNOBtn undoes that. Methods prefixed TEST set level weight, counters and
 * events directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FooterButtons : MonoBehaviour
{
    //menu
    public GameObject ExerciseMenu;
    /// <summary>
    /// Prefab copied by TapCopyRightButton; its RectTransform localPosition also places the copy.
    /// </summary>
    public GameObject CopyRightMenu;
    /// <summary>
    /// Prefab shared by the reset confirmation and the review popup; the review path expects
    /// children named Question, Title and SHARE.
    /// </summary>
    public GameObject RevShaConfirmMenu;
    public Sprite s_cap_review;
    public GameObject ShareWin;
    public GameObject g_TESTMENU;
    /// <summary>
    /// Sprite put on ExeDoBtn while the menu offers a movie in exchange for an extra exercise.
    /// </summary>
    public Sprite s_ExeAdBtn;
    /// <summary>
    /// Sprite put back on this button once the reward movie has finished.
    /// </summary>
    public Sprite s_ExeDoBtn;
    /// <summary>
    /// Prefab for the purchase confirmation that ShowExebuyConfirmShow places inside ExerciseMenu.
    /// </summary>
    public GameObject g_BuyConfirm;
    // Use this for initialization
    void Start()
    {

    }

    public void TestResetBtn()
    {

        // The copy is named RESET and placed at full scale at the Canvas origin, unlike the other
        // popups, which start at zero scale.
        GameObject resetconfirm = Instantiate(RevShaConfirmMenu, Vector3.zero, Quaternion.identity) as GameObject;
        resetconfirm.name = "RESET";
        Tools.setPapa(resetconfirm, GameObject.Find("Canvas"));
        Tools.setLocalScale(resetconfirm, Vector3.one);
        Tools.setLocalPosition(resetconfirm, Vector3.zero);
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
    }
    public void TESTResetBtn2()
    {
        // The camera is reset before the data reset, and EventManager spawning is stopped before
        // the fade to TopScene starts.
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
        SingletonMonoBehaviour<DataManager>.Instance.TEST_Reset();

        SingletonMonoBehaviour<EventManager>.Instance.stopEsaBirth();
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("TopScene", 1.0f, true);
    }
    public void RevShaConfirmShow(bool b_share)
    {

        // Both branches below parent the popup under FadeBlack and start it at zero scale, so it
        // stays invisible until something else scales it up.
        SingletonMonoBehaviour<FadeManager>.Instance.GlayON();

        GameObject confirm;
        if (b_share)
        {
            confirm = Instantiate(ShareWin, Vector3.zero, Quaternion.identity) as GameObject;
            Tools.setPapa(confirm, GameObject.Find("FadeBlack"));
            // Position comes from the prefab's own RectTransform, so moving the prefab moves the
            // popup.
            Tools.setLocalPosition(confirm, ShareWin.GetComponent<RectTransform>().localPosition);

            Tools.setLocalScale(confirm, Vector3.zero);
            confirm.name = "ConfirmMenu";
        }
        else
        {
            confirm = Instantiate(RevShaConfirmMenu, Vector3.zero, Quaternion.identity) as GameObject;
            Tools.setPapa(confirm, GameObject.Find("FadeBlack"));
            Tools.setLocalPosition(confirm, RevShaConfirmMenu.GetComponent<RectTransform>().localPosition);

            Tools.setLocalScale(confirm, Vector3.zero);
            confirm.name = "ConfirmMenu";
        }

        if (!b_share)
        {
            Debug.Log("REVIEW");
            // FindChild returns null if the prefab lacks Question, Title or SHARE, and each of
            // these lines would then throw.
            confirm.transform.FindChild("Question").GetComponent<Text>().text = "書いてくれたら、ワシ泣いちゃう！！";
            Tools.SpriteResize(confirm.transform.FindChild("Title").gameObject, SingletonMonoBehaviour<UIManager>.Instance.s_reviewCap);
            Tools.setLocalScale(confirm.transform.FindChild("Title").gameObject, Vector3.one * 0.95f);
            // After this rename, later lookups of Title on this instance no longer find it.
            confirm.transform.FindChild("Title").gameObject.name = "nazeda!";
            (confirm.transform.FindChild("SHARE")).GetComponent<Button>().name = "REVIEW";
        }
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
        // Setting b_timestop is the last step of both popup variants, after room buttons are
        // hidden and the camera is zoomed.
        SingletonMonoBehaviour<DataManager>.Instance.b_timestop = true;

    }
    public void TEST_Menushow()
    {
        // GameObject.Find only sees active objects named TESTMENU, so this blocks a second copy
        // only while the first is active.
        if (GameObject.Find("TESTMENU") != null)
        {
            return;
        }
        GameObject g = Instantiate(g_TESTMENU, Vector3.zero, Quaternion.identity) as GameObject;
        g.name = "TESTMENU";
        Tools.setPapa(g, GameObject.Find("Canvas"));
        Tools.setLocalPosition(g, Tools.getPosition(g_TESTMENU));
        Tools.setLocalScale(g, Vector3.one);
    }
    public void TEST_LevelupBtnCtrl()
    {
        // f_weight becomes the width of the current level's band in Af_AkaWeight; at level 0 there
        // is no previous entry, so the whole first value is used.
        if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 0)
        {
            SingletonMonoBehaviour<DataManager>.Instance.f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level];

        }
        else
        {
            // Example: with Af_AkaWeight[1] = 10, Af_AkaWeight[2] = 25 and i_level = 2, f_weight
            // becomes 15.
            SingletonMonoBehaviour<DataManager>.Instance.f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level] - SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level - 1];

        }
        SingletonMonoBehaviour<UIManager>.Instance.GaugeActionShort(0.0f);
    }
    public void TEST_LevelUpNearBtnCtrl()
    {
        if (SingletonMonoBehaviour<DataManager>.Instance.i_level == 0)
        {
            // Same band width as TEST_LevelupBtnCtrl minus 0.5; with the numbers above it gives
            // 14.5, and the gauge is not refreshed here.
            SingletonMonoBehaviour<DataManager>.Instance.f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level] - 0.5f;
        }
        else
        {
            SingletonMonoBehaviour<DataManager>.Instance.f_weight = SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level] - SingletonMonoBehaviour<DataManager>.Instance.Af_AkaWeight[SingletonMonoBehaviour<DataManager>.Instance.i_level - 1] - 0.5f;
        }
    }
    public void TEST_CrashBtnCtrl()
    {
        int nokori = 0;
        // Moves i_esaGet to one below the next multiple of 100: 250 gives nokori 50 and adds 49
        // for 299, while 300 gives nokori 0 and adds 99 for 399.
        nokori = SingletonMonoBehaviour<DataManager>.Instance.i_esaGet % 100;
        SingletonMonoBehaviour<DataManager>.Instance.i_esaGet += (100 - nokori) - 1;
    }
    public void TEST_FeverBtnCtrl()
    {
        SingletonMonoBehaviour<EventManager>.Instance.FlowHaisuikou(3);
    }
    public void TEST_LoginBonusBtnCtrl()
    {
        SingletonMonoBehaviour<EventManager>.Instance.LoginEsaBirth();
    }
    public void TEST_CloseMenuBtnCtrl()
    {
        Destroy(GameObject.Find("TESTMENU"));
    }
    public void TapBuyButton()
    {
        SingletonMonoBehaviour<DataManager>.Instance.i_point += 100;
    }
    public void TapLvUpWinButton()
    {
        // The coroutine runs on this component, and the Button is disabled straight after so a
        // second tap cannot start another one.
        StartCoroutine(ie_lvupwinButton());
        gameObject.GetComponent<Button>().enabled = false;

        Debug.Log("tap levelup win button");
    }

    IEnumerator ie_lvupwinButton()
    {
        SingletonMonoBehaviour<EventManager>.Instance.DropStop();
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
        SingletonMonoBehaviour<EventManager>.Instance.b_levelup = false;
        // The 0.4 second wait comes after drops are stopped and the level-up flag is cleared, and
        // before the fade to NovelScene.
        yield return new WaitForSeconds(0.4f);
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("NovelScene", 1.0f, true);
    }

    //Footerボタン
    public void TapExerciseButton()
    {

        SingletonMonoBehaviour<FadeManager>.Instance.GlayON();

        GameObject exe = Instantiate(ExerciseMenu, Vector3.zero, Quaternion.identity) as GameObject;
        exe.name = "ExerciseMenu";
        // SetParent is used without a worldPositionStays argument, so the world position is kept
        // until the next line sets the local position.
        exe.transform.SetParent(GameObject.Find("Canvas").transform);

        Tools.setLocalPosition(exe, ExerciseMenu.GetComponent<RectTransform>().localPosition);

        Tools.setLocalScale(exe, Vector3.zero);
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
       
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();

        // The movie offer is shown only when no exercise points are left, b_AdGet is set, the
        // fever movie is not showing, i_network is nonzero and the ad status is FINISH.
        if (SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint == 0
            && SingletonMonoBehaviour<EventManager>.Instance.b_AdGet
            && !SingletonMonoBehaviour<EventManager>.Instance.b_FeverAdShow
            && SingletonMonoBehaviour<AdfuriManager>.Instance.i_network != 0
            && SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH)
        {

            exe.transform.FindChild("Introduction_1").GetComponent<Text>().text = "オススメ動画をチェックすると\n特別にもう一回だけ\n運動が出来るよ！！";
            exe.transform.FindChild("Introduction_2").GetComponent<Text>().text = "※途中でアプリを終了すると運動出来ません";
            // Swapping the ExeDoBtn sprite is the only visual sign of the offer; ExeDoBtn
            // re-checks these conditions except b_FeverAdShow.
            exe.transform.FindChild("ExeDoBtn").gameObject.GetComponent<Image>().sprite = s_ExeAdBtn;
        }
        else
        {

        }


    }
    public void ExeDoBtn()
    {
        if (SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint == 0 && SingletonMonoBehaviour<EventManager>.Instance.b_AdGet && SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH && SingletonMonoBehaviour<AdfuriManager>.Instance.i_network != 0)
        {
            // Do, buy and close are all locked by name so the menu cannot be changed while the
            // movie runs.
            GetComponent<Button>().interactable = false;
            GameObject.Find("ExeBuyBtn").GetComponent<Button>().interactable = false;
            GameObject.Find("ExeCloseBtn").GetComponent<Button>().interactable = false;
            StartCoroutine(ie_AdExe());
        }
        else
        {
            GetComponent<Button>().interactable = false;
            SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
            // i_ExcPoint is spent here, before leaving the scene.
            SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint--;
            SingletonMonoBehaviour<EventManager>.Instance.stopEsaBirth();
            // The count of Esa-tagged objects is saved before the scene changes; TapLevelupButton
            // and TapLibraryButton take the same count.
            SingletonMonoBehaviour<DataManager>.Instance.i_dispEsa = GameObject.FindGameObjectsWithTag("Esa").Length;
            SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("ExerciseScene", 1.0f, true);


        }
    }

    void ShowExebuyConfirmShow()
    {
        GameObject confirm = Instantiate(g_BuyConfirm, Vector3.zero, Quaternion.identity) as GameObject;
        confirm.name = "buyconfirm";
        // The confirmation sits inside the live ExerciseMenu copy at full scale; BuyNOBtn relies
        // on this parent to find the menu.
        Tools.setPapa(confirm, GameObject.Find("ExerciseMenu"));
        Tools.setLocalPosition(confirm, Vector3.zero);
        Tools.setLocalScale(confirm, Vector3.one);

    }

    public void BuyYESBtn()
    {
        Debug.Log("OPENPURCHASE");
        Debug.Log(AppC.GetConsumableItemCount("com.chip.akapuri.id_120"));
        // Only logs and opens the purchase view; the confirmation popup stays open.
        AppC.OpenPurchaseView();
    }

    public void BuyNOBtn()
    {
        GameObject exe = GameObject.Find("ExerciseMenu");
        // Re-enables every Button directly under ExerciseMenu that ExeBuyBtn disabled.
        foreach (Transform child in exe.transform)
        {
            if (child.GetComponent<Button>() != null)
            {
                child.GetComponent<Button>().interactable = true;
            }
        }

        // Expects this button to be a direct child of the confirmation popup, whose parent is the
        // menu.
        GameObject confirm = transform.parent.gameObject;
        foreach (Transform child in confirm.transform.parent.transform)
        {
            if (child.GetComponent<Image>() != null)
            {
                // Colors are set to white, not restored, so a child tinted some other colour
                // before ExeBuyBtn ran comes back white.
                child.GetComponent<Image>().color = Color.white;
            }
        }
        confirm.transform.parent.GetComponent<Image>().color = Color.white;

        Destroy(transform.parent.gameObject);
    }

    public void ExeBuyBtn()
    {
        // Disables and dims to half gray each sibling of this button, then the parent's own Image,
        // before opening the confirmation on top.
        foreach (Transform child in transform.parent.transform)
        {
            if (child.GetComponent<Button>() != null)
            {
                child.GetComponent<Button>().interactable = false;
            }
            if (child.GetComponent<Image>() != null)
            {
                child.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
        }
        transform.parent.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        ShowExebuyConfirmShow();
    }

    IEnumerator ie_AdExe()
    {
        // The one-frame wait lets the button locks from ExeDoBtn take effect; the status is then
        // checked again before the movie starts.
        yield return null;
        if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status == (int)STATUS_CODE.FINISH)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
            SingletonMonoBehaviour<UIManager>.Instance.BannerHide();
            AdfurikunMovieRewardUtility.instance.playMovieReward();
        }
        yield return null;

        // The two platform branches run identical steps: poll each frame until i_status reaches 4
        // or more, then grant the reward once and break.
        if (Application.platform == RuntimePlatform.Android)
        {
            while (true)
            {
                if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status >= 4)
                {
                    SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
                    SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
                    // The reward sets the point count to exactly 1 rather than adding, and
                    // clearing b_AdGet makes the rebuilt menu skip the movie offer.
                    SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint = 1;
                    SingletonMonoBehaviour<EventManager>.Instance.b_AdGet = false;
                    gameObject.GetComponent<Image>().sprite = s_ExeDoBtn;
                    // The current DateTime tick count is stored under ADMOVE and copied into
                    // s_TimeAd.
                    PlayerPrefs.SetString("ADMOVE", System.DateTime.Now.Ticks.ToString());
                    SingletonMonoBehaviour<DataManager>.Instance.s_TimeAd = PlayerPrefs.GetString("ADMOVE");
                    Destroy(GameObject.Find("ExerciseMenu"));
                    SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
                    // The menu is destroyed and built again through the BtnExercise object's own
                    // FooterButtons, so it reopens with normal texts and button.
                    GameObject.Find("BtnExercise").GetComponent<FooterButtons>().TapExerciseButton();

                    break;
                }
                yield return null;
            }
        }
        else
        {
            while (true)
            {
                if (SingletonMonoBehaviour<AdfuriManager>.Instance.i_status >= 4)
                {
                    SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
                    SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(true);
                    SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint = 1;
                    SingletonMonoBehaviour<EventManager>.Instance.b_AdGet = false;
                    gameObject.GetComponent<Image>().sprite = s_ExeDoBtn;
                    PlayerPrefs.SetString("ADMOVE", System.DateTime.Now.Ticks.ToString());
                    SingletonMonoBehaviour<DataManager>.Instance.s_TimeAd = PlayerPrefs.GetString("ADMOVE");
                    Destroy(GameObject.Find("ExerciseMenu"));
                    SingletonMonoBehaviour<FadeManager>.Instance.BlackOFF();
                    GameObject.Find("BtnExercise").GetComponent<FooterButtons>().TapExerciseButton();

                    break;
                }
                yield return null;
            }
        }


        // Runs in the same frame as the break, since no yield follows, so the banner is shown
        // again even though Destroy was just requested.
        PlayerPrefs.SetString("ADMOVE", SingletonMonoBehaviour<DataManager>.Instance.s_TimeAd);

        SingletonMonoBehaviour<UIManager>.Instance.BannerShow();
    }

    public void TapExeTutrial()
    {
        // Moves this button under an object named Foorter before building a menu copy whose close
        // and do buttons are grayed and locked.
        Tools.setPapa(gameObject, GameObject.Find("Foorter"));
        GameObject exe = Instantiate(ExerciseMenu, Vector3.zero, Quaternion.identity) as GameObject;
        // GameObject.Find picks up the freshly made menu copy, since it is active as soon as
        // Instantiate returns.
        GameObject.Find("ExeCloseBtn").GetComponent<Image>().color = Color.gray;
        GameObject.Find("ExeDoBtn").GetComponent<Image>().color = Color.gray;
        exe.name = "ExerciseMenu";
        exe.transform.SetParent(GameObject.Find("Canvas").transform);

        Tools.setLocalPosition(exe, ExerciseMenu.GetComponent<RectTransform>().localPosition);

        Tools.setLocalScale(exe, Vector3.zero);

        GetComponent<Button>().interactable = false;
        GameObject.Find("ExeCloseBtn").GetComponent<Button>().interactable = false;
        GameObject.Find("ExeDoBtn").GetComponent<Button>().interactable = false;
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();


    }
    public void TapExeDoTutrial()
    {
        // Works like the non-movie path of ExeDoBtn, but the Esa count is not saved.
        GetComponent<Button>().interactable = false;
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Default();
        SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint--;
        SingletonMonoBehaviour<EventManager>.Instance.stopEsaBirth();
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("ExerciseScene", 1.0f, true);
    }

    public void TapLevelupButton()
    {
        // i_tapLvBtn counts every tap; room buttons are hidden only while b_tutrial is set.
        SingletonMonoBehaviour<EventManager>.Instance.i_tapLvBtn++;
        SingletonMonoBehaviour<EventManager>.Instance.stopEsaBirth();
        SingletonMonoBehaviour<DataManager>.Instance.i_dispEsa = GameObject.FindGameObjectsWithTag("Esa").Length;

        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LvMenuScene", 1.0f, true);
        if (SingletonMonoBehaviour<DataManager>.Instance.b_tutrial)
        {
            SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);
        }
    }

    public void TapLibraryButton()
    {


        // Unlike the level button, the fade is started before spawning stops and before the Esa
        // count is saved.
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("LibMenuScene", 1.0f, true);
        SingletonMonoBehaviour<EventManager>.Instance.stopEsaBirth();

        SingletonMonoBehaviour<DataManager>.Instance.i_dispEsa = GameObject.FindGameObjectsWithTag("Esa").Length;
    }

    public void TapCopyRightButton()
    {
        // Same steps as TapExerciseButton: gray overlay, menu copy at the prefab position and zero
        // scale, room buttons hidden, camera zoomed.
        SingletonMonoBehaviour<FadeManager>.Instance.GlayON();

        GameObject menu = Instantiate(CopyRightMenu, Vector3.zero, Quaternion.identity) as GameObject;
        menu.name = "CopyRightMenu";
        menu.transform.SetParent(GameObject.Find("Canvas").transform);

        Tools.setLocalPosition(menu, CopyRightMenu.GetComponent<RectTransform>().localPosition);
        Tools.setLocalScale(menu, Vector3.zero);
        SingletonMonoBehaviour<UIManager>.Instance.DispRoomBtns(false);

        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();
    }

    public void PointOn()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(0);
        // Sound effect 0 plays, then this button takes the UI selection.
        GetComponent<Button>().Select();
    }
    public void PointExit()
    {
        // Selection moves to the object named SelectBtn, so one must exist and be active or Find
        // returns null and this throws.
        GameObject.Find("SelectBtn").GetComponent<Button>().Select();
    }
    // Update is called once per frame
    void Update()
    {


    }
}
