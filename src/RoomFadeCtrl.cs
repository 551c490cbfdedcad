using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RoomFadeCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Fades the black overlay's alpha from 1 to 0 over one second, then destroys the overlay. The
    /// break check comes after the yield, so one frame at alpha 0 is drawn before destruction.
    /// </summary>
    IEnumerator ie_FadeOut() {
        
        Vector3 from = Vector3.one;
        Vector3 to = Vector3.zero;
        float startTime = Time.time;    //開始時間取得
        float moveTime = 1f;
        while (true) {

            //移動割合 = (現在の時間 - 開始時間) / 移動にかかる時間
            float t = (Time.time - startTime) / moveTime;
            gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, Vector3.Lerp(from, to, t).x);

            yield return null;
            if (t > 1) {
                break;
            }
        }

        Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
