using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class HaisuikouCtrl : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Touch")
        {
            // Touching this starts fever once; destroying it straight away stops a second trigger.
            SingletonMonoBehaviour<EventManager>.Instance.FeverStart();
            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {


    }
}
