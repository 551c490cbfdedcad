/*
 * Draws the reward amount i_UseAP followed by "AP" as a row of character sprites under pointBack.
 * Each character is looked up in a map, spawned from g_moji, and given a preferred size equal to
 * its sprite's texture rect so a layout can space the characters. The level, character and happy
 * values are only logged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LvGetAPBackCtrl : MonoBehaviour {
	
	public Sprite[] As_points;

	public GameObject g_moji;
	
	void Start () {
		StartCoroutine( ie_settings() );
	}

	IEnumerator ie_settings() {

		// As_points must hold at least 13 sprites in the order digits 0 to 9, "+", "A", "P". Any
		// character missing from the map, such as "-" from a negative amount, throws
		// KeyNotFoundException.
		Dictionary<string, Sprite> dic_point = new Dictionary<string, Sprite>();
		dic_point.Add("0", As_points[0]);
		dic_point.Add("1", As_points[1]);
		dic_point.Add("2", As_points[2]);
		dic_point.Add("3", As_points[3]);
		dic_point.Add("4", As_points[4]);
		dic_point.Add("5", As_points[5]);
		dic_point.Add("6", As_points[6]);
		dic_point.Add("7", As_points[7]);
		dic_point.Add("8", As_points[8]);
		dic_point.Add("9", As_points[9]);
		dic_point.Add("+", As_points[10]);
		dic_point.Add("A", As_points[11]);
		dic_point.Add("P", As_points[12]);

		GameObject obj			= GameObject.Find("pointBack");

		// For example, 250 gives "250AP", which is five characters and so five sprites.
		string str_p = "" + DataManager.Instance.i_UseAP + "AP";
		string[] astr_points		= new string[ str_p.Length ];
		for( int i = 0; i < astr_points.Length; i++ ) {
			astr_points[i]		= str_p.Substring( i, 1 );
		}

		int i_level = DataManager.Instance.i_level;
		int i_chara = DataManager.Instance.i_chara;
		bool b_happy = DataManager.Instance.b_happy;
		Debug.Log("lv::" + i_level + "  ch::" + i_chara + "  hp::" + b_happy );

		for( int i = 0; i < astr_points.Length; i++ ) {
			GameObject o_point		= Instantiate( g_moji, Vector2.zero, Quaternion.identity ) as GameObject;
			Tools.setPapa( o_point, obj );
			Tools.setLocalPosition( o_point, Vector2.zero );
			Tools.setLocalScale( o_point, Vector3.one );

			Tools.SpriteResize( o_point, dic_point[ astr_points[i] ] );

			o_point.GetComponent<LayoutElement>().preferredWidth		= dic_point[ astr_points[i] ].textureRect.width;
			o_point.GetComponent<LayoutElement>().preferredHeight		= dic_point[ astr_points[i] ].textureRect.height;
		}
		// All the work happens in one frame; this single yield only ends the coroutine.
		yield return null;
	}

	void Update () {
	}

}
