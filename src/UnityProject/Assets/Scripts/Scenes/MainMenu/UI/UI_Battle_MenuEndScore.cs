/*
 * Shows the end-of-battle score. loadDatas credits the stage money, sets the stage clear flag,
 * fills the pilot rows and splits experience, then creates a GameObject with Action_Roop whose
 * update callback is effectUpdate. effectUpdate counts exp and money up from zero while pilot rows
 * run their own effects, and deactivates that object once both are done; endEffect jumps
 * everything to its final values. Awake must run before loadDatas, and checkEffectActive and
 * endEffect need the object loadDatas creates.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine.UI;
using UnityEngine;
using System;


[Serializable]
public class UI_Battle_MenuEndScore : MonoBehaviour{
	private Text      _textExp;
	private Text      _textMoney;
	private Text      _textParts;
	private UI_Battle_MenuEndScore_PilotData[] _pilots;
	private int       _exp;
	private int       _money;
	private bool      _percentEffectFlag;
	private int       _percentNum;
	private int       _percentMaxCount;
	private GameObject _roopObj;
	private ICallable  _mouseClickFunc;

	public UI_Battle_MenuEndScore()
	{
	}

	public virtual void Awake()
	{
		
		
		_textExp = ((Text)(this.transform.Find("Exp/Text").gameObject.GetComponent(typeof(Text))));
		_textMoney = ((Text)(this.transform.Find("Money/Text").gameObject.GetComponent(typeof(Text))));
		_textParts = ((Text)(this.transform.Find("Parts/Text").gameObject.GetComponent(typeof(Text))));
		Transform pilotsTransform;
		int length;
		
		pilotsTransform = this.transform.Find("Pilots");
		// Rows must be children named Pilot_0 up to the child count minus one, and all of them
		// start hidden.
		length = pilotsTransform.childCount;
		_pilots = new UI_Battle_MenuEndScore_PilotData[length];
		for (int i = 0; i < length; i += 1)
		{
			_pilots[i] = ((UI_Battle_MenuEndScore_PilotData)(pilotsTransform.Find(RuntimeServices.op_Addition("Pilot_", i)).gameObject.GetComponent(typeof(UI_Battle_MenuEndScore_PilotData))));
			_pilots[i].gameObject.SetActive(false);
		}
	}
	
	public virtual void effectUpdate()
	{
		bool pilotEffectFlag;
		int length;
		
		
		pilotEffectFlag = false;
		length = global::UnityScript.Lang.Extensions.get_length(_pilots);
		for (int i = 0; i < length; i += 1)
		{
			if (_pilots[i].gameObject.activeSelf == true && _pilots[i].getEffectFlag() == true)
			{
				_pilots[i].effectUpdate();
				pilotEffectFlag = true;
			}
		}

		if (_percentEffectFlag == true)
		{
			// Adds three percent per call, capped at 100, so 34 calls finish the count; an exp of
			// 1000 shows 30 after the first call.
			_percentNum += 3;
			if (_percentNum > 100)
			{
				_percentNum = 100;
				_percentEffectFlag = false;
			}

			float percent;
			
			percent = _percentNum * 0.01f;
			_textExp.text = System.Convert.ToString(System.Convert.ToInt32(_exp * percent));
			_textMoney.text = System.Convert.ToString(System.Convert.ToInt32(_money * percent));
		}
		else if (!pilotEffectFlag)
		{
			// The loop object is switched off only on a call where the count-up had already
			// finished and no pilot row is still animating.
			_roopObj.SetActive(false);
		}
	}
	
	public virtual void loadDatas(string partsName, int[] pilotIDs, Unit[] units)
	{
		bool pilotActive;
		
		
		_exp = Data_Stage.stageExp;
		_money = Data_Stage.stageMoney + Data_Stage.stageAddMoney;
		// Money and the clear flag are written here, so each call credits the money again.
		Data_Status.addMoney(_money);
		Data_ClearFlag.setStageClearFlags(Data_Stage.stageID, true);
		// An empty partsName leaves the parts text as it was.
		if (partsName != string.Empty)
		{
			GameObject obj;
			
			obj = Common.getPartsObj(partsName);
			_textParts.text = ((Unit_Parts)(obj.GetComponent(typeof(Unit_Parts)))).detailsName;
		}

		int expSum;
		int halfExp;
		int pilotCount;
		int length;
		int[] pilotExps;
		bool[] destroyedFlags;
		int topKillIndex;
		UI_Battle_MenuEndScore_PilotData[] pilotDatas;
		int[] killNums;
		int killSum;
		int topKillNum;
		
		pilotActive = true;
		expSum = 0;
		halfExp = _exp / 2;
		pilotCount = 0;
		length = global::UnityScript.Lang.Extensions.get_length(pilotIDs);
		pilotExps = new int[length];
		destroyedFlags = new bool[length];
		pilotDatas = new UI_Battle_MenuEndScore_PilotData[length];
		killNums = new int[length];
		topKillIndex = 0;
		killSum = 0;
		topKillNum = 0;
		
		for (int i = 0; i < length; i += 1)
		{
			// Negative IDs mark empty slots and are skipped. Valid pilots fill rows from the
			// front, while units and kill counts are read by the original slot index i.
			if (pilotIDs[i] >= 0)
			{
				if (!units[i])
				{
					destroyedFlags[pilotCount] = true;
				}

				_pilots[pilotCount].gameObject.SetActive(pilotActive);
				_pilots[pilotCount].setPilotData(pilotIDs[i]);
				pilotDatas[pilotCount] = _pilots[pilotCount];
				killNums[pilotCount] = Data_Stage.getUnitEnemykillNum(i);
				killSum += killNums[pilotCount];
				// The strictly-greater test keeps the first pilot with the most kills; if no pilot
				// has kills, index 0 stays top.
				if (killNums[pilotCount] > topKillNum)
				{
					topKillNum = killNums[pilotCount];
					topKillIndex = pilotCount;
				}

				Data_Pilot.setAddPilots_EnemyKillCount(pilotIDs[i], Data_Stage.getUnitEnemykillNum(i));
				pilotCount += 1;
			}
		}

		int equalExp;
		
		// Needs at least one valid pilot; otherwise this integer division throws
		// DivideByZeroException.
		equalExp = halfExp / pilotCount;
		for (int i2 = 0; i2 < pilotCount; i2 += 1)
		{
			// Half the exp is shared equally among pilots whose unit survived and the other half
			// by share of kills; the top killer gets the rounding remainder. Example: exp 1000,
			// kills 2, 0, 2, second unit destroyed. Survivors get 166 each, plus 250 to the first
			// and third, giving 416, 0, 416; the sum is 832, so the first gets 168 more and ends
			// on 584.
			if (!destroyedFlags[i2])
			{
				pilotExps[i2] = equalExp;
			}

			if (killSum > 0)
			{
				pilotExps[i2] = (int)(pilotExps[i2] + System.Convert.ToDouble(halfExp) * (killNums[i2] / System.Convert.ToDouble(killSum)));
			}
			expSum += pilotExps[i2];
		}

		for (int i3 = 0; (i3 < pilotCount); i3++)
		{
			UI_Battle_MenuEndScore_PilotData uI_Battle_MenuEndScore_PilotData;
			
			if (topKillIndex == i3)
			{
				pilotExps[i3] += _exp - expSum;
			}

			uI_Battle_MenuEndScore_PilotData = _pilots[i3];
			uI_Battle_MenuEndScore_PilotData.setExp(pilotExps[i3]);
		}

		_percentEffectFlag = true;
		_roopObj = new GameObject();
		_roopObj.AddComponent(typeof(Action_Roop));
		Action_Roop action_Roop;
		
		action_Roop = ((Action_Roop)(_roopObj.GetComponent(typeof(Action_Roop))));
		// _percentEffectFlag, set just above, starts the count-up on the first callback.
		action_Roop.setUpdateFunc(new Callback(effectUpdate));
	}
	
	public virtual bool checkEffectActive()
	{
		return _roopObj.activeSelf;
	}
	
	public virtual void endEffect()
	{
		int length;
		
		// Stops the loop and shows the final values at once, and also finishes rows that are still
		// running.
		_roopObj.SetActive(false);
		_textExp.text = System.Convert.ToString(_exp);
		_textMoney.text = System.Convert.ToString(_money);
		length = global::UnityScript.Lang.Extensions.get_length(_pilots);
		for (int i = 0; i < length; i += 1)
		{
			if (_pilots[i].gameObject.activeSelf == true)
			{
				_pilots[i].endEffect();
			}
		}
	}
	
	public virtual void mouseClick()
	{
		
		
		// Does nothing until setMouseClickFunc has supplied a callable, which is then called with
		// no arguments.
		if (!RuntimeServices.EqualityOperator(_mouseClickFunc, null))
		{
			_mouseClickFunc.Call(new object[]
			{
			});
		}
	}

	public virtual void setMouseClickFunc(ICallable func)
	{
		
		_mouseClickFunc = func;
	}
	
	public virtual void Main()
	{
	}
}
