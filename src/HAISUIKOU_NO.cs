/// <summary>
/// EventManager.FlowHaisuikou numbers by name. After a reward movie both run the after-reward
/// flow, 3, as the same code in LibraryButtons passes.
/// </summary>
public enum HAISUIKOU_NO
{
	FEV = 3,		//	フィーバー広告視聴後
	JYUYO = 3,		//	広告を閉じた後
}
