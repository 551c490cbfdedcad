/*
 * Builds the reward list by creating 20 pages from g_LibPage under Content, naming each by its
 * 0-based index, and filling each page according to its Ai_Goh entry. Entries above zero show
 * their real sprite, quest text and name. Other entries are tinted blue, made untappable and given
 * a question-mark name, though their quest text is still shown. The count of entries above zero is
 * then written over the array length.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibGohBack : MonoBehaviour {
    public GameObject g_LibPage;

	void Start () {
        GameObject content = GameObject.Find("Content");
        // This loop reads Ai_Goh[0] through Ai_Goh[19], so the array needs at least 20 entries.
        for (int i = 0; i < 20; i++) {
            GameObject g_page = (GameObject)Instantiate(g_LibPage, Vector3.zero, Quaternion.identity);
            g_page.transform.SetParent(content.transform);
            Tools.setLocalScale(g_page, Vector3.zero);
            g_page.name = ""+i;
            if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[i] > 0) {
                // Value 3 marks an entry that has already been viewed, which is what the list
                // buttons store, so its New badge is removed.
                if (SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh[i] == 3) {
                    Destroy(g_page.transform.FindChild("New").gameObject);
                }
                g_page.transform.FindChild("goh").GetComponent<Image>().sprite = SingletonMonoBehaviour<LibraryManager>.Instance.As_Gohoubi[i];
                g_page.transform.FindChild("Intro").GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_GohQuest[i];
                g_page.transform.FindChild("Name").GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_GohName[i];
            }
            else {
                Destroy(g_page.transform.FindChild("New").gameObject);
                g_page.GetComponent<BoxCollider2D>().enabled = false;
                g_page.transform.FindChild("goh").GetComponent<Image>().color = new Color(0.0f, 0.0f, 1.0f, 1.0f);
                g_page.transform.FindChild("Intro").GetComponent<Text>().text = SingletonMonoBehaviour<LibraryManager>.Instance.Ast_GohQuest[i];
                g_page.transform.FindChild("Name").GetComponent<Text>().text = "?????";
            }
        }
        //取得率
        int all = 0;
        foreach (int n in SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh)
        {
            if (n > 0) { all++; }
        }
        GameObject.Find("Complete").GetComponent<Text>().text = "収集率：" + all + "/" + SingletonMonoBehaviour<DataManager>.Instance.Ai_Goh.Length;
    }

	void Update () {
	}
}
