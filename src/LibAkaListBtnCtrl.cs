/*
 * Drives one cell of the library grid, identified by its numeric object name. Start picks the
 * cell's flag and sprite arrays in ChangeImage. An unlocked cell shows its sprite with the
 * collider on; a locked one is tinted blue with the collider off. A tap has two steps:
 * OnTriggerEnter2D arms b_touch on a quick Touch-tagged contact, and Update calls TriggerActioin
 * on mouse release if it is still armed. Scrolling, a touch held 0.3 seconds or more, or
 * overlapping HeaderPanel disarms it. TriggerActioin passes the cell's data to LibraryManager and
 * opens the zoom view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LibAkaListBtnCtrl : MonoBehaviour
{

    int thisNo;
    int thisNo2;
    bool b_touch;
    public GameObject zoomObj;
    int i_lv;
    int i_chara;

    ScrollRect scroll;

    // Use this for initialization
    void Start()
    {
        // Cells 38 and 39 are removed before any parsing, so only cells 0 to 37 go on.
        if (this.name == "38" || this.name == "39")
        {
            Destroy(this.gameObject);
            return;
        }

        // int.Parse throws if the object name is not an integer, so every cell must be named with
        // its number.
        thisNo = int.Parse(this.name);
        thisNo2 = thisNo;



        // The New badge stays only for status NEW; -1 and 2 remove it, and any other value leaves
        // it.
        switch (SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[thisNo2])
        {
            case -1:
                Destroy(transform.FindChild("New").gameObject);
                break;
            case (int)DataManager.LIB_STATUS.NEW:
                break;
            case 2:
                Destroy(transform.FindChild("New").gameObject);
                break;
            default:
                break;
        }

        Debug.Log(thisNo);

        ChangeImage();

        scroll = GameObject.Find("ScrollView").GetComponent<ScrollRect>();
        // Any scroll movement cancels a pending tap, so dragging the list does not open the zoom
        // view.
        scroll.onValueChanged.AddListener(ResetTouch);

    }

    void ResetTouch(Vector2 vec2)
    {
        b_touch = false;
    }

    void ChangeImage()
    {
        bool[] Ab = null;
        Sprite[] As = null;

        switch (thisNo)
        {
            case 0:
                Ab = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_c;
                // Cell 0 forces Ab_Aka_c[0] to true, so the first entry shows as unlocked; i_chara
                // -1 sends it to the same direct-index branch as cells 1 to 7.
                Ab[0] = true;
                As = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_c;
                i_chara = -1;
                i_lv = thisNo;
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                Ab = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_c;
                As = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_c;
                i_chara = 0;
                i_lv = thisNo;
                break;
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
                Ab = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_y;
                As = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_y;
                i_chara = 1;
                i_lv = thisNo;
                break;
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
                Ab = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_x;
                As = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_x;
                i_chara = 2;
                // i_lv falls in 8 to 17 for every group after the first: cell 18 gives 8, cell 28
                // gives 8, and cell 8 is already 8.
                i_lv = thisNo - 10;
                break;
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
                Ab = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r;
                As = SingletonMonoBehaviour<LibraryManager>.Instance.As_Aka_r;
                i_chara = 3;
                i_lv = thisNo - 20;
                break;
            case 38:
            case 39:
                Destroy(this.gameObject);
                return;
            default:
                break;
        }

        if (i_chara > 0)
        {
            // Subtracting 8 turns that 8-to-17 range into array indexes 0 to 9; for example, cell
            // 23 has i_lv 13 and reads Ab_Aka_x[5] and As_Aka_x[5].
            if (Ab[i_lv - 8])
            {
                this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite = As[i_lv - 8];
            }
            else
            {
                /* 未開示状態 選べないようにする */
                this.gameObject.transform.GetChild(1).GetComponent<Image>().color = new Color(0.0f, 0.0f, 1.0f, 1.0f);
                // With its collider off, a locked cell raises no trigger, so it cannot be armed
                // for a tap.
                this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        else
        {
            if (Ab[i_lv])
            {
                this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite = As[i_lv];
                /* ズームしてるのは最初から組み込んでおく。1と重複しないように */
                SingletonMonoBehaviour<LibraryManager>.Instance.s_zoomSp = As[i_lv];
            }
            else
            {
                /* 未開示状態 選べないようにする */
                this.gameObject.transform.GetChild(1).GetComponent<Image>().color = new Color(0.0f, 0.0f, 1.0f, 1.0f);
                this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                Debug.Log("????");
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only a contact arriving while touch time is under 0.3 seconds counts. The Touch object
        // is destroyed on that contact, and the tap completes later on mouse release in Update.
        if (col.gameObject.tag == "Touch" && SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime < 0.3f)
        {
            if (GameObject.FindWithTag("Touch") != null)
            {
                Destroy(GameObject.FindWithTag("Touch"));
            }
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(0);
            b_touch = true;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        //Headerはタップ判定取れたら再度DrugCが設定してくる
        if (col.gameObject.name == "HeaderPanel")
        {

            // While HeaderPanel overlaps the cell, any armed tap is cancelled on every physics
            // step.
            b_touch = false;
        }
    }


    void TriggerActioin()
    {
        SingletonMonoBehaviour<FadeManager>.Instance.GlayON();
        SingletonMonoBehaviour<TouchManager>.Instance.CL_Zoom1();

        // i_index keeps the raw cell number while i_level holds the story level, so cells in
        // different groups can share a level.
        SingletonMonoBehaviour<LibraryManager>.Instance.i_index = thisNo;
        SingletonMonoBehaviour<LibraryManager>.Instance.i_chara = i_chara;

        // The cell's level is the story level, except that cells of levels 15-17 replay the
        // non-happy stories of levels 12-14. b_happy is never reset for other levels.
        SingletonMonoBehaviour<LibraryManager>.Instance.i_level = i_lv;
        // For example, cell 25 has i_lv 15 and opens level 12 with b_happy false, while cell 22
        // opens level 12 with b_happy true.
        switch (i_lv)
        {
            case 12:
            case 13:
            case 14:
                SingletonMonoBehaviour<LibraryManager>.Instance.b_happy = true;
                break;
            case 15:
                SingletonMonoBehaviour<LibraryManager>.Instance.i_level = 12;
                SingletonMonoBehaviour<LibraryManager>.Instance.b_happy = false;
                break;
            case 16:
                SingletonMonoBehaviour<LibraryManager>.Instance.i_level = 13;
                SingletonMonoBehaviour<LibraryManager>.Instance.b_happy = false;
                break;
            case 17:
                SingletonMonoBehaviour<LibraryManager>.Instance.i_level = 14;
                SingletonMonoBehaviour<LibraryManager>.Instance.b_happy = false;
                break;
            default:
                break;
        }


        // The zoom sprite comes from the cell's displayed image and overrides whatever ChangeImage
        // stored earlier.
        SingletonMonoBehaviour<LibraryManager>.Instance.s_zoomSp = this.gameObject.transform.GetChild(1).GetComponent<Image>().sprite;

        GameObject prev = (GameObject)Instantiate(zoomObj, Vector3.zero, Quaternion.identity);
        prev.transform.SetParent(GameObject.Find("FadeBlack").transform);
        Tools.setLocalPosition(prev, zoomObj.GetComponent<RectTransform>().localPosition);
        Tools.setLocalScale(prev, Vector3.zero);

        b_touch = false;

        /* ninewはAtari消して取得したことを認識しておく */
        if (transform.FindChild("New") != null)
        {
            Destroy(transform.FindChild("New").gameObject);
            // Opening a cell removes its badge and sets Ai_Aka to 2, the status for which Start
            // removes the badge on later loads.
            SingletonMonoBehaviour<DataManager>.Instance.Ai_Aka[thisNo2] = 2;
        }

    }

    // Update is called once per frame
    void Update()
    {
        //0.3秒タッチ判定取れなかったらボタンタップを無効にしてずらす(ドラッグ)
        if (SingletonMonoBehaviour<TouchManager>.Instance.f_TouchTime >= 0.3f)
        {
            b_touch = false;
        }

        // The action fires on release, not on contact, so the scroll and hold checks have until
        // then to cancel it.
        if (Input.GetMouseButtonUp(0) && b_touch)
        {
            TriggerActioin();

        }
    }
}
