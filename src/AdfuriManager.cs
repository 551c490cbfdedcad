/*
 * Keeps one persistent ad manager across scenes, polls network reachability every frame, and
 * records the outcome of rewarded movie playback. Awake removes duplicates, Start registers this
 * object with AdfurikunMovieRewardUtility and initializes it, and MovieRewardCallback turns each
 * playback status into a log line, the att text and i_status, stopping or resuming music through
 * SoundManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AdfuriManager : SingletonMonoBehaviour<AdfuriManager> 
{
	public int				i_network;
	/// <summary>
	/// Stays -100 until MovieRewardCallback handles a status; it stores STATUS_CODE values except
	/// at playback start, which stores 3.
	/// </summary>
	public int				i_status = -100;
	public string			att = string.Empty;
	public void Awake()
	{
		//以下、SingletonMonoBehaviourをシーンに配置するための処理
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("AdfuriManager");

		// Destroy is deferred to the end of the frame, so the Instance check below still runs on a
		// copy already marked for removal.
		if ( objs.Length > 1 )
		{
			Destroy ( this.gameObject );
		}
		else
		{
			DontDestroyOnLoad ( this.gameObject );
		}

		if (this != AdfuriManager.Instance)
		{ 
			Destroy (this.gameObject); 
			return; 
		}
	}

	void Start () 
	{
		// The macOS editor skips registration and initialization of the reward plugin.
		if ( Application.platform == RuntimePlatform.OSXEditor )
		{
			return;
		}
		//MovieReward基本設定
		AdfurikunMovieRewardUtility.instance.setMovieRewardSrcObject(gameObject);
		AdfurikunMovieRewardUtility.instance.initializeMovieReward();
	}

	// Update is called once per frame
	void Update () 
	{
		//ネット接続確認
		switch( Application.internetReachability )
		{
			case NetworkReachability.NotReachable:         // ネットワークに到達不可
				i_network = 0;
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:       // 携帯電話のネットワーク経由で*到達可
				i_network = 1;
				break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				i_network = 2;
				break;
			// Any other value leaves i_network unchanged, which is 0 before the first frame.
			default:
				break;
		}
	}

	/*===========================================*/
	// 動画再生完了後の処理
	private void MovieRewardCallback ( ArrayList vars )
	{
		// The list must hold an int status, the key string and the param string in that order, or
		// these casts throw.
		int adf_status =(int)vars[0];
		string key = (string)vars[1];
		string param = (string)vars[2];
		AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)adf_status;
		switch( status )
		{
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.MOVIE_REWARD_PREPARE_OK:
			// 動画の準備完了
			Debug.Log ( "MOVIE:" + key + ":準備完了(" + param + ")" );
			att = string.Empty + key + ":準備完了(" + param + ")";
			i_status = (int)STATUS_CODE.FINISH;
			
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.MOVIE_REWARD_START:
			// 動画再生スタート
			Debug.Log( "MOVIE:" + key + ":再生開始" );
			att = string.Empty + key + ":再生開始";
			i_status = 3;
			SoundManager.Instance.StopBGM ();

			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.MOVIE_REWARD_FINISH:
			Debug.Log( "MOVIE:" + key + ":再生完了" );
			SoundManager.Instance.PlayBGM ( 1 );
			att = string.Empty + key + ":再生完了";
			i_status = (int)STATUS_CODE.COMPLETE;
			// 動画再生完了
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.MOVIE_REWARD_FAILED:
			// 動画再生失敗
			Debug.Log( "MOVIE:" + key + ":再生失敗" );
			SoundManager.Instance.PlayBGM ( 1 );

			att = string.Empty + key + ":再生失敗";
			i_status = (int)STATUS_CODE.FAILED;
			break;
		// Closing does not call PlayBGM, so only finish or failure restarts the music stopped at
		// playback start.
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.MOVIE_REWARD_CLOSE:
			// 動画を閉じた
			Debug.Log( "MOVIE:" + key + ":動画閉じる" );
			att = string.Empty + key + ":閉じました";
			i_status = (int)STATUS_CODE.DISMISSED;
			break;
		default:
			break;
		}
	}
}
