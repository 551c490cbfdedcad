/*
 * Awards one-time rewards in the room scene and shows each one as an animated popup with a stamp.
 * checkQuest compares counters and flag arrays held by DataManager against Settings thresholds,
 * sets each newly met slot of Ai_Goh to 1 and calls poppop. poppop starts a coroutine that waits
 * until the room is idle, then freezes input and time, fades, and grows a popup from newPopUp1. It
 * then chains ie_Stamp, which copies the matching cell's stamp onto the popup, marks the slot
 * MOVED and saves. A slot below zero counts as not yet earned.
 */
using UnityEngine;
using System.Collections;

public class QuestManager : SingletonMonoBehaviour<QuestManager>
{
    public GameObject PopUp;
    public GameObject newPopUp1;
    public GameObject newPopUp2;
    public GameObject g_Stamp;
    // Use this for initialization
    public void Awake()
    {
        // Instances are tagged QuestManager. If a copy already survives from an earlier scene,
        // this new one removes itself; otherwise it is kept across scene loads. Destroy is
        // deferred to the end of the frame, so the Instance check below still runs.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("QuestManager");
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }

        // Second guard: any object other than the one Instance resolves to is destroyed and stops
        // here.
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }
    }
    void Start()
    {
    }

    public void checkQuest()
    {
        // Rewards are only checked in the room scene; elsewhere the counters are left as they are
        // until a later call.
        if (Application.loadedLevelName != "RoomScene")
            return;

        // Each block sets its slot to 1 before queuing the popup, so a repeated checkQuest call
        // sees a non-negative value and never queues the same reward twice.
        if (DataManager.Instance.Ai_Goh[0] < 0 && DataManager.Instance.i_level == 2)
        {
            
                DataManager.Instance.Ai_Goh[0] = 1;
                poppop(7, 0);
                
            
           
            
            
            
        }
        
        //ツイートする
        if (DataManager.Instance.Ai_Goh[1] < 0 && DataManager.Instance.b_tweet)
        {
            
            DataManager.Instance.Ai_Goh[1] = 1;
            DataManager.Instance.b_tweet = false;
            poppop(6, 1);
               
            
        }
        
        //垢太郎をなでた回数が～
        switch (DataManager.Instance.i_akaTap)
        {
            // Matching is exact: a tap slot is granted only when the count equals its threshold at
            // the moment checkQuest runs. Case labels require the Settings values to be constants.
            case Settings.AkaTapCnt_1:
                if (DataManager.Instance.Ai_Goh[2] < 0)
                {
                    DataManager.Instance.Ai_Goh[2] = 1;
                    poppop(0, 2);
                }
                break;
            case Settings.AkaTapCnt_2:
                if (DataManager.Instance.Ai_Goh[3] < 0)
                {
                    DataManager.Instance.Ai_Goh[3] = 1;
                    poppop(0, 3);
                }
                break;
            case Settings.AkaTapCnt_3:
                if (DataManager.Instance.Ai_Goh[4] < 0)
                {
                    DataManager.Instance.Ai_Goh[4] = 1;
                    poppop(0, 4);
                }
                break;
            case Settings.AkaTapCnt_4:
                if (DataManager.Instance.Ai_Goh[5] < 0)
                {
                    DataManager.Instance.Ai_Goh[5] = 1;
                    poppop(0, 5);
                }
                break;
            case Settings.AkaTapCnt_5:
                if (DataManager.Instance.Ai_Goh[6] < 0)
                {
                    DataManager.Instance.Ai_Goh[6] = 1;
                    poppop(0, 6);
                }
                break;

            default:
                break;
        }
        
        //エサをあたえた回数が～
        if (DataManager.Instance.i_esaGet >= Settings.EsaTapCnt_1 && DataManager.Instance.Ai_Goh[7] < 0)
        {
            DataManager.Instance.Ai_Goh[7] = 1;
            poppop(1, 7);
        }
        if (DataManager.Instance.i_esaGet >= Settings.EsaTapCnt_2 && DataManager.Instance.Ai_Goh[8] < 0)
        {
            DataManager.Instance.Ai_Goh[8] = 1;
            poppop(1, 8);
        }
        if (DataManager.Instance.i_esaGet >= Settings.EsaTapCnt_3 && DataManager.Instance.Ai_Goh[9] < 0)
        {
            DataManager.Instance.Ai_Goh[9] = 1;
            poppop(1, 9);
        }
        if (DataManager.Instance.i_esaGet >= Settings.EsaTapCnt_4 && DataManager.Instance.Ai_Goh[10] < 0)
        {
            DataManager.Instance.Ai_Goh[10] = 1;
            poppop(1, 10);
        }
        if (DataManager.Instance.i_esaGet >= Settings.EsaTapCnt_5 && DataManager.Instance.Ai_Goh[11] < 0)
        {
            DataManager.Instance.Ai_Goh[11] = 1;
            poppop(1, 11);
        }
        
        //のるかそるかの回数が～
        switch (DataManager.Instance.i_exeCnt)
        {
            // As with the tap rewards, exercise slots 12 to 16 need the count to equal a threshold
            // exactly.
            case Settings.ExerciseCnt_1:
                if (DataManager.Instance.Ai_Goh[12] < 0)
                {
                    DataManager.Instance.Ai_Goh[12] = 1;
                    poppop(2, 12);
                }
                break;
            case Settings.ExerciseCnt_2:
                if (DataManager.Instance.Ai_Goh[13] < 0)
                {
                    DataManager.Instance.Ai_Goh[13] = 1;
                    poppop(2, 13);
                }
                break;
            case Settings.ExerciseCnt_3:
                if (DataManager.Instance.Ai_Goh[14] < 0)
                {
                    DataManager.Instance.Ai_Goh[14] = 1;
                    poppop(2, 14);
                }
                break;
            case Settings.ExerciseCnt_4:
                if (DataManager.Instance.Ai_Goh[15] < 0)
                {
                    DataManager.Instance.Ai_Goh[15] = 1;
                    poppop(2, 15);
                }
                break;
            case Settings.ExerciseCnt_5:
                if (DataManager.Instance.Ai_Goh[16] < 0)
                {
                    DataManager.Instance.Ai_Goh[16] = 1;
                    poppop(2, 16);
                }
                break;

            default:
                break;
        }


        //ユートの記憶全開
        bool b_full = true;
        // b_full starts true and any false entry clears it, so an empty array also counts as
        // complete. It is reset to true before each of the three arrays.
        if (DataManager.Instance.Ai_Goh[17] < 0)
        {
            foreach (bool b in DataManager.Instance.Ab_Aka_y)
            {
                if (!b)
                    b_full = false;
            }
            if (b_full)
            {
                DataManager.Instance.Ai_Goh[17] = 1;
                poppop(3, 17);
            }
        }

        //カイの記憶全開
        b_full = true;
        if (DataManager.Instance.Ai_Goh[18] < 0)
        {
            foreach (bool b in DataManager.Instance.Ab_Aka_x)
            {
                if (!b)
                    b_full = false;
            }
            if (b_full)
            {
                DataManager.Instance.Ai_Goh[18] = 1;
                poppop(4, 18);
            }
        }

        //ロウの記憶全開
        b_full = true;
        if (DataManager.Instance.Ai_Goh[19] < 0)
        {
            foreach (bool b in DataManager.Instance.Ab_Aka_r)
            {
                if (!b)
                    b_full = false;
            }
            if (b_full)
            {
                DataManager.Instance.Ai_Goh[19] = 1;
                poppop(5, 19);
            }
        }
        



    }

    /// <summary>
    /// Adds 1 so the popup chain works with one-based numbers. For example, slot 2 becomes 3,
    /// ie_Stamp looks up the object named "3", and then writes back to Ai_Goh[2].
    /// </summary>
    public void poppop(int i_cat, int i_spNo)
    {
        StartCoroutine(ie_NewPopUp(i_cat, i_spNo + 1));
    }
    /// <summary>
    /// Waits at least one second, then polls every frame until the room is idle: no event, cake,
    /// fade or zoom layer may be active. CL_Zoom1 below sets the touch layer to 8, and nothing in
    /// this class sets it back to 0. Other queued popups therefore keep waiting after the first one
    /// passes.
    /// </summary>
    IEnumerator ie_NewPopUp(int i_cat, int i_spNo)
    {
        Debug.Log("pop up is ready. appear as soon as possible.");
        yield return new WaitForSeconds(1.0f);
        while (true)
        {
            
            if (Application.loadedLevelName == "RoomScene" &&
                        TouchManager.Instance.i_Layer == 0 &&
                        !EventManager.Instance.b_cra100 &&
                        !EventManager.Instance.b_crash &&
                        GameObject.FindWithTag("hollcake") == null &&
                        !EventManager.Instance.b_fever &&
                        !EventManager.Instance.b_levelup &&
                        !EventManager.Instance.b_crashed &&
                        EventManager.Instance.b_repeared &&
                        !FadeManager.Instance.b_fadeScene)
            {
                Debug.Log("::::::::pppppoppppppppppp:::::" + FadeManager.Instance.b_fadeScene);
                
                break; 
            }
            
            yield return null;
        }
        // Locks input, pauses time and hides the room buttons for the popup. Only touch is turned
        // back on, at the end of ie_Stamp.
        TouchManager.Instance.b_enable = false;
        DataManager.Instance.b_timestop = true;
        UIManager.Instance.DispRoomBtns(false);
        TouchManager.Instance.CL_Zoom1();
        
        // Two fades, each 0.4 s long, run one after the other before the popup appears.
        FadeManager.Instance.FadeImage(0.4f, true, false);
        yield return new WaitForSeconds(0.5f);

        FadeManager.Instance.FadeImage(0.4f, false, false);
        yield return new WaitForSeconds(0.4f);


        GameObject popUp = Instantiate(newPopUp1, Vector3.zero, Quaternion.identity) as GameObject;
        popUp.name = "popup";
        Tools.setPapa(popUp, GameObject.Find("Canvas"));

        Tools.setLocalPosition(popUp, new Vector3(0, 65f, 0));
        // The popup starts at 1% size, placed 65 units above the origin of its Canvas parent.
        Tools.setLocalScale(popUp, new Vector3(0.01f, 0.01f, 0.01f));

        Vector3 fop = new Vector3(0.01f, 0.01f, 0.01f);
        Vector3 top = new Vector3(1, 1, 1);
        float s_t = Time.time;
        float m_t = 0.2F;
        

        SoundManager.Instance.PlaySE(27);
        while (true)
        {
            // Scale grows linearly over m_t = 0.2 s; at 0.1 s, t is 0.5 and the scale is 0.505.
            // Vector3.Lerp clamps t, so the last frame, where t is above 1, lands exactly on full
            // size.
            float t = (Time.time - s_t) / m_t;
            popUp.GetComponent<RectTransform>().localScale = Vector3.Lerp(fop, top, t);
            if (1.0f < t)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.05f);

        // A short settle: full size, then 98% for 0.02 s, then full size again.
        popUp.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        yield return new WaitForSeconds(0.02f);

        popUp.GetComponent<RectTransform>().localScale = new Vector3(0.98f, 0.98f, 0.98f);
        yield return new WaitForSeconds(0.02f);

        popUp.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

        
        // Runs as a separate coroutine, so the stamp's delays happen after this one has finished.
        StartCoroutine(ie_Stamp(popUp, i_spNo));
    }

    /// <summary>
    /// Places a stamp on the popup for the one-based number no and records the reward as shown.
    /// </summary>
    IEnumerator ie_Stamp(GameObject papa, int no)
    {
        yield return new WaitForSeconds(0.3f);

        SoundManager.Instance.volume.SE = 1;
        // Finds the library cell whose object name is the number as text, such as "5", and reuses
        // the sprite of its "stamp" child.
        GameObject cell = GameObject.Find(no + string.Empty);
        GameObject stamp = Instantiate(g_Stamp, Vector3.zero, Quaternion.identity) as GameObject;
        stamp.GetComponent<UnityEngine.UI.Image>().sprite = cell.transform.FindChild("stamp").GetComponent<UnityEngine.UI.Image>().sprite;
        stamp.name = "STAMP";
        // The stamp is parented to the cell and given its size and position there, then moved
        // under the popup.
        Tools.setPapa(stamp, cell);
        Tools.setLocalScale(stamp, Vector3.one * 0.8f);
        Tools.setLocalPosition(stamp, Vector3.zero);
        Tools.setPapa(stamp, papa);

        yield return new WaitForSeconds(0.3f);
        SoundManager.Instance.PlaySE(18);
        SoundManager.Instance.PlaySE(18);
        // Converts back to the zero-based slot and marks it MOVED, then refreshes the library mark
        // and saves so the status persists.
        DataManager.Instance.Ai_Goh[no - 1] = (int)DataManager.LIB_STATUS.MOVED;
        
        EventManager.Instance.showLibMark();
        DataManager.Instance.SaveData();
        TouchManager.Instance.b_enable = true;
        yield return null;
    }

    /// <summary>
    /// Builds a popup under Header, 150 units below the prefab's own position, with the reward
    /// image As_Gohoubi[i_spNo]. The message depends on i_cat: 0 to 2 show the current counter, 3
    /// to 5 a completed record, 6 a tweet, 7 a review, and any other value leaves it empty. It then
    /// fades, grows to 101% and settles at full size; time stays paused and the room buttons stay
    /// hidden when it ends.
    /// </summary>
    IEnumerator ie_poppop(int i_cat, int i_spNo)
    {
        GameObject popUp = Instantiate(PopUp, Vector3.zero, Quaternion.identity) as GameObject;
        popUp.name = "popup";
        popUp.transform.SetParent(GameObject.Find("Header").transform);

        Tools.setLocalPosition(popUp, PopUp.GetComponent<RectTransform>().localPosition - new Vector3(0, 150f, 0));
        Tools.setLocalScale(popUp, new Vector3(0.01f, 0.01f, 0.01f));
        
        DataManager.Instance.b_timestop = true;
        UIManager.Instance.DispRoomBtns(false);
        TouchManager.Instance.CL_Zoom1();

        
        popUp.transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().sprite = LibraryManager.Instance.As_Gohoubi[i_spNo];


        string str_get = string.Empty;
        switch (i_cat)
        {
            #region あかT0

            case 0:
                str_get = "垢太郎を" + DataManager.Instance.i_akaTap + "回なでました！";
                break;
            #endregion あかT0

            #region あかT1

            case 1:
                str_get = "餌を" + DataManager.Instance.i_esaGet + "個与えました！";
                break;
            #endregion あかT1

            #region あかT2

            case 2:
                str_get = "運動を" + DataManager.Instance.i_exeCnt + "回しました！";
                break;
            #endregion あかT2

            #region あかT3

            case 3:
                str_get = "ユートの記録コンプリートです！";
                break;
            #endregion あかT3

            #region あかT4

            case 4:
                str_get = "カイの記録コンプリートです！";
                break;

            #endregion あかT4

            #region あかT5

            case 5:
                str_get = "ロウの記録コンプリートです！";
                break;
            #endregion あかT5

            #region あかT6

            case 6:
                str_get = "初めてツイートしました！";
                break;

            #endregion あかT6

            #region あかT7

            case 7:
                str_get = "初めてレビューしました！！";
                break;
            #endregion あかT7

            default:
                break;
        }
        popUp.transform.FindChild("Getter").GetComponent<UnityEngine.UI.Text>().text = str_get;
        popUp.transform.FindChild("Intro").GetComponent<UnityEngine.UI.Text>().text = LibraryManager.Instance.Ast_GohName[i_spNo] + "GET!!";

        FadeManager.Instance.FadeImage(0.4f, true, false);
        yield return new WaitForSeconds(0.5f);

        FadeManager.Instance.FadeImage(0.4f, false, false);
        yield return new WaitForSeconds(0.4f);

        Vector3 fop = new Vector3(0.01f, 0.01f, 0.01f);
        Vector3 top = new Vector3(1.01f, 1.01f, 1.01f);
        float s_t = Time.time;
        float m_t = 0.2F;

        while (true)
        {
            float t = (Time.time - s_t) / m_t;
            popUp.GetComponent<RectTransform>().localScale = Vector3.Lerp(fop, top, t);
            if (1.0f < t)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(0.05f);

        popUp.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        yield return new WaitForSeconds(0.02f);

        popUp.GetComponent<RectTransform>().localScale = new Vector3(0.98f, 0.98f, 0.98f);
        yield return new WaitForSeconds(0.02f);

        popUp.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }


    /// <summary>
    /// Waits 1.3 s, then fades obj and its Text and Image children from opaque to clear over 1 s.
    /// The alpha is the x component of the Lerp, which runs from 1 to 0. obj is destroyed
    /// afterwards.
    /// </summary>
    IEnumerator ie_popup(GameObject obj)
    {
        yield return new WaitForSeconds(1.3f);
        Vector3 fop = new Vector3(1, 0, 0);
        Vector3 top = new Vector3(0, 1, 1);
        float s_t = Time.time;
        float m_t = 1.0F;
        while (true)
        {
            float t = (Time.time - s_t) / m_t;
            obj.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, Vector3.Lerp(fop, top, t).x);
            obj.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = new Color(1, 1, 1, Vector3.Lerp(fop, top, t).x);
            obj.transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, Vector3.Lerp(fop, top, t).x);
            if (t > 1)
                break;
            yield return null;
        }
        Destroy(obj);
        yield return null;
    }

    void Update()
    {
        
    }
}
