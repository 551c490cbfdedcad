/*
 * Plays a character's hit and tap effects when the number keys are pressed. Keys 1 and 2 fire
 * animator triggers. Key 3 starts kiraan, which spawns an image at a random point within the
 * Akatarou rectangle and, from that same point, starts the ring and sukaan coroutines. Key 3 also
 * restarts or triggers the punipuni animation. Key 5 enlarges and moves the Percentage object.
 * Each effect instantiates a prefab under the scene object AkaOut and destroys it when its
 * coroutine ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class crashTestCtrl : MonoBehaviour {

    //キャラクターのanimator
    Animator anim;
    //ゲージ生成用のゲームオブジェクト
    public GameObject g_gauge;
    //カスと生成用ゲームオブジェクト
    public GameObject g_kasu;
    //指名手配書生成用ゲームオブジェクト
    public GameObject g_shaan;
    //「AKAッ」生成用ゲームオブジェクト
    public GameObject g_kiraan;
    //ゲージ用のスプライト変更配列
    public Sprite[] As_gauge;

    //punipuni-のステートハッシュ値
    string str_TAPR = "BaseLayer.punipuni";

    // Use this for initialization
    void Start () 
    {
        // Update depends on this cached Animator, and Unity runs Start before the first Update.
        anim = this.GetComponent<Animator>();
    }

    //カスの画像が回転しながら画面左上に飛んでく演出
    void sukaan(Vector3 pos)
    {
        // The effect runs as a coroutine, so it proceeds over later frames while the caller
        // returns at once.
        StartCoroutine(ie_sukaan(pos));
    }

    //カスの画像が回転しながら画面左上に飛んでく演出
    IEnumerator ie_sukaan(Vector3 pos)
    {
        //カス画像のプレハブ生成
        GameObject obj = Instantiate(g_kasu, Vector3.zero, Quaternion.identity) as GameObject;
        //生成した画像オブジェクト名「kasuun」を格納
        obj.name = "kasuun";
        //生成したオブジェクトの親をAkaOutにする
        Tools.setPapa(obj, GameObject.Find("AkaOut"));
        //生成したオブジェクトのスケールを1にする
        Tools.setLocalScale(obj, Vector3.one);
        //生成したオブジェクトのポジション設定
        Tools.setLocalPosition(obj, new Vector3(0, 0, -100));


        //0 or 1のランダムな正数
        int irand = Random.Range(0, 2);
        //1ならアニメーション"t_suka1"、0ならアニメーション"t_suka2"
        if (irand == 1)
        {
            // The int overload of Random.Range excludes its upper bound, so irand is 0 or 1, and
            // each trigger has an even chance.
            obj.transform.GetChild(0).GetComponent<Animator>().SetTrigger("t_suka1");
        }
        else
        {
            obj.transform.GetChild(0).GetComponent<Animator>().SetTrigger("t_suka2");
        }

        //カス画像の子（画像）をゲームオブジェクトに格納
        GameObject kasu = obj.transform.GetChild(0).gameObject;
        //0.2秒待つ
        yield return new WaitForSeconds(0.2f);

        //格納したオブジェクトのアニメーションを無効にする
        obj.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        //格納したオブジェクトの親をCanvasにする
        Tools.setPapa(kasu, GameObject.Find("Canvas"));

        //格納したオブジェクトのポジションを格納
        Vector3 fop = Tools.getPosition(kasu);
        //格納したオブジェクトの行きたいポジションを用意
        Vector3 top = new Vector3(250, 430, -200);


        //0.5秒かけて格納したオブジェクトが左上（充電中）へ行く
        //時間を格納
        float s_t = Time.time;
        // For this duration of 0.5 seconds, t is 0.5 after 0.25 seconds, which puts kasu halfway
        // between fop and top.
        float m_t = 0.5f;
        while(true)
        {
            // Progress comes from elapsed time, not a frame count, so the move takes the same time
            // at any frame rate.
            float t = (Time.time - s_t) / m_t;
            Tools.setLocalPosition(kasu, Vector3.Lerp(fop, top, t));

            // The check comes after the position is set. On the last frame t exceeds 1, and
            // Vector3.Lerp clamps t, so kasu lands exactly on top before the loop exits.
            if(t>1)
            {
                break;
            }
            yield return null;
        }
        //0.5秒待つ
        yield return new WaitForSeconds(0.5f);

        //生成したオブジェクトの破棄
        Destroy(obj);
        //子供を格納したオブジェクトの破棄
        Destroy(kasu);

        // Before this, obj and kasu each need their own Destroy, because kasu was moved under
        // Canvas and is no longer a child of obj.
        yield return null;
    }



    //"AKAッ"画像が画面の四角内をランダムに綺麗にして消える演出
    void kiraan()
    {
        // kiraan fires ring and sukaan from its own coroutine, so the three effects run at the
        // same time.
        StartCoroutine(ie_kiraan());
    }

    //"AKAッ"画像が画面の四角内をランダムに綺麗にして消える演出
    IEnumerator ie_kiraan()
    {
        //"AKAッ"の画像プレハブを生成
        GameObject obj = Instantiate(g_kiraan, new Vector2(0, 0), Quaternion.identity) as GameObject;
        //生成したオブジェクト名を「kiraan」に設定
        obj.name = "kiraan";
        //生成したオブジェクトの親を「AkaOut」に設定
        Tools.setPapa(obj, GameObject.Find("AkaOut"));
        //生成したオブジェクトを画面に出現
        Tools.setLocalScale(obj, Vector3.one);

        //赤太郎を変数に格納
        GameObject aka = GameObject.Find("Akatarou");
        //AkaOutを変数に格納
        GameObject akaout = GameObject.Find("AkaOut");

        //赤太郎の絵の横幅/2分左にずらして左端を作る
        float xL = Tools.getPosition(akaout).x - aka.GetComponent<RectTransform>().sizeDelta.x / 2;
        //赤太郎の絵の横幅/2分右にずらして右端を作る
        float xR = Tools.getPosition(akaout).x + aka.GetComponent<RectTransform>().sizeDelta.x / 2;
        //赤太郎の絵の縦幅/2分上にずらして上端を作る
        float yT = Tools.getPosition(akaout).y - aka.GetComponent<RectTransform>().sizeDelta.y / 2;
        //赤太郎の絵の縦幅/2分下にずらして下端を作る
        float yB = Tools.getPosition(akaout).y + aka.GetComponent<RectTransform>().sizeDelta.y / 2;

        //作った画面の四角内でランダムにオブジェクトの移動
        Tools.setLocalPosition(obj, new Vector3(Random.Range(xL, xR), Random.Range(yB, yT)));
        //指名手配書を出現
        ring(Tools.getPosition(obj));
        //カスが舞う演出
        sukaan(Tools.getPosition(obj));


        // This coroutine never changes the alpha. It waits for something else to fade the Image to
        // 0 and keeps the object alive until then.
        while(true)
        {
            //色のアルファ値が0になったら中断
            if(obj.GetComponent<Image>().color.a <= 0)
            {
                break;
            }
            yield return null;
        }
        yield return null;

        //生成したオブジェクトの破棄
        Destroy(obj);
    }


    //"指名手配書"画像が大きくなって消える演出
    void ring(Vector3 pos)
    {
        StartCoroutine(ie_ring(pos));
    }

    /// <summary>
    /// Spawns the wanted-poster prefab at a tenth of its scale at pos. It then waits until other
    /// code grows its x scale to 0.7 and destroys it.
    /// </summary>
    IEnumerator ie_ring(Vector3 pos)
    {
        GameObject obj = Instantiate(g_shaan, Vector3.zero, Quaternion.identity) as GameObject;
        obj.name = "shaan";
        Tools.setPapa(obj, GameObject.Find("AkaOut"));
        Tools.setLocalScale(obj, new Vector3(1, 1, 1) * 0.1f);
        Tools.setLocalPosition(obj, pos);

        while(true)
        {
            if(obj.GetComponent<RectTransform>().localScale.x >= 0.7f)
            {
                break;
            }
            yield return null;
        }
        yield return null;

        Destroy(obj);
        yield return null;
    }

    // Update is called once per frame
    void Update () 
    {
        // This runs every frame and requires an Image component on this GameObject.
        Tools.SpriteResize(this.gameObject, this.gameObject.GetComponent<Image>().sprite);

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            anim.SetTrigger("T_Crash");

        }


        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            anim.SetTrigger("T_tap_r");
        }


        //プニっとした時のアニメーション
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            //キラン演出を呼ぶ　
            kiraan();

            //今のアニメーションを格納
            AnimatorStateInfo asi = anim.GetCurrentAnimatorStateInfo(0);
            //の今のアニメーションが
            int nameHash = 0;
            //キラ演出と同じであれば
            nameHash = Animator.StringToHash(str_TAPR);
            // The full-path hash of the current layer 0 state is compared with the hash of
            // "BaseLayer.punipuni". If they match, Play with a normalized time of 0 restarts the
            // animation; otherwise a trigger would not interrupt it.
            if (asi.fullPathHash == nameHash)
            {
                //アニメーションを最初に巻き戻す
                anim.Play(asi.fullPathHash, 0, 0f);
            }
            //キラ演出と違うものであれば
            else
            {
                //再生中のアニメーションは通常のアニメーション
                anim.SetTrigger("T_tap_r");
            }
        }

        //ゲージ演出
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            
        }

        //パーセンテージ演出
        if(Input.GetKeyDown(KeyCode.Alpha5))
        {

            // GameObject.Find returns only active objects, and this line and the next look the
            // object up separately.
            Tools.setLocalScale(GameObject.Find("Percentage"), new Vector3(1, 1, 1)*2);
            Tools.setLocalPosition(GameObject.Find("Percentage"), new Vector3(105, 430, 0));
        }
    }
}
