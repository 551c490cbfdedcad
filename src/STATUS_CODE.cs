/// <summary>
/// AdfuriManager.i_status values by name: 1 the reward movie is ready, 4 it finished playing,
/// 5 it failed, 6 it was closed.
/// </summary>
public enum STATUS_CODE
{
	FINISH = 1,		//	読み込み完了
	COMPLETE = 4,	//	再生完了
	FAILED = 5,		//	再生失敗
	DISMISSED = 6,	//	閉じた
}
