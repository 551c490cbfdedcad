/*
 * Wraps a single static AppCCloud instance, created in Awake with its purchase API switched on,
 * behind static helpers that open the purchase view and read, add to or set item counts by item
 * ID.
 */
using UnityEngine;

public class AppC : MonoBehaviour {
		const string _ITEM_ID_APPCSTAGE_ = "appCStage"; //非消費課金アイテムのStage2獲得

	/// <summary>
	/// Every static helper goes through this field; it is assigned only in Awake and only when the
	/// player is not running on iPhone.
	/// </summary>
	static AppCCloud appCCloud;
	void Awake() {
		if(Application.platform != RuntimePlatform.IPhonePlayer){
		appCCloud = new AppCCloud() .On(AppCCloud.API.Purchase) .Start(); //課金機能の使用を宣言
		}
	}

	void Start() {
	

	}	

	public static void OpenPurchaseView() {
		appCCloud.Purchase.OpenPurchaseView();
	}
	public static int GetConsumableItemCount(string ITEM_ID)  { //消費課金
		return appCCloud.Purchase.GetItem(ITEM_ID).Count;
	}
	public static int GetNonConsumableItemCount()  { //非消費課金
		return appCCloud.Purchase.GetItem(_ITEM_ID_APPCSTAGE_).Count;
	}

	public static void AddItemCount(string ITEM_ID, int addItemCount) { //アイテムを加算
		appCCloud.Purchase.AddItemCount(ITEM_ID, addItemCount);
	}
	public static void SetItemCount(string ITEM_ID, int setItemCount) { //アイテムを設定
		appCCloud.Purchase.SetItemCount(ITEM_ID, setItemCount);
	}



	void Update() {
	
	}
}
