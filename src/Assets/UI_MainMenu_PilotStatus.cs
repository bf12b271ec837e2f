/*
 * A pilot detail panel. Awake resolves each field's Text once through a hierarchy path. The
 * setters then format integers or strings into those Text components, with no lookup at call time.
 * Each stat's Text sits under a child named after that stat, for example "HP/Text". None of the
 * setters check for a missing Text.
 */
using UnityEngine;
using UnityEngine.UI;

using Boo.Lang;

[System.Serializable]
public class UI_MainMenu_PilotStatus : MonoBehaviour
{
	private Text _textID;
	private Text _textName;
	private Text _textLevel;
	private Text _killCount;
	private Text _textHP;
	private Text _textEN;
	private Text _textSpeed;
	private Text _textTechnique;
	private Text _textWeaponReload;
	private Text _textWeaponRange;
	private Text _textSkill;
	private Text _textSkillDetails;
	
	public virtual void Awake () {
		_textID = getText ("Text_ID");
		_textName = getText ("Text_Name");
		_textLevel = getText ("Level/Text");
		// The kill count uses the same "Name/Text" layout as the stat fields.
		_killCount = getText ("KillCount/Text");
		_textHP = getText ("HP/Text");
		_textEN = getText ("EN/Text");
		_textSpeed = getText ("Speed/Text");
		_textTechnique = getText ("Technique/Text");
		_textWeaponReload = getText ("WeaponReload/Text");
		_textWeaponRange = getText ("WeaponRange/Text");
		_textSkill = getText ("Skill/Text");
		_textSkillDetails = getText ("Skill_Details/Text");
	}
	
	public virtual void setTextID (int num) {
		_textID.text = System.Convert.ToString (num);
	}
	
	public virtual void setTextName (string str) {
		_textName.text = str;
	}

	public virtual void setTextLevel (int num) {
		_textLevel.text = System.Convert.ToString (num);
	}

	public virtual void setKillCount (int num) {
		_killCount.text = System.Convert.ToString (num);
	}

	public virtual void setTextHP (int num) {
		// HP through WeaponRange are shown as integer percentages; for example, 120 becomes
		// "120%".
		_textHP.text = System.Convert.ToString (num) + "%";
	}
	
	public virtual void setTextEN (int num) {
		_textEN.text = System.Convert.ToString (num) + "%";
	}
	
	public virtual void setTextSpeed (int num) {
		_textSpeed.text = System.Convert.ToString (num) + "%";
	}

	public virtual void setTextTechnique (int num) {
		_textTechnique.text = System.Convert.ToString (num) + "%";
	}

	public virtual void setTextWeaponReload (int num) {
		_textWeaponReload.text = System.Convert.ToString (num) + "%";
	}

	public virtual void setTextWeaponRange (int num) {
		_textWeaponRange.text = System.Convert.ToString (num) + "%";
	}

	public virtual void setTextSkill (string str) {
		_textSkill.text = str;
	}

	public virtual void setTextSkillDetails (string str) {
		// The skill name and its details sit in separate children, so each can be set on its own.
		_textSkillDetails.text = str;
	}
	
	public virtual Text getText (string name) {
		// Find runs twice on success. The first call is an existence test through Unity's bool
		// conversion, and the second fetches the Text.
		if (transform.Find (name)) {
			return transform.Find (name).GetComponent (typeof(Text)) as Text;
		} else {
			return null;
		}
	}
}
