/*
 * Builds the library screen. Start plays BGM 1, creates ten pages under Content and gives each
 * page's four cells sequential numeric names. It then writes the collection rate into the Complete
 * text. The rate is the number of true flags across the Ab_Aka_c, _y, _x and _r arrays over their
 * combined length.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibAkaBackCtrl : MonoBehaviour
{
    public GameObject g_LibPage;
    // Use this for initialization
    void Start()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(1);
        GameObject cont = GameObject.Find("Content");
        for (int i = 0; i < 10; i++)
        {

            GameObject page = (GameObject)Instantiate(g_LibPage, Vector3.zero, Quaternion.identity);
            page.name = "Page" + (i + 1);
            page.transform.SetParent(cont.transform);
            Tools.setLocalScale(page, Vector3.zero);

            // Cells are numbered 4i to 4i+3 in the order TL, TR, BL, BR; page 3 (i = 2) gets cells
            // 8, 9, 10 and 11, so ten pages give the names 0 to 39.
            int s1 = 0 + 4 * i;
            int s2 = 1 + 4 * i;
            int s3 = 2 + 4 * i;
            int s4 = 3 + 4 * i;

            page.transform.FindChild("TL").name = s1.ToString();
            page.transform.FindChild("TR").name = s2.ToString();
            page.transform.FindChild("BL").name = s3.ToString();
            page.transform.FindChild("BR").name = s4.ToString();


            // These lookups find cells by the names just assigned, so the renaming above must come
            // first; each cell's inner image becomes aka plus the cell number.
            GameObject.Find(s1.ToString()).transform.FindChild("Image0").name = "aka" + s1.ToString();
            GameObject.Find(s2.ToString()).transform.FindChild("Image1").name = "aka" + s2.ToString();
            GameObject.Find(s3.ToString()).transform.FindChild("Image2").name = "aka" + s3.ToString();
            GameObject.Find(s4.ToString()).transform.FindChild("Image3").name = "aka" + s4.ToString();

        }

        /* 全体の進行割合のとこ */
        int i_max = SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_c.Length + SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r.Length + SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_x.Length + SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_y.Length;//合計
        int i_phase = 0;
        /* 初期赤太郎 */
        for (int i = 0; i < SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_c.Length; i++)
        {
            if (SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_c[i])
            {
                i_phase++;
            }
        }
        /* 各LvのTrueを数える */
        for (int i = 0; i < SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r.Length; i++)
        {
            // The y, x and r flags are counted in one loop bounded by Ab_Aka_r's length, so the y
            // and x arrays must be at least that long.
            if (SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_y[i])
            {
                i_phase++;
            }
            if (SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_x[i])
            {
                i_phase++;
            }
            if (SingletonMonoBehaviour<DataManager>.Instance.Ab_Aka_r[i])
            {
                i_phase++;
            }
        }

        GameObject.Find("Complete").GetComponent<Text>().text = "収集率：" + i_phase + "/" + i_max;


    }

    // Update is called once per frame
    void Update()
    {

    }
}
