/*
 * Shows the parts shop. loadDatas walks 40 part numbers, and for each number whose shop release
 * flag is set and whose inspector prefab exists, it caches the Unit_Parts and its cost, paints the
 * icon, and places a NEW marker when the part is newly unlocked. init registers iconEnter and
 * loadDatas as callbacks on the sibling UI_MainMenu_IconList, hides the formation markers, shows
 * the NEW markers and turns on the cost text that the parts list turns off. getParts and
 * getPartsCost expose the cache by part number.
 */
using UnityEngine;
using UnityEngine.UI;

///処理ロジックここから----------------------------------
[System.Serializable]
public class UI_MainMenu_MenuShopBuyParts : MonoBehaviour
{
	/// <summary>
	/// Indexed by part number. An index is read only when its release flag is set, so the array
	/// must reach every released number.
	/// </summary>
	public GameObject[] partsDatas;
	private UI_MainMenu_IconList _uiMainMenuIconList;
	private Unit_Parts[] _partss;//買う時にNEWマーク表示判定用
	private int[] _partsCosts;
	private int _partsLength;

	public virtual void init()
	{
		if(_uiMainMenuIconList == false) _uiMainMenuIconList = (UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList));
		_uiMainMenuIconList.gameObject.SetActive(true);
		
		//UI_MainMenu_IconListにコールバック関数登録
		_uiMainMenuIconList.setIconEnterFunc(new CompilerGenerated.IdCallback(iconEnter));
		_uiMainMenuIconList.setLoadDataFunc(new CallableAction(loadDatas));

		//番号ロゴと必要パーツ表示
		_uiMainMenuIconList.setNumsObjActive(false);
		_uiMainMenuIconList.setNewsObjActive(true);
		//UI_MainMenu_PartsStatusの値段表記
		var uiMainMenuPartsStatus = _uiMainMenuIconList.getPartsStatus();
		uiMainMenuPartsStatus.gameObject.SetActive(true);
		uiMainMenuPartsStatus.setTextCostActive(true);
		
		//アイコン初回読み込みインタフェース
		loadDatas();
	}

	public virtual Unit_Parts getParts(int id)
	{
		return _partss[id];
	}
	
	public virtual int getPartsCost(int id)
	{
		return _partsCosts[id];
	}

	public virtual void iconEnter(int id)
	{
		var uiMainMenuPartsStatus = _uiMainMenuIconList.getPartsStatus();
	
		//アイコン処理
		if(id != -1 && _partss[id] == true)
		{
			Unit_Parts parts = _partss[id];
			uiMainMenuPartsStatus.setTextID(id+1);
			uiMainMenuPartsStatus.setTextName(parts.detailsName);
			uiMainMenuPartsStatus.setTextEffect(parts.effectText);
			uiMainMenuPartsStatus.setTextCost(_partsCosts[id]);
		}
		else
		{
			uiMainMenuPartsStatus.setTextID(id+1);
			uiMainMenuPartsStatus.setTextName("なし");
			uiMainMenuPartsStatus.setTextEffect("なし");
			uiMainMenuPartsStatus.setTextCost(0);
		}
	}
	
	public virtual void iconExit(int id)
	{
	}
		
	public virtual void loadDatas()
	{
		//2017/01/30追加、パーツショップで販売されているパーツ番号をフラグで取得できる
		bool checkTrue = true;
		
		//パーツ購入リストおよびアイコンを生成
		if(_partss == null)
		{
			_partsLength = 40;
			_partss = new Unit_Parts[_partsLength];//買う時にNEWマーク表示判定用
			_partsCosts = new int[_partsLength];
		}
		
		//パーツ購入欄初回処理
		UI_MainMenu_IconList uiMainMenuIconList = (UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList));
		uiMainMenuIconList.initIcons();

		//NEWマークオブジェクトを生成
		GameObject[] newsLogo = new GameObject[10];
		//NEWマークオブジェクトを表示前に全て消しておく
		for(int i = 0; i < 10; i++)
		{
			newsLogo[i] = this.transform.Find("News/"+(i+1)).gameObject;
			newsLogo[i].SetActive(false);
		}
		
		//NEWマークオブジェクトを表示する前の前処理
		int newsLogoIndex = 0;
		for(int i = 0; i < _partsLength; i++)
		{
			//パーツフラグをチェック、取得したいパーツが販売されているかどうか
			if(Data_ClearFlag.getShopPartsReleaseFlags(i) == checkTrue && partsDatas[i])
			{
				GameObject partsData = partsDatas[i];
				Unit_Parts parts = (Unit_Parts)partsData.GetComponent(typeof(Unit_Parts));
				if(parts)
				{
					_partss[i] = parts;
					GameObject iconObj = this.transform.Find("Icons/Icon_"+i).gameObject;
					//スプライトをここでセット
					iconObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/パーツ_"+parts.imageName);
					_partsCosts[i] = parts.cost;
					
					//NEWマークを表示させる処理
					if(Data_Status.checkShopNewPartsUnlockID(i) == checkTrue)
					{
						// Only ten markers exist, and they are filled in part order. For example,
						// new parts 3 and 8 put News/1 over Icon_3 and News/2 over Icon_8, and an
						// eleventh new part gets no marker.
						if(newsLogoIndex < 10)
						{
							newsLogo[newsLogoIndex].transform.position
							= new Vector3(iconObj.transform.position.x, iconObj.transform.position.y+5, newsLogo[newsLogoIndex].transform.position.z);
							newsLogo[newsLogoIndex].SetActive(true);
							newsLogoIndex++;
						}
					}
				}
			}
			else
			{
				//パーツ無し
				GameObject iconObj = this.transform.Find("Icons/Icon_"+i).gameObject;
				//スプライトをここでセット、パーツ非表示
				iconObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/カーソル");
			}
		}
		
		//最初にアイコンをセレクト
		iconEnter(0);
		
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
