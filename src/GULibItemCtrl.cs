/*
 * Animates a UI item image. Pressing Q, W or E on the object named Image1, Image2 or Image3
 * brightens it to white while its first child's particles fade, then spawns a zoom image on the
 * UseGohLibCanvas canvas. A separate endless loop can shake the item at random intervals. Every
 * effect is a coroutine timed against Time.time, and the code relies on child 0 carrying a
 * ParticleSystem.
 */
using UnityEngine;
using System.Collections;

public class GULibItemCtrl : MonoBehaviour
{
    public GameObject zoom;
    public GameObject gui_eff;
    /// <summary>
    /// Holds the endless shake loop. The loop has no exit, so only stopping this coroutine or
    /// deactivating the object ends it.
    /// </summary>
    IEnumerator ie_doVibe;
    // Use this for initialization
    void Start()
    {
        // Slows the particles to a fifth of normal speed. Child 0 is the same particle object that
        // ie_particle fades.
        transform.GetChild(0).GetComponent<ParticleSystem>().playbackSpeed = 0.2f;
    }
    void Viberation()
    {
        ie_doVibe = ie_vibe();
        StartCoroutine(ie_doVibe);
    }
    IEnumerator ie_vibe()
    {
        while (true)
        {
            // Each cycle idles for 1.5 to 3 seconds, then shakes in five steps of 0.02 seconds.
            yield return new WaitForSeconds(Random.Range(1.5f, 3f));
            yield return new WaitForSeconds(0.02f);
            // The offsets sum to zero (x: -3+6-6+6-3, y: 0+3-6+6-3), so each shake returns the
            // item to where it began.
            gameObject.GetComponent<RectTransform>().localPosition += new Vector3(-3, 0, 0);
            yield return new WaitForSeconds(0.02f);
            gameObject.GetComponent<RectTransform>().localPosition += new Vector3(6, 3, 0);
            yield return new WaitForSeconds(0.02f);
            gameObject.GetComponent<RectTransform>().localPosition += new Vector3(-6, -6, 0);
            yield return new WaitForSeconds(0.02f);
            gameObject.GetComponent<RectTransform>().localPosition += new Vector3(6, 6, 0);
            yield return new WaitForSeconds(0.02f);
            gameObject.GetComponent<RectTransform>().localPosition += new Vector3(-3, -3, 0);
        }
    }
    void GetAction(GameObject obj)
    {
        StartCoroutine(ie_GetAction(obj));
    }
    //アイテムがクリックされた時の動きCoroutine
    IEnumerator ie_GetAction(GameObject obj)
    {
        Color c_ori = obj.GetComponent<UnityEngine.UI.Image>().color;
        StartCoroutine(ie_particle());
        //指定
        Vector3 vstart = new Vector3(c_ori.r, c_ori.g, c_ori.b);//明るくなるアイテムの最初の色
        Vector3 vend = new Vector3(1, 1, 1);//明るくなるアイテムの最後の色
        float start_time = Time.time;
        float move_time = 1f;
        //明るくなる
        while (true)
        {
            // Vector3.Lerp clamps t to 0..1, so the last frame, with time past 1, lands exactly on
            // white; at 0.5 s the color is halfway. The item is left white, because c_ori is used
            // only as the start point.
            float time = (Time.time - start_time) / move_time;
            obj.GetComponent<UnityEngine.UI.Image>().color = new Color(Vector3.Lerp(vstart, vend, time).x, Vector3.Lerp(vstart, vend, time).y, Vector3.Lerp(vstart, vend, time).z, 1f);
            if (time > 1)
            {
                break;
            }
            yield return null;
        }
        //zoom
        obj = Instantiate(zoom, Vector3.zero, Quaternion.identity) as GameObject;
        Tools.setPapa(obj, GameObject.Find("UseGohLibCanvas"));
        Tools.setLocalPosition(obj, new Vector3(0, 0, -30));
        Tools.setLocalScale(obj, Vector3.zero);
        //指定
        vstart = new Vector3(1.0f, 1.0f, 1.0f);
        start_time = Time.time;
        move_time = 0.8f;
        while (true)
        {
            float time = (Time.time - start_time) / move_time;
            // The x component alone feeds all three channels, which gives a grey level. With both
            // ends white, the clone stays white for 0.8 s.
            obj.GetComponent<UnityEngine.UI.Image>().color = new Color(Vector3.Lerp(vstart, vend, time).x, Vector3.Lerp(vstart, vend, time).x, Vector3.Lerp(vstart, vend, time).x, 1f);
            if (time > 1)
            {
                break;
            }
            yield return null;
        }
    }

    IEnumerator ie_particle()
    {
        var par = transform.GetChild(0).gameObject;

        //指定
        Vector3 vstart = new Vector3(1, 1, 1);
        Vector3 vend = new Vector3(0, 0, 0);
        float start_time = Time.time;
        float move_time = 1.3f;
        while (true)
        {
            float time = (Time.time - start_time) / move_time;
            // Fades the start color's alpha from 1 to 0 over 1.3 s, so this runs 0.3 s past the
            // brightening it starts alongside. Only newly emitted particles take this color.
            par.GetComponent<ParticleSystem>().startColor = new Color(1f, 1f, 1f, Vector3.Lerp(vstart, vend, time).x);
            if (time > 1)
            {
                break;
            }
            yield return null;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Each press starts another run. A press during an animation overlaps the first run and
        // starts from the already brightened color.
        if (Input.GetKeyDown(KeyCode.Q) && gameObject.name == "Image1")
        {
            GetAction(this.gameObject);
        }
        if (Input.GetKeyDown(KeyCode.W) && gameObject.name == "Image2")
        {
            GetAction(this.gameObject);

        }
        if (Input.GetKeyDown(KeyCode.E) && gameObject.name == "Image3")
        {
            GetAction(this.gameObject);

        }
    }
}
