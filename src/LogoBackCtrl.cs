/*
 * Waits four seconds after the scene starts, then fades over one second into TopScene.
 */
using UnityEngine;

public class LogoBackCtrl : MonoBehaviour
{

    private void Start()
    {
        Invoke("WaitStart", 4f);
    }

    private void WaitStart()
    {
        SingletonMonoBehaviour<FadeManager>.Instance.FadeScene("TopScene", 1f, true);
    }

    private void Update()
    {
    }
}
