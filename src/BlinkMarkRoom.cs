/*
 * Makes the attached UI Image blink: Start launches a coroutine that hides the image, waits 0.4
 * seconds, shows it, waits 0.4 seconds, and repeats until the object is deactivated or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlinkMarkRoom : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ie_blink());
    }

    /* 点滅 */
    IEnumerator ie_blink()
    {
        while (true)
        {
                gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
                yield return new WaitForSeconds(0.4f);
                gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
                yield return new WaitForSeconds(0.4f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
