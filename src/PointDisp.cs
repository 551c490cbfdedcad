using UnityEngine;
using UnityEngine.UI;

public class PointDisp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        //0の時はカンマ付けない
        if (SingletonMonoBehaviour<DataManager>.Instance.i_point == 0){
            GetComponent<Text>().text = SingletonMonoBehaviour<DataManager>.Instance.i_point + "AP" ;
        }else{
            GetComponent<Text>().text = string.Format ("{0:#,#}" , SingletonMonoBehaviour<DataManager>.Instance.i_point) + "AP" ;
        }
	}
}
