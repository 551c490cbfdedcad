using UnityEngine;

/// <summary>
/// Tutorial background: slides in the tutorial and starts its music.
/// </summary>
public class TutrialBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SingletonMonoBehaviour<UIManager>.Instance.tutrialSlide (true);
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM (1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
