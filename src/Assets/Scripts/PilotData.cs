using UnityEngine;
using System.Collections;					//Enumerator(IEnumerator)を使う場合に必要
using System.Collections.Generic;			//Listを使う場合に必要
using System.Linq;							//LINQを使う場合に必要


[System.Serializable]

public class PilotData : MonoBehaviour
{
	public int		level;			//パイロットレベル
	public float	hp;				//HP
	public float	energy;			//エナジー
	public float	speed;			//移動速度
	public float	weaponReloadTime;//武器リロード時間
	public float	weaponRange;	//武器射程
	public float	technique;		//テクニック
	
	public string[]	skillNames;		//技名
	public string[]	battleSerifs;	//戦闘セリフ
	public string	detailsText;	//詳細文
	private	float	_saveHp;				//HP
	private	float	_saveEnergy;			//エナジー
	private	float	_saveSpeed;				//移動速度
	private	float	_saveWeaponReloadTime;	//武器リロード時間
	private	float	_saveWeaponRange;		//武器射程
	private	float	_saveTechnique;			//テクニック
	
	
	//初期化
	public PilotData()
	{
		detailsText	= string.Empty;
	}
	
	//初回起動時に呼び出されます。
	public virtual void Awake()
	{
		//現キャラ状態を保存
		_saveHp					= hp;				//HP
		_saveEnergy				= energy;			//エナジー
		_saveSpeed				= speed;			//移動速度
		_saveWeaponReloadTime	= weaponReloadTime;	//武器リロード時間
		_saveWeaponRange		= weaponRange;		//武器射程
		_saveTechnique			= technique;		//テクニック
	}
	
	//レベルを適応させる
	public virtual void setLevel(int num)
	{
		float max		= num + 1;
		level				= num;	//レベル(現プレイヤーより低い（勝てる）敵の場合経験値が少なくなる)
		hp					= Mathf.RoundToInt(_saveHp * max);						//HP
		energy				= Mathf.RoundToInt(_saveEnergy * max);					//エナジー
		speed				= Mathf.RoundToInt(_saveSpeed * max);					//移動速度
		weaponReloadTime	= Mathf.RoundToInt(_saveWeaponReloadTime * max);		//武器リロード時間
		weaponRange			= Mathf.RoundToInt(_saveWeaponRange * max);				//武器射程
		technique			= Mathf.RoundToInt(_saveTechnique * max);				//テクニック
	}
}
