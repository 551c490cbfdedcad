/*
 * Runs one story chapter. It first either restores the chapter from the library (replay) or
 * advances the saved game: it resets event flags, grants capped bonuses, raises the level and
 * unlocks chapter entries in DataManager, then saves. It then picks a text resource from
 * character, level and ending, and splits it into lines. Each line is revealed one character at a
 * time by Update and TextFeed. TriggerAction either completes the current line or starts the next
 * one, handing per-line staging to a per-character talk component that fileNameMake enabled. When
 * the lines run out, it fades to another scene or plays an ending.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class NovelTextCtrl : MonoBehaviour {

	public TextAsset	TextDate;
	public string		TextFileString;
	string				oneTalk = string.Empty;
	/// <summary>
	/// Chunks of the text file split on "^\n". Each chunk has the form "speakerIndex_text".
	/// </summary>
	public string[]		OneTalks;
	/// <summary>
	/// The current chunk split on "_". Index 0 is parsed as an index into Ast_Names, and index 1 is
	/// the text to show.
	/// </summary>
	public string[]		Serif;
	public string[]		Ast_Names;
	public string		s_charName;
	/// <summary>
	/// True once the current line is fully shown. It is mirrored to EventManager.b_onetalkend so
	/// other code can tell.
	/// </summary>
	bool				b_oneTalkEnd;
	public int			i_EndNo;
	public GameObject 	endText;
	public GameObject 	g_NameWind;
	/// <summary>
	/// Number of characters of oneTalk currently shown. TriggerAction resets it to 0 and TextFeed
	/// raises it.
	/// </summary>
	int					length; //長さ
	float				nextTime;	//時間
	float				delay = 0.02F;	//文字が表示される遅延時間
	public int			touchCounter;	//セリフの進行番号。tapエフェクト防止用にpublicに。
	int i_StoryNo = 0;  //ストーリー進度取得号
	
	GameObject aka;	//あかたろー
	GameObject back;//いえ

	Text t_talk;
	Text t_name;
	GameObject g_name;

	/// <summary>
	/// These three are copied from LibraryManager on replay, otherwise from DataManager after the
	/// level increment, and drive every later switch.
	/// </summary>
	int i_level;
	int i_chara;
	bool b_happy;
	/// <summary>
	/// Set one second after setup. Until then Update does nothing.
	/// </summary>
	bool b_start;
	string fileName;

	/// <summary>
	/// Kept so TriggerAction can stop the blink on the last line.
	/// </summary>
	IEnumerator ie_DoBlink;

	public Sprite[] as_ED;

	void Start(){
		System.GC.Collect ();

		// Outside replay, weight is zeroed before the setup coroutine starts.
		if (!DataManager.Instance.b_replay) {
			Debug.Log ("Weight Clear");
			DataManager.Instance.f_weight = 0;
		}

		UIManager.Instance.BannerPosDefault();
		SoundManager.Instance.PlayBGM (2);
		StartCoroutine (ie_STARTIE ());
	}

	/// <summary>
	/// Replay only reads the chapter to show and changes no progress. Otherwise this resets
	/// per-chapter flags, grants bonuses and unlocks chapters before the text is set up.
	/// </summary>
	IEnumerator ie_STARTIE(){
		DataManager.Instance.b_novelStop = false;
		EventManager.Instance.stopEsaBirth ();
		TouchManager.Instance.CL_Default ();
		TouchManager.Instance.b_enable = true;
		EventManager.Instance.b_StopAka = false;
		EventManager.Instance.b_StopEsa_move = false;
		if (DataManager.Instance.b_replay) {
			i_level = LibraryManager.Instance.i_level;
			i_chara = LibraryManager.Instance.i_chara;
			b_happy = LibraryManager.Instance.b_happy;
		} else {
			EventManager.Instance.b_levelup = false;
			// A pending b_cra100 is turned into b_LvuptoCrash, and the crash flags are cleared.
			if (EventManager.Instance.b_cra100) {
				EventManager.Instance.b_LvuptoCrash = true;
				EventManager.Instance.b_cra100 = false;
				EventManager.Instance.b_crash = false;
				EventManager.Instance.b_crashed = false;
			}
			EventManager.Instance.b_haisuiko = false;
			EventManager.Instance.b_haiFlow = false;
			EventManager.Instance.b_fever = false;
			DataManager.Instance.i_TimeFev = 0;
			DataManager.Instance.i_TimeFevd = 0;
			DataManager.Instance.f_weight = 0;
			Debug.Log ("Novel_Reset.");
			// Bonuses apply only once a character is chosen. The caps are checked before adding,
			// so the values can pass them. For example, PlusPoint 99 becomes 102, and LoginAP 9900
			// becomes 10100.
			if (DataManager.Instance.i_chara != -1) {
				if (DataManager.Instance.i_PlusPoint < 100) {
					DataManager.Instance.i_PlusPoint += 3;
				}
				if (DataManager.Instance.i_LoginAP < 10000) {
					DataManager.Instance.i_LoginAP += 200;
				}
				if (DataManager.Instance.i_UseAP < 10000) {
					DataManager.Instance.i_UseAP += 200;
				}
			}

			// The level is raised first, so the chapter played here is the new level.
			DataManager.Instance.i_level += 1;
			// Backfills unlocks for earlier chapters. Any Ai_Aka entry below zero becomes 1, and
			// the matching flag is set.
			switch (DataManager.Instance.i_chara) {
			case 0:
				for (int i = 0; i < DataManager.Instance.i_level; i++) {
					if (DataManager.Instance.Ai_Aka [i] < 0) {
						DataManager.Instance.Ai_Aka [i] = 1;
						DataManager.Instance.Ab_Aka_c [i] = true;
					}
				}
				break;
			case 1:
				for (int i = 0; i < DataManager.Instance.Ab_Aka_c.Length; i++) {
					if (DataManager.Instance.Ai_Aka [i] < 0) {
						DataManager.Instance.Ai_Aka [i] = 1;
						DataManager.Instance.Ab_Aka_c [i] = true;
					}
				}
				// From level 8 the character's own chapters use this mapping. Levels 8–11 map to
				// slot i-8. From 12, a bad ending uses slot i-8 and Ai_Aka[i], while a happy
				// ending uses slot i-5 and Ai_Aka[i+3]. For example, i=12 gives slot 4 and
				// Ai_Aka[12] for bad, or slot 7 and Ai_Aka[15] for happy.
				for (int i = 8; i < DataManager.Instance.i_level; i++) {
					if (i < 12) {
						DataManager.Instance.Ab_Aka_y [i - 8] = true;
						if (DataManager.Instance.Ai_Aka [i] < 0) {
							DataManager.Instance.Ai_Aka [i] = 1;
						}
					} else {
						if (DataManager.Instance.b_happy) {
							DataManager.Instance.Ab_Aka_y [i - 5] = true;
							if (DataManager.Instance.Ai_Aka [(i + 3)] < 0) {
								DataManager.Instance.Ai_Aka [(i + 3)] = 1;
							}
						} else {
							DataManager.Instance.Ab_Aka_y [i - 8] = true;
							if (DataManager.Instance.Ai_Aka [i] < 0) {
								DataManager.Instance.Ai_Aka [i] = 1;
							}
						}
					}
				}
				break;
			case 2:
				for (int i = 0; i < DataManager.Instance.Ab_Aka_c.Length; i++) {
					if (DataManager.Instance.Ai_Aka [i] < 0) {
						DataManager.Instance.Ai_Aka [i] = 1;
						DataManager.Instance.Ab_Aka_c [i] = true;
					}
				}
				// Same mapping as above, with Ai_Aka shifted by 10.
				for (int i = 8; i < DataManager.Instance.i_level; i++) {
					if (i < 12) {
						DataManager.Instance.Ab_Aka_x [i - 8] = true;
						if (DataManager.Instance.Ai_Aka [i + 10] < 0) {
							DataManager.Instance.Ai_Aka [i + 10] = 1;
						}
					} else {
						if (DataManager.Instance.b_happy) {
							DataManager.Instance.Ab_Aka_x [i - 5] = true;
							if (DataManager.Instance.Ai_Aka [(i + 10 + 3)] < 0) {
								DataManager.Instance.Ai_Aka [(i + 10 + 3)] = 1;
							}
						} else {
							DataManager.Instance.Ab_Aka_x [i - 8] = true;
							if (DataManager.Instance.Ai_Aka [i + 10] < 0) {
								DataManager.Instance.Ai_Aka [i + 10] = 1;
							}
						}
					}
				}
				break;
			case 3:
				for (int i = 0; i < DataManager.Instance.Ab_Aka_c.Length; i++) {
					if (DataManager.Instance.Ai_Aka [i] < 0) {
						DataManager.Instance.Ai_Aka [i] = 1;
						DataManager.Instance.Ab_Aka_c [i] = true;
					}
				}
				// Same mapping, with Ai_Aka shifted by 20.
				for (int i = 8; i < DataManager.Instance.i_level; i++) {
					if (i < 12) {
						DataManager.Instance.Ab_Aka_r [i - 8] = true;
						if (DataManager.Instance.Ai_Aka [i + 20] < 0) {
							DataManager.Instance.Ai_Aka [i + 20] = 1;
						}
					} else {
						if (DataManager.Instance.b_happy) {
							DataManager.Instance.Ab_Aka_r [i - 5] = true;
							if (DataManager.Instance.Ai_Aka [(i + 20 + 3)] < 0) {
								DataManager.Instance.Ai_Aka [(i + 20 + 3)] = 1;
							}
						} else {
							DataManager.Instance.Ab_Aka_r [i - 8] = true;
							if (DataManager.Instance.Ai_Aka [i + 20] < 0) {
								DataManager.Instance.Ai_Aka [i + 20] = 1;
							}
						}
					}
				}
				break;
			}




			i_level = DataManager.Instance.i_level;
			i_chara = DataManager.Instance.i_chara;
			b_happy = DataManager.Instance.b_happy;
			// No character yet means the prologue. The talk box is hidden and a name window is
			// spawned at zero scale. The coroutine then polls each frame until other code sets
			// b_named, and only then shows the talk box again.
			if (i_chara == -1) {
				foreach(Transform child in GameObject.Find("TalkBack").transform){
					child.gameObject.SetActive(false);
				}
				GameObject.Find ("Akatarou").GetComponent<Image>().enabled = false;
				GameObject nameWin = GameObject.Instantiate (g_NameWind, Vector3.zero, Quaternion.identity) as GameObject;
				Tools.setPapa (nameWin, GameObject.Find ("Canvas"));
				Tools.setLocalPosition (nameWin, Vector3.zero);
				Tools.setLocalScale (nameWin, Vector3.zero);
				nameWin.name = "NameWin";
				while (true) {
					if (DataManager.Instance.b_named) {
						break;
					}
					yield return null;
				}
				foreach (Transform child in GameObject.Find ("TalkBack").transform) {
					child.gameObject.SetActive (true);
				}
			}else{
				DataManager.Instance.b_named = true;
			}
			// Unlocks the chapter being played with the same index mapping as the backfill. For
			// example, chara 2 at level 13 with a happy ending sets Ab_Aka_x[8] and Ai_Aka[26].
			switch (i_chara) {
			//いい感じのストーリー進行度を取得する
			case 0:
					DataManager.Instance.Ab_Aka_c [i_level] = true;
					if (DataManager.Instance.Ai_Aka [i_level] < 0) {
						DataManager.Instance.Ai_Aka [i_level] = 1;
					}
				break;
			case 1:
					if (i_level < 12) {
						DataManager.Instance.Ab_Aka_y [i_level - 8] = true;
						if (DataManager.Instance.Ai_Aka [i_level] < 0) {
							DataManager.Instance.Ai_Aka [i_level] = 1;
						}
					} else {
						if (b_happy) {
							DataManager.Instance.Ab_Aka_y [i_level - 5] = true;
							if (DataManager.Instance.Ai_Aka [(i_level + 3)] < 0) {
								DataManager.Instance.Ai_Aka [(i_level + 3)] = 1;
							}
						} else {
							DataManager.Instance.Ab_Aka_y [i_level - 8] = true;
							if (DataManager.Instance.Ai_Aka [i_level] < 0) {
								DataManager.Instance.Ai_Aka [i_level] = 1;
							}
						}
					}
				break;
			case 2:
					if (i_level < 12) {
						DataManager.Instance.Ab_Aka_x [i_level - 8] = true;
						if (DataManager.Instance.Ai_Aka [i_level + 10] < 0) {
							DataManager.Instance.Ai_Aka [i_level + 10] = 1;
						}
					} else {
						if (b_happy) {
							DataManager.Instance.Ab_Aka_x [i_level - 5] = true;
							if (DataManager.Instance.Ai_Aka [(i_level + 10 + 3)] < 0) {
								DataManager.Instance.Ai_Aka [(i_level + 10 + 3)] = 1;
							}
						} else {
							DataManager.Instance.Ab_Aka_x [i_level - 8] = true;
							if (DataManager.Instance.Ai_Aka [i_level + 10] < 0) {
								DataManager.Instance.Ai_Aka [i_level + 10] = 1;
							}
						}
					}
				break;
			case 3:
					if (i_level < 12) {
						DataManager.Instance.Ab_Aka_r [i_level - 8] = true;
						if (DataManager.Instance.Ai_Aka [i_level + 20] < 0) {
							DataManager.Instance.Ai_Aka [i_level + 20] = 1;
						}
					} else {
						if (b_happy) {
							DataManager.Instance.Ab_Aka_r [i_level - 5] = true;
							if (DataManager.Instance.Ai_Aka [(i_level + 20 + 3)] < 0) {
								DataManager.Instance.Ai_Aka [(i_level + 20 + 3)] = 1;
							}
						} else {
							DataManager.Instance.Ab_Aka_r [i_level - 8] = true;
							if (DataManager.Instance.Ai_Aka [i_level + 20] < 0) {
								DataManager.Instance.Ai_Aka [i_level + 20] = 1;
							}
						}
					}
				break;
			}
		}
		// Saving depends on DataManager.i_chara, not on the local copy, so a replay with a chosen
		// character also saves.
		if (DataManager.Instance.i_chara != -1) {
			SingletonMonoBehaviour<DataManager>.Instance.SaveData ();
		}
		// On these levels the skip button is both disabled and hidden.
		switch (i_level) {
		case 2:
		case 4:
		case 7:
		case 9:
		case 11:
		case 14:
			GameObject.Find ("SkipBtn").GetComponent<Button> ().enabled = false;
			GameObject.Find ("SkipBtn").GetComponent<Image> ().enabled = false;
			break;
		default:
			break;
		}

		// Speaker table indexed by Serif[0]. Index 0 is the player's chosen name, and the empty
		// index 7 also hides the name plate.
		Ast_Names = new string[]{SingletonMonoBehaviour<DataManager>.Instance.t_name,"排水口さん","垢太郎","ユート","カイ","ロウ","猿",string.Empty,"街の人","？？？"};
		aka = GameObject.Find ("Akatarou");
		back = GameObject.Find ("BackGround");
		t_talk = GameObject.Find ("TalkText").GetComponent<Text> ();
		t_name = GameObject.Find ("NameText").GetComponent<Text> ();
		g_name = GameObject.Find ("NameBG");
		// Initialize runs only after the UI lookups above, because it immediately calls
		// TriggerAction, which writes to t_name and t_talk.
		Initialize ();
		StartCoroutine (ie_start());
		ie_DoBlink = ie_blink ();
		StartCoroutine (ie_DoBlink);
	}
	private	IEnumerator ie_start(){
		yield return new WaitForSeconds (1.0f);
		b_start = true;
	}

	/// <summary>
	/// Toggles the BlinkMark image every half second until TriggerAction stops it on the last line.
	/// </summary>
	private IEnumerator ie_blink(){
		GameObject blinkObj = GameObject.Find ("BlinkMark");
		while (true) {
			if (blinkObj.GetComponent<Image> ().enabled) {
				blinkObj.GetComponent<Image> ().enabled = false;
			} else {
				blinkObj.GetComponent<Image> ().enabled = true;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// A replay at level 0 is forced to the prologue. From level 12 the name gets "_h" or "_b" by
	/// ending. For example, chara 3, level 13, not happy gives "law_13_b". The matching talk
	/// component is enabled here because TalkSwitch and TalkEndGimic call it later.
	/// </summary>
	void fileNameMake(){
		if (DataManager.Instance.b_replay && i_level == 0) {
			i_chara = -1;
		}
		switch (i_chara) {
		case -1:
				fileName = "PrologueText";
				GetComponent<PrologueTalkCtrl> ().enabled = true;
			break;
			case 0:
				fileName = "aka_" + (i_level);
				GetComponent<AkatarouTalkCtrl> ().enabled = true;
				break;
			case 1:
				if (i_level >= 12) {
					if (b_happy) {
						fileName = "uto_" + (i_level) + "_h";
					} else {
						fileName = "uto_" + (i_level) + "_b";
					}
				} else {
					fileName = "uto_" + (i_level);
				}
				GetComponent<YutoTalkCtrl> ().enabled = true;
				GetComponent<YutoTalkCtrl> ().b_happy = b_happy;
				break;
			case 2:
				if (i_level >= 12) {
					if (b_happy) {
						fileName = "kai_" + (i_level) + "_h";
					} else {
						fileName = "kai_" + (i_level) + "_b";
					}
				} else {
					fileName = "kai_" + (i_level);
				}
				GetComponent<KaiTalkCtrl> ().enabled = true;
				GetComponent<KaiTalkCtrl> ().b_happy = b_happy;
				break;
			case 3:
				if (i_level >= 12) {
					if (b_happy) {
						fileName = "law_" + (i_level) + "_h";
					} else {
						fileName = "law_" + (i_level) + "_b";
					}
				} else {
					fileName = "law_" + (i_level);
				}
				GetComponent<LawTalkCtrl> ().enabled = true;
				GetComponent<LawTalkCtrl> ().b_happy = b_happy;
				break;
			default:
				break;
		}
	}

	void Initialize () {
		fileNameMake ();
		// The asset is looked up under Resources/Novel. If no asset has that name, the cast yields
		// null and reading text throws.
		TextDate = Resources.Load ("Novel/" + fileName) as TextAsset;
		TextFileString = TextDate.text;
		// Only the exact separator "^\n" splits lines.
		OneTalks = TextFileString.Split (new[]{"^\n"}, StringSplitOptions.None);		//テキストを^で分割
		i_EndNo = OneTalks.Length - 1;
		// Shows the first line right away, since touchCounter starts at 0 and length equals the
		// empty oneTalk.
		TriggerAction ();
	}

	/// <summary>
	/// Called before the line is parsed and before touchCounter is incremented, so the talk
	/// component gets the index of the line about to appear.
	/// </summary>
	void TalkSwitch(){
		switch (i_chara) {
		case -1:
			GetComponent<PrologueTalkCtrl>().TalkSwitcher(i_level,touchCounter,aka,back);
			break;
		case 0:
			GetComponent<AkatarouTalkCtrl>().TalkSwitcher(i_level,touchCounter,aka,back);
			break;
		case 1:
			GetComponent<YutoTalkCtrl>().TalkSwitcher(i_level,touchCounter,aka,back);
			break;
		case 2:
			GetComponent<KaiTalkCtrl>().TalkSwitcher(i_level,touchCounter,aka,back);
			break;
		case 3:
			GetComponent<LawTalkCtrl>().TalkSwitcher(i_level,touchCounter,aka,back);
			break;
		default:
			break;
		}
		ScaleChange ();
	}

	/// <summary>
	/// Places the character sprite per level, then applies per-character overrides. It always
	/// resets the background to 640x1136.
	/// </summary>
	void ScaleChange(){
		switch (i_level) {
		case 0:
			Tools.setLocalPosition (aka, new Vector3 (0f, 24f, 0f));
			break;
		case 1:
			Tools.setLocalPosition (aka, new Vector3 (0f, 0f, 0f));
			break;
		case 2:
			Tools.setLocalPosition (aka, new Vector3 (0f, 0f, 0f));
			break;
		case 3:
			Tools.setLocalPosition (aka, new Vector3 (0f, 0f, 0f));
			break;
		case 4:
			Tools.setLocalPosition (aka, new Vector3 (0f, 0f, 0f));
			break;
		case 5:
			Tools.setLocalPosition (aka, new Vector3 (0f, 100f, 0f));
			break;
		case 6:
			Tools.setLocalPosition (aka, new Vector3 (0f, 100f, 0f));
			break;
		case 7:
			Tools.setLocalPosition (aka, new Vector3 (140f, 120f, 0f));
			break;
		default:
			break;
		}
		switch (i_chara) {
		case 1:
			switch (i_level) {
			case 8:
				Tools.setLocalPosition (aka, new Vector3 (0f, 90f, 0f));
				break;
			default:
				break;
			}
			break;
		case 2:
			switch (i_level) {
			case 8:
				Tools.setLocalPosition (aka, new Vector3 (0f, 20f, 0f));
				break;
			default:
				break;
			}
			break;
		case 3:
			switch (i_level) {
			case 14:
				if (!b_happy) {
					Tools.setLocalPosition (aka, new Vector3 (0f, 140f, 0f));
				}
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
		back.GetComponent<RectTransform>().sizeDelta = new Vector2(640,1136);

	}

	/// <summary>
	/// Works in two steps. If the line is still being revealed, it jumps to the full text.
	/// Otherwise it starts the next line or ends the chapter. Once b_novelStop is set, it does
	/// nothing.
	/// </summary>
	public void TriggerAction(){//タッチ時に実行されるメソッド
		if (DataManager.Instance.b_novelStop) {
			//ストーリー中断
			return;
		}
		if(length < oneTalk.Length){	//タッチ時にセリフが表示して用紙位なら一気に表示
			// TextFeed shows the full text on its next tick and then marks the line ended.
			length = oneTalk.Length;
		}else{
			if (touchCounter < i_EndNo) {
				TalkSwitch();
				Serif = OneTalks [touchCounter].Split (new[]{ "_" }, StringSplitOptions.None);
				oneTalk = Serif [1];
				// Swaps the placeholder name for the player's name. The "…よし、" form uses only the
				// first two characters, or the whole name if shorter. For example, "ABCD" gives
				// "…AB、".
				oneTalk = oneTalk.Replace ("よし子", DataManager.Instance.t_name);
				if (DataManager.Instance.t_name.Length < 2) {
					oneTalk = oneTalk.Replace ("…よし、", "…" + DataManager.Instance.t_name + "、");
				} else {
					oneTalk = oneTalk.Replace ("…よし、", "…" + DataManager.Instance.t_name.Substring (0, 2) + "、");
				}
				// Serif[0] must parse as an integer from 0 to 9. Otherwise this throws.
				t_name.text = Ast_Names [int.Parse (Serif [0])];
				if (int.Parse (Serif [0]) == 7) {
					g_name.GetComponent<Image> ().enabled = false;
				} else {
					g_name.GetComponent<Image> ().enabled = true;
				}
				t_talk.text = string.Empty;
				// Resetting length makes TextFeed reveal the new line from its first character.
				length = 0;
				touchCounter++;
				b_oneTalkEnd = false;
				EventManager.Instance.b_onetalkend = b_oneTalkEnd;
				// The last line has started, so the blink stops. From now on Update forwards taps
				// itself.
				if (touchCounter == i_EndNo) {
					StopCoroutine (ie_DoBlink);
					GameObject.Find("BlinkMark").GetComponent<Image>().enabled = false;
				}
			} else {
				// Picks where to go after the last line. Tutorial goes to the tutorial with chara
				// 0, replay goes back to the library, the prologue goes to the tutorial, level 14
				// goes to the ending, and anything else goes to the room.
				Debug.Log ("talkend!!!");
				DataManager.Instance.b_timestop = false;
				DataManager.Instance.b_novelStop = true;
				if (DataManager.Instance.b_tutrial) {
					DataManager.Instance.i_chara = 0;
					FadeManager.Instance.FadeScene ("TutrialScene", 1, true);
				} else {
					if (DataManager.Instance.b_replay) {
						DataManager.Instance.b_replay = false;
						LibraryManager.Instance.i_level = 0;
						LibraryManager.Instance.i_chara = 0;
						FadeManager.Instance.FadeScene ("LibAkatarou", 1, true);
					} else {
						if (i_chara == -1) {
							FadeManager.Instance.FadeScene ("TutrialScene", 1, true);
						} else if (i_level == 14) {
							DataManager.Instance.ClearReset ();
							last ();
						} else {
							FadeManager.Instance.FadeScene ("RoomScene", 1, true);
						}
					}
				}
			}
		}
	}

	void last(){
		StartCoroutine (ie_last ());
	}

	/// <summary>
	/// Fades out, hides the talk box and randomizes the speed of "Player"-tagged particles. After
	/// one second it spawns the ending image and picks its sprite. It fades the image in, waits for
	/// a click, then goes to the top scene.
	/// </summary>
	IEnumerator ie_last(){
		FadeManager.Instance.FadeImage (0.5f, true, true);
		TalkBackCtrl.SetActive (false);
		foreach (GameObject heart in GameObject.FindGameObjectsWithTag("Player")) {
			heart.GetComponent<ParticleSystem> ().playbackSpeed = UnityEngine.Random.Range (0.1f, 0.5f);
		}
		yield return new WaitForSeconds (1.0f);
		GameObject endText = GameObject.Instantiate (this.endText, Vector3.zero, Quaternion.identity) as GameObject;
		endText.name = "endText";
		Tools.setPapa (endText, GameObject.FindWithTag ("Canvas"));
		Tools.setLocalPosition (endText, Tools.getPosition (this.endText));
		Tools.setLocalScale (endText, Vector3.zero);
		// The as_ED index is (chara-1)*2, plus 1 for a bad ending. A happy ending shows the
		// hearts' renderers, while a bad ending destroys them.
		switch (i_chara) {
		case 1:			//ユート
			if (b_happy) {
				Tools.SpriteResize (endText, as_ED [0]);
				foreach (GameObject heart in GameObject.FindGameObjectsWithTag("Player")) {
					heart.GetComponent<ParticleSystemRenderer> ().enabled = true;
					Debug.Log (string.Empty);
				}
				//エンディング
			} else {
				foreach (GameObject heart in GameObject.FindGameObjectsWithTag("Player")) {
					Destroy(heart);
				}
				Tools.SpriteResize (endText, as_ED [1]);
			}
			break;
		case 2:			//カイ
			if (b_happy) {
				Tools.SpriteResize (endText, as_ED [2]);
				foreach (GameObject heart in GameObject.FindGameObjectsWithTag("Player")) {
					heart.GetComponent<ParticleSystemRenderer> ().enabled = true;
				}
			} else {
				foreach (GameObject heart in GameObject.FindGameObjectsWithTag("Player")) {
					Destroy(heart);
				}
				Tools.SpriteResize (endText, as_ED [3]);
			}
			break;
		case 3:			//ロウ
			if (b_happy) {
				Tools.SpriteResize (endText, as_ED [4]);
				foreach (GameObject heart in GameObject.FindGameObjectsWithTag("Player")) {
					heart.GetComponent<ParticleSystemRenderer> ().enabled = true;
				}
			} else {
				foreach (GameObject heart in GameObject.FindGameObjectsWithTag("Player")) {
					Destroy(heart);
				}
				Tools.SpriteResize (endText, as_ED [5]);
			}
			break;
		}
		// Only the x components are used, so the alpha equals t clamped to 0..1 by Lerp. For
		// example, at 0.25 s t is 0.5 and alpha is 0.5.
		Vector3 fop = new Vector3 (0f, 1f, 1f);
		Vector3 top = new Vector3 (1f, 0f, 0f);
		float s_t = Time.time;
		float m_t = 0.5f;
		while (true) {
			float t = (Time.time - s_t) / m_t;
			endText.GetComponent<Image> ().color = new Color (1f, 1f, 1f, Vector3.Lerp (fop, top, t).x);
			if (t > 1f) {
				break;
			}
			yield return null;
		}
		while (true) {
			if (Input.GetMouseButtonDown (0)) {
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds (1.0f);
		EventManager.Instance.b_endingAfter = true;
		FadeManager.Instance.FadeScene("TopScene", 1f, true);
	}

	/// <summary>
	/// Update only forwards taps on the last line. Other advances come through callers of the
	/// public TriggerAction.
	/// </summary>
	void Update () {
		if (!b_start) {
						return;
				}
		//新タッチ処理
		if ((Input.GetMouseButtonDown(0)) && (touchCounter == i_EndNo)) {
			TriggerAction ();
		}
		if (!b_oneTalkEnd) {
			TextFeed ();
		}
	}
	//テキストを表示
	void TextFeed(){
		// Adds at most one character per call and then waits delay seconds. At 60 fps the next
		// frame comes about 0.0167 s later, before nextTime. So a character appears every other
		// frame, about 30 per second.
		if(Time.time > nextTime){
			if(length < oneTalk.Length){
				length++;
				b_oneTalkEnd = false;
				EventManager.Instance.b_onetalkend = b_oneTalkEnd;
			}else{
				// The ended flag and TalkEndGimic fire once per line. After that, Update stops
				// calling TextFeed until TriggerAction clears the flag.
				if(!b_oneTalkEnd){
					b_oneTalkEnd = true;
					EventManager.Instance.b_onetalkend = b_oneTalkEnd;
					TalkEndGimic();
				}
			}
			t_talk.text = oneTalk.Substring(0,length);
			nextTime = Time.time + delay;
		}
	}

	/// <summary>
	/// Runs after TriggerAction has incremented touchCounter, so the talk component gets one more
	/// than the index TalkSwitch received for the same line.
	/// </summary>
	void TalkEndGimic(){
		switch (i_chara) {
		case -1:
			GetComponent<PrologueTalkCtrl>().TalkEndGimic(i_level, touchCounter, aka, back);
			break;
		case 0:
			GetComponent<AkatarouTalkCtrl>().TalkEndGimic(i_level, touchCounter, aka, back);
			break;
		case 1:
			GetComponent<YutoTalkCtrl>().TalkEndGimic(i_level, touchCounter, aka, back);
			break;
		case 2:
			GetComponent<KaiTalkCtrl>().TalkEndGimic(i_level, touchCounter, aka, back);
			break;
		case 3:
			GetComponent<LawTalkCtrl>().TalkEndGimic(i_level, touchCounter, aka, back);
			break;
		default:
			break;
		}
	}
}
