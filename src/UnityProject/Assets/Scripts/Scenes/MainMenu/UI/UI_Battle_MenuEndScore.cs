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
		int distance;
		
		pilotsTransform = this.transform.Find("Pilots");
		distance = pilotsTransform.childCount;
		_pilots = new UI_Battle_MenuEndScore_PilotData[distance];
		for (int i = 0; i < distance; i += 1)
		{
			_pilots[i] = ((UI_Battle_MenuEndScore_PilotData)(pilotsTransform.Find(RuntimeServices.op_Addition("Pilot_", i)).gameObject.GetComponent(typeof(UI_Battle_MenuEndScore_PilotData))));
			_pilots[i].gameObject.SetActive(false);
		}
	}
	
	public virtual void effectUpdate()
	{
		bool trues;
		bool endEffect;
		int distance;
		
		
		trues = true;
		endEffect = false;
		distance = global::UnityScript.Lang.Extensions.get_length(_pilots);
		for (int i = 0; i < distance; i += 1)
		{
			if (_pilots[i].gameObject.activeSelf == trues && _pilots[i].getEffectFlag() == trues)
			{
				_pilots[i].effectUpdate();
				endEffect = true;
			}
		}

		if (_percentEffectFlag == trues)
		{
			_percentNum += 3;
			if (_percentNum > 100)
			{
				_percentNum = 100;
				_percentEffectFlag = false;
			}

			float num;
			
			num = _percentNum * 0.01f;
			_textExp.text = System.Convert.ToString(System.Convert.ToInt32(_exp * num));
			_textMoney.text = System.Convert.ToString(System.Convert.ToInt32(_money * num));
		}
		else if (!endEffect)
		{
			_roopObj.SetActive(false);
		}
	}
	
	public virtual void loadDatas(string partsName, int[] pilotIDs, Unit[] units)
	{
		bool pilotActive;
		
		
		_exp = Data_Stage.stageExp;
		_money = Data_Stage.stageMoney + Data_Stage.stageAddMoney;
		Data_Status.addMoney(_money);
		Data_ClearFlag.setStageClearFlags(Data_Stage.stageID, true);
		if (partsName != string.Empty)
		{
			GameObject obj;
			
			obj = Common.getPartsObj(partsName);
			_textParts.text = ((Unit_Parts)(obj.GetComponent(typeof(Unit_Parts)))).detailsName;
		}

		int num;
		int num2;
		int num3;
		int num4;
		int[] array;
		bool[] array2;
		int num5;
		UI_Battle_MenuEndScore_PilotData[] array4;
		int[] array5;
		int num6;
		int num7;
		
		pilotActive = true;
		num = 0;
		num2 = _exp / 2;
		num3 = 0;
		num4 = global::UnityScript.Lang.Extensions.get_length(pilotIDs);
		array = new int[num4];
		array2 = new bool[num4];
		array4 = new UI_Battle_MenuEndScore_PilotData[num4];
		array5 = new int[num4];
		num5 = 0;
		num6 = 0;
		num7 = 0;
		
		for (int i = 0; i < num4; i += 1)
		{
			if (pilotIDs[i] >= 0)
			{
				if (!units[i])
				{
					array2[num3] = true;
				}

				_pilots[num3].gameObject.SetActive(pilotActive);
				_pilots[num3].setPilotData(pilotIDs[i]);
				array4[num3] = _pilots[num3];
				array5[num3] = Data_Stage.getUnitEnemykillNum(i);
				num6 += array5[num3];
				if (array5[num3] > num7)
				{
					num7 = array5[num3];
					num5 = num3;
				}

				Data_Pilot.setAddPilots_EnemyKillCount(pilotIDs[i], Data_Stage.getUnitEnemykillNum(i));
				num3 += 1;
			}
		}

		int num8;
		
		num8 = num2 / num3;
		for (int i2 = 0; i2 < num3; i2 += 1)
		{
			if (!array2[i2])
			{
				array[i2] = num8;
			}

			if (num6 > 0)
			{
				array[i2] = (int)(array[i2] + System.Convert.ToDouble(num2) * (array5[i2] / System.Convert.ToDouble(num6)));
			}
			num += array[i2];
		}

		for (int i3 = 0; (i3 < num3); i3++)
		{
			UI_Battle_MenuEndScore_PilotData uI_Battle_MenuEndScore_PilotData;
			
			if (num5 == i3)
			{
				array[i3] += _exp - num;
			}

			uI_Battle_MenuEndScore_PilotData = _pilots[i3];
			uI_Battle_MenuEndScore_PilotData.setExp(array[i3]);
		}

		_percentEffectFlag = true;
		_roopObj = new GameObject();
		_roopObj.AddComponent(typeof(Action_Roop));
		Action_Roop action_Roop;
		
		action_Roop = ((Action_Roop)(_roopObj.GetComponent(typeof(Action_Roop))));
		action_Roop.setUpdateFunc(new Callback(effectUpdate));
	}
	
	public virtual bool checkEffectActive()
	{
		return _roopObj.activeSelf;
	}
	
	public virtual void endEffect()
	{
		bool trues;
		int distance;
		
		trues = true;
		
		_roopObj.SetActive(false);
		_textExp.text = System.Convert.ToString(_exp);
		_textMoney.text = System.Convert.ToString(_money);
		distance = global::UnityScript.Lang.Extensions.get_length(_pilots);
		for (int i = 0; i < distance; i += 1)
		{
			if (_pilots[i].gameObject.activeSelf == trues)
			{
				_pilots[i].endEffect();
			}
		}
	}
	
	public virtual void mouseClick()
	{
		
		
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
