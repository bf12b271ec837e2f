/*
 * Lists unlocked mails, newest first, on the pages of a button list. init counts the active mail
 * objects once, wires page next and back to loadDatas, and loads the current page. loadDatas
 * clamps the unlock count, picks which mails fill this page, sets each button's title, number and
 * unread label, and toggles the navigation buttons. getMailData returns the mail behind a button
 * and marks it read.
 */
using UnityEngine;
using System;

[Serializable]
public class UI_MainMenu_MenuMail : MonoBehaviour {
	UI_MainMenu_ButtonList _uiMainMenuButtonList;

	int _allMailDataLength;

	MailData[] _mailDatas;
	int[] _mailArrayIDs;
	
	public virtual void init () {
		bool checkTrue = true;

		// The null test makes the mail count run only on the first init. Later calls reuse it.
		if(!_uiMainMenuButtonList){
			_uiMainMenuButtonList = GetComponent (typeof(UI_MainMenu_ButtonList)) as UI_MainMenu_ButtonList;

			int length = GameObject.Find("MailDatas").transform.childCount;

			for(int i = 0;i < length;i++){
				// Mail objects are looked up by 1-based number as a string; only those found and
				// active are counted.
				GameObject obj = Common.getMailDataObj(Convert.ToString(i + 1));
				if(obj && obj.activeSelf == checkTrue)_allMailDataLength++;
			}
		}

		_uiMainMenuButtonList.gameObject.SetActive (true);
		_uiMainMenuButtonList.createPageLength (_allMailDataLength);
		_uiMainMenuButtonList.setTextTitle ("メール一覧");
		_uiMainMenuButtonList.setPageNextFunc (new ActionCallable(loadDatas));
		_uiMainMenuButtonList.setPageBackFunc (new ActionCallable(loadDatas));

		loadDatas ();
	}

	public virtual void loadDatas(){

		
		GameObject[] buttons = _uiMainMenuButtonList.getButtons();
		
		UnityEngine.UI.Text[] textTitles = _uiMainMenuButtonList.getTextTitles ();
		UnityEngine.UI.Text[] textIDs = _uiMainMenuButtonList.getTextIDs ();
		UnityEngine.UI.Text[] textFlags = _uiMainMenuButtonList.getTextFlags ();

		int mailUnlockNum = Data_Status.mailUnlockNum;

		if(mailUnlockNum > _allMailDataLength)mailUnlockNum = _allMailDataLength;

		int allLength;
		int length;
		
		allLength = mailUnlockNum;
		if(allLength > buttons.Length)allLength = buttons.Length;
		// Counts down from the newest mail on this page. With 5 buttons, 12 unlocked and page 1,
		// this gives length 7, so the buttons get mails 7, 6, 5, 4 and 3. On page 2, length is 2:
		// mails 2 and 1 fill the first two entries, and the rest stay null.
		length = mailUnlockNum - _uiMainMenuButtonList.getPageNum () * buttons.Length;
		
		_mailDatas = new MailData[allLength];
		_mailArrayIDs = new int[allLength];
		
		for(int i = 0;i < allLength;i++){
			if(length > 0){	
				_mailDatas[i] = Common.getMailDataObj(Convert.ToString(length)).GetComponent (typeof(MailData)) as MailData;
				_mailArrayIDs[i] = length - 1;
				
				length--;
			}
		}
		
		allLength = buttons.Length;
		length = _mailDatas.Length;
		
		for(int i = 0;i < allLength;i++){			
			// Null entries, such as those past the last mail, hide their button.
			if(i < length && _mailDatas[i]){
				MailData mailData = _mailDatas[i];

				textTitles[i].text = mailData.titleText;
				textIDs[i].text = "No." + (_mailArrayIDs[i] + 1);

				if(Data_ClearFlag.getMailClearFlags(_mailArrayIDs[i]) == false){
					textFlags[i].text = "未読";
				} else {
					textFlags[i].text = string.Empty;
				}
				
				buttons[i].gameObject.SetActive(true);
				
			}else{
				buttons[i].gameObject.SetActive(false);
			}
		}
		
		// Page 0 hides Back and shows Next only when the mails overflow one page. Later pages set
		// only Next, based on whether mails remain after this page.
		if(_uiMainMenuButtonList.getPageNum() == 0){
			if(mailUnlockNum <= buttons.Length){
				(transform.Find("Button_Next")).gameObject.SetActive(false);
			}else{
				(transform.Find("Button_Next")).gameObject.SetActive(true);
			}
			
			(transform.Find("Button_Back")).gameObject.SetActive(false);

		}else{
			if(mailUnlockNum > (_uiMainMenuButtonList.getPageNum() + 1) * buttons.Length){
				(transform.Find("Button_Next")).gameObject.SetActive(true);
			}else{
				(transform.Find("Button_Next")).gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// id is a button index on the current page, so loadDatas must have run for that page. The
	/// first open sets the read flag and clears the unread label.
	/// </summary>
	public virtual MailData getMailData (int id) {
		if(Data_ClearFlag.getMailClearFlags(_mailArrayIDs[id]) == false){
			UnityEngine.UI.Text[] textFlags = _uiMainMenuButtonList.getTextFlags ();
			textFlags[id].text = string.Empty;
			Data_ClearFlag.setMailClearFlags(_mailArrayIDs[id], true);
		}
		
		return _mailDatas[id];
	}
	
	public virtual void Main () {}
}
