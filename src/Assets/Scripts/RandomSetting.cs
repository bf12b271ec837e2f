/*
 * Replaces all children with length instances of obj, placed at random inside a box given by this
 * object's scale and centred on its local position. deleteObjs only removes the children.
 */
using UnityEngine; // GameObject, MonoBehaviour, ...
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class RandomSetting : MonoBehaviour {
	public bool @lock = true;
	public int length = 0;
	public GameObject obj;
	public bool deleteLock = true;
	public bool bottomTop = false;

	public void deleteObjs(){
		int obj_num = transform.childCount;
		GameObject[] objs = new GameObject[obj_num];
		int tFor1 = 0;
		for(int i=0;tFor1<obj_num;i=++tFor1){
			objs[i] = transform.GetChild(i).gameObject;
		}

		tFor1 = 0;
		for(int i=0;tFor1<obj_num;i=++tFor1){
			UnityEngine.Object.DestroyImmediate(objs[i]);
		}
	}

	public void meshCombine(){
		bool checkTrue=true;
		int obj_num = transform.childCount;
		GameObject[] objs = new GameObject[obj_num];
		int tFor1 = 0;
		for(int i=0;tFor1<obj_num;i=++tFor1){
			objs[i] = transform.GetChild(i).gameObject;
		}

		tFor1 = 0;
		for(int i=0;tFor1<obj_num;i=++tFor1){
			UnityEngine.Object.DestroyImmediate(objs[i]);
		}


		// Half extents of the box: a scale x of 6 gives offsets from -3 to 3 around the position.
		float lossLength = transform.localScale.x*0.5f;
		float lossHeight = transform.localScale.y*0.5f;
		float lossWidth = transform.localScale.z*0.5f;
		tFor1 = 0;
		// With length 0 no instances are made; the array is local and only used while placing.
		GameObject[] gameObjs = new GameObject[length];
		for(int i=0;tFor1<length;i=++tFor1){
			gameObjs[i] = UnityEngine.Object.Instantiate(obj) as GameObject;
			gameObjs[i].name = obj.name;
			Vector3 bufPos = gameObjs[i].transform.localPosition;
			bufPos.x = UnityEngine.Random.Range(-lossLength, lossLength)+transform.localPosition.x;
			bufPos.z = UnityEngine.Random.Range(-lossWidth, lossWidth)+transform.localPosition.z;
			// bottomTop puts every instance on the bottom face of the box, at position y minus
			// half the height, with no random height.
			if(bottomTop==checkTrue){
				bufPos.y = transform.localPosition.y-lossHeight;//下面にあるオブジェクト群の分析用に下以外に配置しない
			}else{
				bufPos.y = UnityEngine.Random.Range(-lossHeight, lossHeight)+transform.localPosition.y;

			}
			gameObjs[i].transform.localPosition = bufPos;
			// The computed position is assigned before parenting, so it is used as a world
			// position and is kept when the parent is set.
			gameObjs[i].transform.parent = transform;
		}
	}
}
