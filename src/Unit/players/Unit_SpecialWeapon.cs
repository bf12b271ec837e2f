/*
 * A data-only component whose single field is energyAutoCharge.
 */
using UnityEngine;

// 特殊武器のユニット (ゲーム開始時に武器を起動しない。energyAutoCharge: 気力自動回復するか)
[System.Serializable]
public class Unit_SpecialWeapon : MonoBehaviour
{
	public bool energyAutoCharge;
}
