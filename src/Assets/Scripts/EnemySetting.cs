/*
 * Rebuilds this object's children from the prefab in obj and copies moveStartTime and
 * pointMarkerID into each child's Unit_Enemy component. enemySet swaps the current children for
 * new instances at the same local positions. meshCombine fills an xLength by zLength grid instead,
 * and deleteObjs only clears the children. Each method first copies the children into an array and
 * then destroys them. DestroyImmediate removes a child at once, so looping over GetChild while
 * destroying would shift the indices.
 */
using UnityEngine; // GameObject, MonoBehaviour, ...
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class EnemySetting : MonoBehaviour {
	public bool @lock =true;
	public bool alternateMode = false;
	public int xLength = 0;
	public int zLength = 0;
	public bool enemySetLock = true;
	public GameObject obj;
	public int objDir = 0;
	public bool enemyDataSetLock = true;
	public int moveStartTime = 0;
	public int pointMarkerID = 0;
	public bool deleteLock = true;
	public void enemySet(){
		// 下にあるオブジェクトを一時変数に入れられるだけかき集める。この後全て消す
		int obj_num = transform.childCount;
		// Positions are saved before the destroy loop because the old children no longer exist
		// when the new instances are placed.
		Vector3[] pos = new Vector3[obj_num];
		GameObject[] objs = new GameObject[obj_num];
		int tFor1 = 0;
		// tFor1 counts and i takes its new value, so the body runs obj_num times with i from 0 to
		// obj_num-1, and not at all when there are no children.
		for(int i=0;tFor1<obj_num;i=++tFor1){
			objs[i] = transform.GetChild(i).gameObject;
			pos[i] = new Vector3(objs[i].transform.localPosition.x,objs[i].transform.localPosition.y,objs[i].transform.localPosition.z);
		}

		tFor1 = 0;
		for(int i=0;tFor1<obj_num;i=++tFor1){
			UnityEngine.Object.DestroyImmediate(objs[i]);
		}

		tFor1 = 0;
		for(int i=0;tFor1<obj_num;i=++tFor1){
			// prefabで指示したものを生成
			GameObject bufObj = (UnityEngine.Object.Instantiate(obj) as GameObject);
			bufObj.name = obj.name;
			// The parent is set before localPosition, so the saved position is read relative to
			// this transform, as it was for the old child.
			bufObj.transform.parent = transform;
			Vector3 bufPos = bufObj.transform.localPosition;
			bufPos.x = pos[i].x;
			bufPos.y = pos[i].y;
			bufPos.z = pos[i].z;
			bufObj.transform.localPosition = bufPos;
			// Only the world y rotation is replaced by -objDir; x and z keep the prefab's values.
			Vector3 bufRot = bufObj.transform.eulerAngles;
			bufRot.y = -objDir;//小数点以下が密かにバグの入り口になってる
			bufObj.transform.eulerAngles = bufRot;
			{
				Unit_Enemy ue = bufObj.GetComponent(typeof(Unit_Enemy)) as Unit_Enemy;// Unit_Enemyを読み込む
				if(ue){
					ue.moveStartTime = moveStartTime;
					ue.pointMarkerID = pointMarkerID;
				}
			}
		}

		
	}
	/// <summary>
	/// Updates the existing children's Unit_Enemy values without recreating them; children without
	/// that component are skipped.
	/// </summary>
	public void enemyDataSet(){
		int obj_num = transform.childCount;
		int tFor1 = 0;
		for(int i=0;tFor1<obj_num;i=++tFor1){
			Unit_Enemy ue = transform.GetChild(i).GetComponent(typeof(Unit_Enemy)) as Unit_Enemy;// Unit_Enemyを読み込む
			if(ue){
				ue.moveStartTime = moveStartTime;
				ue.pointMarkerID = pointMarkerID;
			}
		}
	}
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

		// これからも同じ座標にオブジェクトが出力されるので、直前で消しておく

		int slideX = ((int)(transform.localPosition.x-Convert.ToDouble(xLength)*0.5));
		int slideZ = ((int)(transform.localPosition.z-Convert.ToDouble(zLength)*0.5));
		bool bufZLockMode = true;
		// In alternateMode the flag starts false and flips after every cell, and it is not reset
		// for each column. With zLength 3, column 0 spawns only at j=1 and column 1 at j=0 and 2.
		// With an even zLength every column spawns at the same odd j.
		if(alternateMode==checkTrue){bufZLockMode=false;}
		
		tFor1 = 0;
		for(int i=0;tFor1<xLength;i=++tFor1){
			int tFor2 = 0;
			for(int j=0;tFor2<zLength;j=++tFor2){
				// 分割したオブジェクトの位置によって生成するか制限する
				if(bufZLockMode==checkTrue){
					// prefabで指示したものを生成
					GameObject bufObj = (UnityEngine.Object.Instantiate(obj) as GameObject);
					bufObj.name = obj.name;
					Vector3 bufPos = bufObj.transform.localPosition;
					bufPos.x = i+slideX;
					bufPos.y = 0;
					bufPos.z = j+slideZ;
					bufObj.transform.localPosition = bufPos;
					// localPosition is set while the object has no parent, so it is a world
					// position, and assigning parent keeps that world position.
					bufObj.transform.parent = transform;
					Vector3 bufRot = bufObj.transform.eulerAngles;
					bufRot.y = -objDir;//小数点以下が密かにバグの入り口になってる
					bufObj.transform.eulerAngles = bufRot;
					{
						Unit_Enemy ue = bufObj.GetComponent(typeof(Unit_Enemy)) as Unit_Enemy;// Unit_Enemyを読み込む
						if(ue){
							ue.moveStartTime = moveStartTime;
							ue.pointMarkerID = pointMarkerID;
						}
					}
				}
				if(alternateMode==checkTrue){bufZLockMode = !bufZLockMode;}
			}
		}
	}
}
