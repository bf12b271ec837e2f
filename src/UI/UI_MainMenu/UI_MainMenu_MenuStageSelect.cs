/*
 * Builds the paged stage list shown through UI_MainMenu_ButtonList. init counts the active stage
 * objects once, sizes the pages and registers loadDatas for both page turns. loadDatas works out
 * how many stages are unlocked from the clear flags, fills the current page from the highest
 * unlocked stage downward, and stores the StageData and zero-based stage ID behind each button.
 * getStageData and getSelectStageID return these by button index.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class UI_MainMenu_MenuStageSelect : MonoBehaviour
{
	UI_MainMenu_ButtonList _uiMainMenuButtonList;
	
	int _allStageDataLength;
	StageData[] _stageDatas;
	int[] _stageArrayIDs;
	
	public UI_MainMenu_MenuStageSelect() {}
	public virtual void Awake ()
	{
	}
	
	public virtual void init ()
	{
		bool checkTrue = true;
		// The stage count is built only on the first init and reused on later calls, so stages
		// that become active afterwards are not counted.
		if(!_uiMainMenuButtonList)
		{
			_uiMainMenuButtonList = (UI_MainMenu_ButtonList)GetComponent(typeof(UI_MainMenu_ButtonList));
			int allStageDataLength = GameObject.Find("StageDatas").transform.childCount;
			for(int i = 0 ; i < allStageDataLength ; i++)
			{
				GameObject obj = Common.getStageDataObj(Convert.ToString((i + 1)));
				if(obj && obj.activeSelf == checkTrue) _allStageDataLength++;
			}
		}
		_uiMainMenuButtonList.gameObject.SetActive(true);
		_uiMainMenuButtonList.createPageLength(_allStageDataLength);
		_uiMainMenuButtonList.setTextTitle("ステージ一覧");
		_uiMainMenuButtonList.setPageNextFunc(CallableAction.withArgs(args => loadDatas()));
		_uiMainMenuButtonList.setPageBackFunc(CallableAction.withArgs(args => loadDatas()));
		
		loadDatas();
	}
	
	public virtual void loadDatas ()
	{
		bool checkTrue = true;
		GameObject[] buttons = _uiMainMenuButtonList.getButtons();
		UnityEngine.UI.Text[] textTitles = _uiMainMenuButtonList.getTextTitles();
		UnityEngine.UI.Text[] textIDs = _uiMainMenuButtonList.getTextIDs();
		UnityEngine.UI.Text[] textFlags = _uiMainMenuButtonList.getTextFlags();
		

		// getClearLastStageNum
		int maxStageClearFlagNo = 0;
		for(int i = 0 ; i < _allStageDataLength ; i++)
		{
			if(Data_ClearFlag.getStageClearFlags(i) == checkTrue)
				maxStageClearFlagNo++;
		}
		// The unlocked count is the number of cleared flags, at least 1, plus one more when the
		// last counted stage is cleared and a further stage exists. For example, with 5 stages and
		// stages 0 to 2 cleared the count is 3; flag 2 is set, so 4 stages are listed.
		if(maxStageClearFlagNo == 0)
			maxStageClearFlagNo = 1;
		else
		{
			if(_allStageDataLength > maxStageClearFlagNo && Data_ClearFlag.getStageClearFlags(maxStageClearFlagNo - 1) == checkTrue)
				maxStageClearFlagNo += 1;
		}
		
		
		// create show page
		int showPageMaxCount = maxStageClearFlagNo;
		if(showPageMaxCount > buttons.Length)
			showPageMaxCount = buttons.Length;

		// Stages are listed newest first. With 6 buttons and 8 unlocked stages, page 0 holds
		// stages 8 down to 3, and page 1 holds stages 2 and 1 with its other entries left null.
		int loadStageIndex = maxStageClearFlagNo - _uiMainMenuButtonList.getPageNum() * buttons.Length;
		_stageDatas = new StageData[showPageMaxCount];
		_stageArrayIDs = new int[showPageMaxCount];
		for(int i = 0 ; i < showPageMaxCount ; i++){
			if(loadStageIndex > 0)
			{
				_stageDatas[i] = (StageData)Common.getStageDataObj(Convert.ToString(loadStageIndex)).GetComponent(typeof(StageData));
				_stageArrayIDs[i] = loadStageIndex - 1;
				loadStageIndex--;
			}
		}
		
		// setButton
		showPageMaxCount = buttons.Length;
		int stageryouCount = _stageDatas.Length;
		for(int i = 0 ; i < showPageMaxCount ; i++)
		{
			// Null entries on a short last page hide their button.
			if(i < stageryouCount && _stageDatas[i])
			{
				StageData stageData = _stageDatas[i];
				textTitles[i].text = stageData.titleText;
				textIDs[i].text = "No." + (_stageArrayIDs[i] + 1);
				if(Data_ClearFlag.getStageClearFlags(_stageArrayIDs[i]) == checkTrue)
					textFlags[i].text = "クリア";
				else
					textFlags[i].text = string.Empty;
				buttons[i].gameObject.SetActive(true);
			}
			else
				buttons[i].gameObject.SetActive(false);
		}
		
		// Back is hidden only on page 0; on later pages its state is left as it is.
		if(_uiMainMenuButtonList.getPageNum() == 0)
		{
			if(maxStageClearFlagNo <= buttons.Length)
				transform.Find("Button_Next").gameObject.SetActive(false);
			else
				transform.Find("Button_Next").gameObject.SetActive(true);
			transform.Find("Button_Back").gameObject.SetActive(false);
		}
		else
		{
			if(maxStageClearFlagNo > (_uiMainMenuButtonList.getPageNum() + 1) * buttons.Length)
				transform.Find("Button_Next").gameObject.SetActive(true);
			else
				transform.Find("Button_Next").gameObject.SetActive(false);
		}
	}
	
	public virtual int getSelectStageID (int id)
	{
		return _stageArrayIDs[id];
	}
	
	public virtual StageData getStageData (int id)
	{
		return _stageDatas[id];
	}
	
	
	
	public virtual void Main ()
	{
	}
}
