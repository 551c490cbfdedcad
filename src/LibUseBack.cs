/*
 * Builds the usable-item list by placing 20 pages from g_LibPage under Content, naming each by its
 * 0-based index, and filling each according to Ai_Use. Entries above zero show their sprite, intro
 * and name. Other entries are dimmed, tinted blue, given question-mark text and made untappable.
 * The count of entries above zero is then written over the array length.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibUseBack : MonoBehaviour {
    public GameObject g_LibPage;

	void Start () {
        GameObject content = GameObject.Find("Content");
        for (int i = 0; i < 20; i++) {
            GameObject g_page = (GameObject)Instantiate(g_LibPage, Vector3.zero, Quaternion.identity);
            g_page.transform.SetParent(content.transform);
            Tools.setLocalScale(g_page, Vector3.zero);
            g_page.name = "" + i;
            if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Use[i] > 0) {
                // Value 2 marks an entry that has already been seen, matching what LibUseListBtn
                // stores, so its New badge is removed.
                if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Use[i] == 2) {
                    Destroy(g_page.transform.FindChild("New").gameObject);
                }
                g_page.transform.FindChild("use").GetComponent<Image>().sprite = SingletonMonoBehaviour<LibraryManager>.Instance.As_Usemono[i];
                g_page.transform.FindChild("Intro").GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_UseIntro[i];
                g_page.transform.FindChild("Name").GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_UseName[i];
            }
            else {
                Destroy(g_page.transform.FindChild("New").gameObject);
                // The page background is set to half-grey at half opacity to mark it as locked.
                g_page.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

                g_page.transform.FindChild("use").GetComponent<Image>().color = new Color(0.0f, 0.0f, 1.0f, 1.0f);
                g_page.transform.FindChild("Intro").GetComponent<Text>().text = "??????";
                g_page.transform.FindChild("Name").GetComponent<Text>().text = "????";
                g_page.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        //取得率
        int all = 0;
        foreach (int n in SingletonMonoBehaviour<DataManager>.Instance.Ai_Use)
        {
            if (n > 0) { all++; }
        }
        GameObject.Find("Complete").GetComponent<Text>().text = "収集率：" + all + "/" + SingletonMonoBehaviour<DataManager>.Instance.Ai_Use.Length;
    }

	void Update () {
	}
}
