/*
 * A component holding a unit's detail text and price; it has no behaviour.
 */
using UnityEngine;


[System.Serializable]

public class UnitData : MonoBehaviour
{
	public	string		detailsText;			//詳細文
	public	int			cost;					//価格
}
