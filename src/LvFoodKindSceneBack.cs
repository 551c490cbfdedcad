/*
 * Moves the shared UI banner to its default position when this scene starts.
 */
using UnityEngine;

public class LvFoodKindSceneBack : MonoBehaviour {
	private void Start () {
		SingletonMonoBehaviour<UIManager>.Instance.BannerPosDefault();
	}
	
	private void Update () {
	
	}
}
