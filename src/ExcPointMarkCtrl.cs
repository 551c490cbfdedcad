/*
 * Shows the current i_ExcPoint count as a number sprite on the first child's Image, and hides both
 * that image and this object's own Image while the count is zero. Start caches the child image and
 * turns on the per-frame work. Update then polls DataManager every frame and calls ChangePoint
 * only when the count differs from the last value it handled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExcPointMarkCtrl : MonoBehaviour {
    private Image img;
    private bool b_start;

    public Sprite[] As_Num;

    private int i_oldNum;

    private bool b_inter;

    // Use this for initialization
    void Start () {
        img = transform.GetChild(0).GetComponent<Image>();
        b_start = true;

        // In the tutorial scene both images keep their colours. Elsewhere, a parent button that is
        // not interactable gets both images forced to opaque white.
        if(Application.loadedLevelName == "TutrialScene"){
        } else if(!transform.parent.GetComponent<Button>().IsInteractable()){
            img.color = new Color(1,1,1,1);
            gameObject.GetComponent<Image>().color = new Color(1,1,1,1);
        }

        b_inter = transform.parent.GetComponent<Button>().IsInteractable();
    }

    private void ChangePoint()
    {
        if (SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint == 0) {
            img.enabled = false;
            gameObject.GetComponent<Image>().enabled = false;
        } else {
            // A count of n shows As_Num[n - 1], so a count of 1 uses the first sprite. The array
            // needs at least as many entries as the highest count that can occur.
            img.sprite = As_Num[SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint - 1];
            img.enabled = true;
            gameObject.GetComponent<Image>().enabled = true;
        }
    }
	
    private void Update () {
        if (!b_start) {
            return;
        }

        // This check repeats every frame. It also covers a count that starts at 0: i_oldNum also
        // starts at 0, so ChangePoint is not called in that case.
        if (SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint == 0) {
            img.enabled = false;
            gameObject.GetComponent<Image>().enabled = false;
        }

        if(i_oldNum != SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint){
            ChangePoint();
            i_oldNum = SingletonMonoBehaviour<DataManager>.Instance.i_ExcPoint;
        }
	}
}
