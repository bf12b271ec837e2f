/*
 * Gates sound effects by clip name, so each name plays at most once until the shared flags are
 * cleared. resetPlaySEData clears them only on every second call.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using System;


[Serializable]
public class SoundPlay : MonoBehaviour{
	[NonSerialized]
	private static Hash _seNames = new Hash();
	[NonSerialized]
	private static int _resetCallCount;
	
	public static void playSE(AudioSource se)
	{
		
		
		// A name never seen reads as null, which converts to false, so the clip plays and its name
		// is flagged.
		if ((bool)se && !System.Convert.ToBoolean(_seNames[se.clip.name]))
		{
			_seNames[se.clip.name] = true;
			se.Play();
		}
	}
	
	public static void resetPlaySEData()
	{
		
		
		_resetCallCount += 1;
		if (_resetCallCount == 2)
		{
			_resetCallCount = 0;
			int i;
			int num;
			string[] array;
			System.Collections.IEnumerator enumerator;
			
			// Keys are copied out first, because writing to the table while enumerating its keys
			// would break the enumeration.
			i = 0;
			num = _seNames.Count;
			array = new string[num];
			enumerator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(_seNames.Keys);
			
			while (enumerator.MoveNext())
			{
				object key;
				
				key = enumerator.Current;
				array[i] = System.Convert.ToString(key);
				global::UnityScript.Lang.UnityRuntimeServices.Update(enumerator, key);
				i += 1;
			}
			
			for (int j = 0; (j < num); j++)
			{
				_seNames[array[j]] = false;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
