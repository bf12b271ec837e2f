/*
 * Shows the pilot list. loadDatas sets an icon sprite for each of 40 slots that has a pilot name
 * in Data_Pilot, places the ten formation number markers above the icons of the pilots in use, and
 * selects icon 0. iconEnter reads Data_Pilot directly for the given id, so unlike the parts list
 * this class keeps no cache. init registers both methods as callbacks on the sibling
 * UI_MainMenu_IconList and shows its pilot status panel. It must run before loadDatas, because
 * iconEnter uses the field init sets.
 */
using UnityEngine;
using UnityEngine.UI;

///処理ロジックここから----------------------------------
[System.Serializable]
public class UI_MainMenu_MenuPilot : MonoBehaviour
{
	private UI_MainMenu_IconList _uiMainMenuIconList;

	public virtual void init()
	{
		// Fetched only while the field is unset, per Unity's bool test on objects.
		if(_uiMainMenuIconList == false) _uiMainMenuIconList = (UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList));
		_uiMainMenuIconList.gameObject.SetActive(true);
		_uiMainMenuIconList.getPilotStatus().gameObject.SetActive(true);

		//UI_MainMenu_IconListにコールバック関数登録
		_uiMainMenuIconList.setIconEnterFunc(new CompilerGenerated.IdCallback(iconEnter));
		_uiMainMenuIconList.setLoadDataFunc(new CallableAction(loadDatas));

		//番号ロゴと必要パーツ表示
		_uiMainMenuIconList.setNumsObjActive(true);
		_uiMainMenuIconList.setNewsObjActive(false);
		
		//アイコン初回読み込みインタフェース
		loadDatas();
	}

	public virtual void iconEnter(int id)
	{
		var uiMainMenuPilotStatus = _uiMainMenuIconList.getPilotStatus();
	
		//アイコン処理
		if(id != -1 && Data_Pilot.getPilots_Name(id) != string.Empty)
		{
			string skillDetailsName = null;
			// A pilot without a skill name shows なし instead of looking up a skill object.
			if(Data_Pilot.getPilots_SkillName(id) != string.Empty)
			{
				Unit_Skill unitSkill = (Unit_Skill)Common.getSkillObj(Data_Pilot.getPilots_SkillName(id)).GetComponent(typeof(Unit_Skill));
				skillDetailsName = unitSkill.detailsName;
			}
			else
			{
				skillDetailsName = "なし";
			}
		
			uiMainMenuPilotStatus.setTextID(id+1);
			uiMainMenuPilotStatus.setTextName(Data_Pilot.getPilots_Name(id));
			uiMainMenuPilotStatus.setTextLevel(Data_Pilot.getPilotLevel(id));
			uiMainMenuPilotStatus.setTextHP(Data_Pilot.getPilots_Hp(id));
			uiMainMenuPilotStatus.setTextEN(Data_Pilot.getPilots_Energy(id));
			uiMainMenuPilotStatus.setTextSpeed(Data_Pilot.getPilots_Speed(id));
			uiMainMenuPilotStatus.setTextTechnique(Data_Pilot.getPilots_Technique(id));
			uiMainMenuPilotStatus.setTextWeaponReload(Data_Pilot.getPilots_WeaponReloadTime(id));
			uiMainMenuPilotStatus.setTextWeaponRange(Data_Pilot.getPilots_WeaponRange(id));
			uiMainMenuPilotStatus.setTextSkill(skillDetailsName);
		}
		else
		{
			uiMainMenuPilotStatus.setTextID(id+1);
			uiMainMenuPilotStatus.setTextName("なし");
			uiMainMenuPilotStatus.setTextLevel(0);
			uiMainMenuPilotStatus.setTextHP(0);
			uiMainMenuPilotStatus.setTextEN(0);
			uiMainMenuPilotStatus.setTextSpeed(0);
			uiMainMenuPilotStatus.setTextTechnique(0);
			uiMainMenuPilotStatus.setTextWeaponReload(0);
			uiMainMenuPilotStatus.setTextWeaponRange(0);
			uiMainMenuPilotStatus.setTextSkill("なし");
		}
	}
	
	public virtual void iconExit(int id)
	{
	}
		
	public virtual void loadDatas()
	{
		//アイコン初回処理
		UI_MainMenu_IconList uiMainMenuIconList = (UI_MainMenu_IconList)GetComponent(typeof(UI_MainMenu_IconList));
		uiMainMenuIconList.initIcons();

		//アイコン処理
		for(int i = 0; i < 40; i++)
		{
			// Slots with no pilot name are not touched here.
			if(Data_Pilot.getPilots_Name(i) != string.Empty)
			{
				GameObject icon = this.transform.Find("Icons/Icon_"+i).gameObject;
				//スプライトをここでセット
				icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/パイロット_"+Data_Pilot.getPilots_Name(i)+"_アイコン");
			}
		}
		
		for(int i = 0; i < 10; i++)
		{
			GameObject formationObj = this.transform.Find("Nums/"+(i+1)).gameObject;
			if(Data_Formation.getFormationPilotID(i) >= 0)
			{
				formationObj.SetActive(true);
				GameObject icon = this.transform.Find("Icons/Icon_"+Data_Formation.getFormationPilotID(i)).gameObject;
				// The marker sits 5 units above the icon centre. For example, formation slot 0
				// holding pilot 4 puts Nums/1 at Icon_4's y plus 5.
				formationObj.transform.position
				= new Vector3(icon.transform.position.x, icon.transform.position.y+5, formationObj.transform.position.z);
			}
			else
			{
				formationObj.SetActive(false);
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
