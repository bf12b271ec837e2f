/*
 * Shows the equipment parts list. loadDatas caches a Unit_Parts prefab for each of 40 part numbers
 * that Data_Parts names, paints each icon, and moves the ten formation number markers onto the
 * icons of the parts in use. init registers iconEnter and loadDatas as callbacks on the sibling
 * UI_MainMenu_IconList, hides the cost text of the shared parts status panel, then loads.
 * iconEnter reads only the cache.
 */
using UnityEngine;
using UnityEngine.UI;

///処理ロジックここから----------------------------------
[System.Serializable]
public class UI_MainMenu_MenuParts : MonoBehaviour
{
	/// <summary>
	/// Fetched in init only while unset, since Unity's bool test on an object is false for a null
	/// reference; later calls reuse it.
	/// </summary>
	private UI_MainMenu_IconList _uiMainMenuIconList;

	/// <summary>
	/// The index matches the part number, and a null entry means no part at that number.
	/// </summary>
	private Unit_Parts[] _parts;
	private int _partsLength;


	public virtual void init()
	{
		if(_uiMainMenuIconList == false) _uiMainMenuIconList = (UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList));
		_uiMainMenuIconList.gameObject.SetActive(true);
		_uiMainMenuIconList.getPartsStatus().gameObject.SetActive(true);
			
		//UI_MainMenu_IconListにコールバック関数登録
		_uiMainMenuIconList.setIconEnterFunc(new CompilerGenerated.IdCallback(iconEnter));
		_uiMainMenuIconList.setLoadDataFunc(new CallableAction(loadDatas));

		//番号ロゴと必要パーツ表示
		_uiMainMenuIconList.setNumsObjActive(true);
		_uiMainMenuIconList.setNewsObjActive(false);
		//UI_MainMenu_PartsStatusの値段表記を消す
		var uiMainMenuPartsStatus = _uiMainMenuIconList.getPartsStatus();
		uiMainMenuPartsStatus.setTextCostActive(false);
		
		//アイコン初回読み込みインタフェース
		loadDatas();
	}

	public virtual void iconEnter(int id)
	{
		var uiMainMenuPartsStatus = _uiMainMenuIconList.getPartsStatus();

		//アイコン処理
		if(id != -1 && _parts[id] == true)
		{
			Unit_Parts parts = _parts[id];
			uiMainMenuPartsStatus.setTextID(id+1);
			uiMainMenuPartsStatus.setTextName(parts.detailsName);
			uiMainMenuPartsStatus.setTextEffect(parts.effectText);
		}
		else
		{
			uiMainMenuPartsStatus.setTextID(id+1);
			uiMainMenuPartsStatus.setTextName("なし");
			uiMainMenuPartsStatus.setTextEffect("なし");
		}
	}

	public virtual void iconExit(int id)
	{
	}
	
	public virtual void loadDatas()
	{
		if(_parts == null)
		{
			//装備欄リストおよびアイコンを生成
			_partsLength = 40;
			// Allocated only on the first load; later reloads overwrite the same 40 slots.
			_parts = new Unit_Parts[_partsLength];
		}

		//装備欄初期化
		UI_MainMenu_IconList uiMainMenuIconList = (UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList));
		uiMainMenuIconList.initIcons();

		for(int i = 0; i < _partsLength; i++)
		{
			if(Data_Parts.getParts_Name(i) != string.Empty)
			{
				GameObject partsDataObj = Resources.Load("Prefab/"+Data_Parts.getParts_Name(i)) as GameObject;
				Unit_Parts parts = (Unit_Parts)partsDataObj.GetComponent(typeof(Unit_Parts));

				if(_parts != null)
				{
					_parts[i] = parts;
					GameObject icon = this.transform.Find("Icons/Icon_"+i).gameObject;
					//スプライトをここでセット
					icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/パーツ_"+parts.imageName);
				}
			}
			else
			{
				//パーツ無し
				_parts[i] = null;
				GameObject icon = this.transform.Find("Icons/Icon_"+i).gameObject;
				//スプライトをここでセット
				icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/カーソル");
			}
		}
		
		// Formation slot i drives marker Nums/(i+1), keeping the marker's own z. For example, slot
		// 2 holding part 7 moves Nums/3 onto Icon_7. A negative ID hides the marker.
		for(int i = 0; i < 10; i++)
		{
			GameObject formationObj = this.transform.Find("Nums/"+(i+1)).gameObject;
			if(Data_Formation.getFormationPartsID(i) >= 0)
			{
				formationObj.SetActive(true);
				GameObject icon = this.transform.Find("Icons/Icon_"+Data_Formation.getFormationPartsID(i)).gameObject;
				formationObj.transform.position
				= new Vector3(icon.transform.position.x, icon.transform.position.y, formationObj.transform.position.z);
			}
			else
			{
				formationObj.SetActive(false);
			}
		}
		
		//最初にアイコンをセレクト
		uiMainMenuIconList.iconEnter(0);
		
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
