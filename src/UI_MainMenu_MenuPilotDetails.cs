/*
 * Fills the pilot detail panel for one pilot id. init looks up the child widgets once, and also
 * finds Menu_CharacterImage under the scene's Canvas object and hides it. loadData copies the
 * pilot's portrait, stats, skill, kill count, description from its PilotData object and experience
 * gauge into those widgets, and remembers the pilot name. iconClick opens the character image for
 * that remembered name, and close hides both the image and this panel.
 */
using UnityEngine;
using UnityEngine.UI;

///処理ロジックここから----------------------------------
[System.Serializable]
public class UI_MainMenu_MenuPilotDetails : MonoBehaviour
{
	private UI_MainMenu_PilotStatus _pilotStatus;

	/// <summary>
	/// Set by loadData and read by iconClick, so iconClick before any loadData passes null.
	/// </summary>
	private string _pilotsName;

	private Image _icon;
	
	private Text _textDetails;
	
	private Text _textLevel;
	
	private Text _textExp;
	
	private UI_Gauge _gaugeExp;

	private UI_MainMenu_MenuCharacterImage _menuCharacterImage;
	
	private UI_ButtonSetting_OnMouse _buttonSale;

	public virtual void init()
	{
		if(_pilotStatus == false)
		{
			_pilotStatus = (UI_MainMenu_PilotStatus)transform.Find("PilotStatus").GetComponent(typeof(UI_MainMenu_PilotStatus));
			_pilotStatus.gameObject.SetActive(true);
			
			_icon = (Image)transform.Find("Icon").GetComponent(typeof(Image));
			
			_textDetails = (Text)transform.Find("Text_Details").GetComponent(typeof(Text));

			_textLevel = (Text)transform.Find("Text_Level").GetComponent(typeof(Text));
	
			_textExp = (Text)transform.Find("Text_Exp").GetComponent(typeof(Text));
	
			_gaugeExp = (UI_Gauge)transform.Find("Gauge_Exp").GetComponent(typeof(UI_Gauge));
	
			//in_CharacterImageから必要なオブジェクトを取得する
			Transform trans = GameObject.Find("Canvas").transform;
			_menuCharacterImage = (UI_MainMenu_MenuCharacterImage)trans.Find("Menu_CharacterImage").GetComponent(typeof(UI_MainMenu_MenuCharacterImage));
			_menuCharacterImage.gameObject.SetActive(false);

			_buttonSale = (UI_ButtonSetting_OnMouse)transform.Find("Button_Sale").GetComponent(typeof(UI_ButtonSetting_OnMouse));
		}
	}

	//data読み込み処理（パーツデータidで）
	public virtual void loadData(int id)
	{
		init();
		
		_pilotsName = Data_Pilot.getPilots_Name(id);
		_icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/パイロット_"+_pilotsName+"_250");
	
		//リーダーの場合は売却不可
		if(_pilotsName == "本部隊員") _buttonSale.gameObject.SetActive(true);
		else _buttonSale.gameObject.SetActive(false);
	
		string skillDetailsName = null;
		string skillDetailsText = null;
		if(Data_Pilot.getPilots_SkillName(id) != string.Empty)
		{
			Unit_Skill unitSkill = (Unit_Skill)Common.getSkillObj(Data_Pilot.getPilots_SkillName(id)).GetComponent(typeof(Unit_Skill));
			skillDetailsName = unitSkill.detailsName;
			skillDetailsText = unitSkill.detailsText;
		}
		else
		{
			skillDetailsName = "なし";
			// With no skill, the name reads なし and the details text is empty.
			skillDetailsText = string.Empty;
		}

		_pilotStatus.setTextName(_pilotsName);
		_pilotStatus.setTextLevel(Data_Pilot.getPilotLevel(id));
		_pilotStatus.setTextHP(Data_Pilot.getPilots_Hp(id));
		_pilotStatus.setTextEN(Data_Pilot.getPilots_Energy(id));
		_pilotStatus.setTextSpeed(Data_Pilot.getPilots_Speed(id));
		_pilotStatus.setTextTechnique(Data_Pilot.getPilots_Technique(id));
		_pilotStatus.setTextWeaponReload(Data_Pilot.getPilots_WeaponReloadTime(id));
		_pilotStatus.setTextWeaponRange(Data_Pilot.getPilots_WeaponRange(id));
		_pilotStatus.setTextSkill(skillDetailsName);
		_pilotStatus.setTextSkillDetails(skillDetailsText);
		_pilotStatus.setKillCount(Data_Pilot.getPilots_EnemyKillCount(id));

		PilotData pilotData = (PilotData)Common.getPilotDataObj(_pilotsName).GetComponent(typeof(PilotData));
		_textDetails.text = pilotData.detailsText;

		//経験値等のゲージ表示
		int nowExp = Data_Pilot.getPilotLevelUpExp(id);
		int levelUpExp = Data_Pilot.getPilotLevelUpNextExp(id);
		
		_textExp.text = "EXP:"+nowExp+"/"+levelUpExp;
		// For example, 120 experience toward 300 shows EXP:120/300, and the gauge receives the
		// same two numbers.
		_gaugeExp.setValue(nowExp, levelUpExp);

		return;
	}

	/// <summary>
	/// Hides the character image before the panel, so the image does not stay open after the panel
	/// closes.
	/// </summary>
	public virtual void close()
	{
		_menuCharacterImage.gameObject.SetActive(false);
		_buttonSale.mouseExit();
		gameObject.SetActive(false);
	}

	public virtual void iconClick()
	{
		_menuCharacterImage.init(_pilotsName);
		_menuCharacterImage.gameObject.SetActive(true);
		return;
	}

	public virtual void Main()
	{
		return;
	}
}
