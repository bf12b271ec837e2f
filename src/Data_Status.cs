/*
 * Keeps player-wide status in static fields: money, the number of unlocked mails, and flags
 * marking newly released shop units and parts. load uses defaults until DataSave reports a
 * completed load; after that it reads DataSave, moving any values still in PlayerPrefs into
 * DataSave once. save and deleteSaveData write or clear the same keys. Setters raise per-id flags
 * and summary flags. createStatusMessageStrs turns the summary flags into up to three notice
 * strings and clears them, so each notice is built once per raise.
 */
using System;
using UnityEngine;
using Boo.Lang;

// 各種ステータス系の情報
[Serializable]
public class Data_Status : MonoBehaviour
{
	// お金
	[NonSerialized] public static int money;
	// メールの解放数
	[NonSerialized] public static int mailUnlockNum;
	
	// 新着情報
	[NonSerialized] public static string[] statusMessageStrs;	// 文字配列
	
	/// <summary>
	/// Summary flags read and cleared by createStatusMessageStrs; the per-id arrays below hold one
	/// slot for each shop item id, from 0 to 39.
	/// </summary>
	[NonSerialized] static bool _mailUnlockFlag;
	[NonSerialized] static bool _shopUnitUnlockFlag;
	[NonSerialized] static bool[] _shopNewUnitUnlockFlags = new bool[40];
	
	[NonSerialized] static bool _shopPartsUnlockFlag;
	[NonSerialized] static bool[] _shopNewPartsUnlockFlags = new bool[40];
	
	// 初期化
	public static void init() {load();}
	// ロード
	public static void load()
	{
		var flag = true;

		// ロードの確認
		if(!DataSave.getLoadCompFlag())
		{
		    money = 0;	// 所持金
		    mailUnlockNum = 3;	// メールの解放数
		    
		    _mailUnlockFlag = true;	// メール情報更新の確認
		    _shopUnitUnlockFlag = true;	// 商品情報更新の確認（ユニット）
		    _shopPartsUnlockFlag = true;	// 商品情報更新の確認（パーツ）
		    _shopNewUnitUnlockFlags[10] = true;	// 商品の新規解放（ユニット）
		    _shopNewUnitUnlockFlags[20] = true;	// 商品の新規解放（ユニット）
		    _shopNewPartsUnlockFlags[0] = true;	// 商品の新規解放（パーツ）
		    _shopNewPartsUnlockFlags[1] = true;	// 商品の新規解放（パーツ）
		}
		// ロードの完了
		else
		{
			// If the values still sit in PlayerPrefs under the saveID prefix, they are copied into
			// DataSave and the PlayerPrefs keys deleted, so later loads take the else branch.
			if(PlayerPrefs.HasKey((Common.saveID + "Money")))
			{
				money = PlayerPrefs.GetInt(Common.saveID + "Money");
				mailUnlockNum = PlayerPrefs.GetInt(Common.saveID + "MailUnlockNum");
				
				DataSave.setData("Money", money);
				DataSave.setData("MailUnlockNum", mailUnlockNum);
				
				PlayerPrefs.DeleteKey(Common.saveID + "Money");
				PlayerPrefs.DeleteKey(Common.saveID + "MailUnlockNum");
			}
			else
			{
				money = DataSave.getData_Int("Money");
				mailUnlockNum = DataSave.getData_Int("MailUnlockNum");
			}
			
			Common.setBoolArray(_shopNewUnitUnlockFlags, DataSave.getData_BoolArray("ShopNewUnitUnlockFlag"));
			// Any loaded true slot raises the summary flag again, so the shop notice returns after
			// a reload.
			for (var i = 0; i < _shopNewUnitUnlockFlags.Length; i++) {if(_shopNewUnitUnlockFlags[i] == flag) {_shopUnitUnlockFlag =  true; break;}}
			
			Common.setBoolArray(_shopNewPartsUnlockFlags, DataSave.getData_BoolArray("ShopNewPartsUnlockFlag"));
			for (var i = 0; i < _shopNewPartsUnlockFlags.Length; i++) {if(_shopNewPartsUnlockFlags[i] == flag) {_shopPartsUnlockFlag =  true; break;}}
		}
	}
	
	// セーブ
	public static void save()
	{
	    DataSave.setData("Money", money);
	    DataSave.setData("MailUnlockNum", mailUnlockNum);
	    DataSave.setData("ShopNewUnitUnlockFlag", _shopNewUnitUnlockFlags);
	    DataSave.setData("ShopNewPartsUnlockFlag", _shopNewPartsUnlockFlags);
	}
	
	// データの初期化
	public static void deleteSaveData()
	{
		DataSave.deleteHashData("Money");
		DataSave.deleteHashData("MailUnlockNum");
		DataSave.deleteHashData("ShopNewUnitUnlockFlag");
		DataSave.deleteHashData("ShopNewPartsUnlockFlag");
		
		// After the keys are deleted, the current in-memory money and mail count are written back,
		// so these two keys stay present.
		DataSave.setData("Money", money);
		DataSave.setData("MailUnlockNum", mailUnlockNum);
	}
	
	// 資金の加算
	public static void  addMoney(int num)
	{
	    // Clamps at 99999999, e.g. 99999990 plus 20 gives 99999999; a negative num lowers money
	    // through the same branch.
	    if(money + num < 99999999) money += num;
	    else                    money = 99999999;
	}
	// 資金の減算
	public static void  subtractMoney(int num)
	{
	    // Money never goes below 0; subtracting the full balance, e.g. 500 from 500, reaches 0
	    // through the else branch.
	    if(money - num    > 0) money -= num;
	    else                    money = 0;
	}
	// メールの解放
	public static void  setMailUnlockNum(int num)
	{
	    // Only raises the count; a num at or below the current one changes nothing and leaves the
	    // flag alone.
	    if(mailUnlockNum < num)
	    {
	        mailUnlockNum = num;
	        _mailUnlockFlag = true;
	    }
	}
	
	// ショップにユニットが解放
	public static void setShopUnitReleaseFlag(int id, bool flag)
	{
	    _shopUnitUnlockFlag = true;
	    _shopNewUnitUnlockFlags[id] = true;
			
		Data_ClearFlag.setShopUnitReleaseFlags(id, flag);	// 新規購入可能なユニット情報は、クリアフラグで管理
	}
	public static bool checkShopNewUnitUnlockID(int id)
	{
	    var flag = true;
	    
	    // Each release reports true only once: the slot is cleared as it is read, so a second call
	    // for the same id returns false.
	    if(_shopNewUnitUnlockFlags[id] == flag)
	    {
	        _shopNewUnitUnlockFlags[id] = false;
	        return true;
	    }
	    else return false;
	}
	
	// ショップにパーツが解放
	public static void setShopPartsReleaseFlag(int id, bool flag)
	{
	    _shopPartsUnlockFlag = true;
	    _shopNewPartsUnlockFlags[id] = true;
			
		Data_ClearFlag.setShopPartsReleaseFlags(id, flag);	// 新規購入可能なパーツ情報は、クリアフラグで管理
	}
	public static bool checkShopNewPartsUnlockID(int id)
	{
	    var flag = true;
	    
	    // Works like checkShopNewUnitUnlockID: the first check after a release returns true and
	    // clears the slot.
	    if(_shopNewPartsUnlockFlags[id] == flag)
	    {
	        _shopNewPartsUnlockFlags[id] = false;
	        return true;
	    }
	    else return false;
	}
	
	// ステータス画面のメッセージを新規作成
	public static void createStatusMessageStrs()
	{
		var flag = true;
		var mailNum = 0;
		
		// メールの最大数（未登場のメールを除く）
		for(var i = 0; i < GameObject.Find("MailDatas").transform.childCount; i++)
		{
			// Mail objects are looked up by 1-based id strings, "1" to childCount, and only active
			// ones count.
			var obj = Common.getMailDataObj(System.Convert.ToString((i+1)));
			if(obj && obj.activeSelf == flag) mailNum += 1;
		}
		// Caps the unlocked count at the number of active mails, e.g. 5 unlocked with 3 active
		// gives 3.
		if(mailUnlockNum > mailNum) mailUnlockNum = mailNum;
		
		var mailClearFlag = Data_ClearFlag.getMailClearFlags(mailUnlockNum - 1);	// メール解放の確認
		var mailStatusUnread = Data_ClearFlag.getUnreadMailClearFlag(mailUnlockNum);	// 未読メール解放の確認
		
		// メッセージの数
		var len = 0;
		var messageID = 0;
		// len counts the notices that will be written, so the array is sized exactly; the mail
		// notice counts once even when several mail conditions hold.
		if(_mailUnlockFlag == flag || !mailClearFlag || mailStatusUnread == flag) len += 1;
		if(_shopUnitUnlockFlag == flag) len += 1;
		if(_shopPartsUnlockFlag == flag) len += 1;
		
		// When len is 0 the array is not replaced, so statusMessageStrs keeps what it held before,
		// or null before the first build.
		if(len > 0) statusMessageStrs = new string[len];
		
		// A new or uncleared mail comes before the unread-mail notice, and only this case clears
		// _mailUnlockFlag.
		if(_mailUnlockFlag == flag || !mailClearFlag)
		{
			_mailUnlockFlag = false;
			statusMessageStrs[messageID] = "新着メールが届いています！";
			messageID++;
		}
		else if(mailStatusUnread == flag)
		{
			statusMessageStrs[messageID] = "未読のメールがあります！";
			messageID++;
		}

		if(_shopUnitUnlockFlag == flag)
		{
			_shopUnitUnlockFlag = false;
			statusMessageStrs[messageID] = "ショップのユニットに商品が追加されました！";
			messageID++;
		}
		
		// This is the last notice, so messageID is not advanced.
		if(_shopPartsUnlockFlag == flag)
		{
			_shopPartsUnlockFlag = false;
			statusMessageStrs[messageID] = "ショップのパーツに商品が追加されました！";
		}
	}
}
