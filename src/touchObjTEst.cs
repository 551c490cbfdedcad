/*
 * On mouse press, moves this UI element to the pointer and enables its CircleCollider2D. On
 * release, it disables the collider and moves the element to (1000, 1000).
 */
using UnityEngine;

public class touchObjTEst : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GetComponent<CircleCollider2D>().enabled = true;
            // Screen.width / 4 is integer division, so on an 800×600 screen the subtracted offsets
            // total (255, 175).
            GetComponent<RectTransform>().localPosition = pos * 100 - new Vector3(Screen.width / 4, Screen.height / 4, 0) - new Vector3(55, 25, 0);
        }

        if (Input.GetMouseButtonUp(0))
        {
            GetComponent<RectTransform>().localPosition = new Vector3(1000, 1000, 0);
            GetComponent<CircleCollider2D>().enabled = false;
        }
    }
}
