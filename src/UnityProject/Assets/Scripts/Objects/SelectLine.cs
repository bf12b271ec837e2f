/*
 * Drives a drag-selection rectangle on the x/z plane. Repeated selectMove calls stretch a
 * four-corner line outline from the first drag point to the current point and size a trigger box
 * to the same area. Trigger enter and exit events record player units in a hash keyed by instance
 * ID, and getSelectUnits copies them into an array. setMoveLinePosition and getMovePosition use
 * the centre of the selected units' bounding box to draw a move line to the mouse and to offset a
 * destination. selectEnd hides the outline and box again and drops the recorded units.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using System;


[Serializable]
public class SelectLine : MonoBehaviour{
	private BoxCollider _boxcollider;
	private LineRenderer _lineRenderer;
	private LineControl _lineControl;
	private Vector3[] _positions;
	private Hash _selectUnitHashs;
	private GameObject[] _selectUnits;
	private int _selectUnitCount;
	private Vector3 _startPosition;
	private Vector3 _movePosition;

	public SelectLine()
	{
		_selectUnitHashs = new Hash();
		
		
		
		
		
		_startPosition = default(Vector3);
		_movePosition = default(Vector3);
	}
	
	public virtual void Awake()
	{
		_boxcollider = ((BoxCollider)(GetComponent(typeof(BoxCollider))));
		_lineRenderer = ((LineRenderer)(GetComponent(typeof(LineRenderer))));
		_positions = new Vector3[4];
		_lineControl = ((LineControl)(transform.Find("LineMove").GetComponent(typeof(LineControl))));
		// Holds ten units by default; intSelectUnits replaces it with an empty array of any size.
		_selectUnits = new GameObject[10];
		_boxcollider.enabled = false;
		_lineRenderer.enabled = false;
	}
	
	public virtual void Start()
	{
		_lineControl.setLineEnabled(false);
	}
	
	public virtual void intSelectUnits(int num)
	{
		_selectUnits = new GameObject[num];
	}
	
	public virtual void selectStart(Vector3 position)
	{
	}
	
	public virtual void selectMove(Vector3 position)
	{
		
		
		// The first call after selectEnd only anchors the drag: all four corners collapse onto the
		// point, and slots left from the previous selection are cleared.
		if (!_lineRenderer.enabled)
		{
			_lineRenderer.enabled = true;
			int i;
			int length;
			
			length = global::UnityScript.Lang.Extensions.get_length(_positions);
			for (i = 0; i < length; i += 1)
			{
				_positions[i].x = position.x;
				_positions[i].z = position.z;
			}
			
			length = global::UnityScript.Lang.Extensions.get_length(_selectUnits);
			for (i = 0; i < length; i += 1)
			{
				_selectUnits[i] = null;
			}
		}
		else if (_positions[0].x != position.x || _positions[0].z != position.z)
		{
			// Later calls reshape only when the point has moved off the anchor in x or z;
			// otherwise the corners stay as they are.
			if (!_boxcollider.enabled)
			{
				_boxcollider.enabled = true;
			}
			
			// Corners run anchor, (new x, anchor z), new point, (anchor x, new z), which traces
			// the axis-aligned rectangle. Example: anchor (2,5) and point (6,1) give (2,5), (6,5),
			// (6,1), (2,1).
			_positions[1].x = position.x;
			_positions[1].z = _positions[0].z;
			_positions[2].x = position.x;
			_positions[2].z = position.z;
			_positions[3].x = _positions[0].x;
			_positions[3].z = position.z;
			// The transform moves to the smaller x and the smaller z of the two points; in the
			// example that is x 2, z 1.
			if (!(_positions[0].x >= position.x))
			{
				Vector3 vector3;
				
				vector3 = transform.position;
				vector3.x = _positions[0].x;
				transform.position = vector3;
			}
			else
			{
				Vector3 vector3_1;
				
				vector3_1 = transform.position;
				vector3_1.x = position.x;
				transform.position = vector3_1;
			}

			if (!(_positions[0].z >= position.z))
			{
				Vector3 vector3_2;

				vector3_2 = transform.position;
				vector3_2.z = _positions[0].z;
				transform.position = vector3_2;
			}
			else
			{
				Vector3 vector3_3;

				vector3_3 = transform.position;
				vector3_3.z = position.z;
				transform.position = vector3_3;
			}

			Vector3 vector3_4;
			
			// The size is the absolute span and the centre is half of it, so the box reaches from
			// the transform toward larger x and z. The example gives size 4 by 4 and centre (2,
			// 2).
			vector3_4 = _boxcollider.size;
			vector3_4.x = Mathf.Abs(_positions[0].x - position.x);
			_boxcollider.size = vector3_4;
			Vector3 vector3_5;
			
			vector3_5 = _boxcollider.size;
			vector3_5.z = Mathf.Abs(_positions[0].z - position.z);
			_boxcollider.size = vector3_5;
			Vector3 vector3_6;
			
			vector3_6 = _boxcollider.center;
			vector3_6.x = _boxcollider.size.x * 0.5f;
			_boxcollider.center = vector3_6;
			Vector3 vector3_7;
			
			vector3_7 = _boxcollider.center;
			vector3_7.z = _boxcollider.size.z * 0.5f;
			_boxcollider.center = vector3_7;
		}

		// Corner y values are never written, so they stay 0 from the array's creation.
		_lineRenderer.SetPositions(_positions);
	}
	
	public virtual void selectEnd()
	{
		
		
		
		// Because the hash is replaced, getSelectUnits returns null until new trigger entries
		// arrive.
		_boxcollider.enabled = false;
		_lineRenderer.enabled = false;
		_selectUnitHashs = new Hash();
	}
	
	public virtual void setMoveLinePosition(Vector3 mousePosition)
	{
		
		
		float l;
		float w;
		float minX;
		float maxX;
		float minZ;
		float maxZ;
		
		l = 0;
		w = 0;
		minX = 0;
		maxX = 0;
		minZ = 0;
		maxZ = 0;
		// Reads the units and _selectUnitCount as the last getSelectUnits call left them. If the
		// first slot is empty, every bound stays 0.
		if ((bool)_selectUnits[0])
		{
			minX = _selectUnits[0].transform.position.x;
			maxX = _selectUnits[0].transform.position.x;
			minZ = _selectUnits[0].transform.position.z;
			maxZ = _selectUnits[0].transform.position.z;
		}

		int i;
		
		// Stops at the first empty slot.
		for (i = 1; (i < _selectUnitCount); i += 1)
		{
			if ((bool)_selectUnits[i])
			{
				if (!(minX <= _selectUnits[i].transform.position.x))
				{
					minX = _selectUnits[i].transform.position.x;
				}
				else if (maxX < _selectUnits[i].transform.position.x)
				{
					maxX = _selectUnits[i].transform.position.x;
				}

				if (!(minZ <= _selectUnits[i].transform.position.z))
				{
					minZ = _selectUnits[i].transform.position.z;
				}
				else if (maxZ < _selectUnits[i].transform.position.z)
				{
					maxZ = _selectUnits[i].transform.position.z;
				}
			}
			else
			{
				break;
			}
		}

		// Both branches give maxX - minX, so l and w become the box's width and depth. Adding half
		// of each to the minimum gives the centre; units at x 1 and 5 give l 4 and centre 3.
		if (!(minX >= 0))
		{
			l = 0 - minX + maxX;
		}
		else
		{
			l = maxX - minX;
		}

		if (!(minZ >= 0))
		{
			w = 0 - minZ + maxZ;
		}
		else
		{
			w = maxZ - minZ;
		}

		l = minX + l * 0.5f;
		w = minZ + w * 0.5f;
		_startPosition.x = l;
		_startPosition.z = w;
		// The line runs from that centre at height 0 to the mouse's x and z.
		_lineControl.setStartLinePosition(_startPosition.x, 0, _startPosition.z);
		_lineControl.setEndLinePosition(mousePosition.x, 0, mousePosition.z);
	}
	
	public virtual void setMoveLineEnabled(bool flag)
	{
		
		
		_lineControl.setLineEnabled(flag);
	}
	
	public virtual Vector3 getMovePosition(Vector3 position, Vector3 mousePosition)
	{
		int count;
		
		count = _selectUnitCount;
		// Only the first non-empty slot matters, since the loop computes once and breaks. With no
		// units it returns the previous _movePosition unchanged.
		for (int i = 0; i < count; i += 1)
		{
			if (!_selectUnits[i])
			{
				continue;
			}

			Vector3 moveVector;
			float distance;
			float angle;
			
			// Distance uses the full vector including y, while the angle uses only x and z. With
			// equal heights the result is position plus the mouse's x/z offset from the centre:
			// centre (3,0,3) and mouse (7,0,6) give distance 5 and an offset of (4, 3).
			moveVector = mousePosition - _startPosition;
			distance = moveVector.magnitude;
			angle = Mathf.Atan2(mousePosition.z - _startPosition.z, mousePosition.x - _startPosition.x);
			_movePosition.x = position.x + Mathf.Cos(angle) * distance;
			_movePosition.z = position.z + Mathf.Sin(angle) * distance;
			break;
		}

		return _movePosition;
	}
	
	public virtual void OnTriggerEnter(Collider collider)
	{
		Unit unit;
		
		unit = ((Unit)(collider.GetComponent(typeof(Unit))));
		// Only units flagged as player units are recorded and get their selection icon shown.
		if ((bool)unit && unit.playerUnit == true)
		{
			_selectUnitHashs[collider.gameObject.GetInstanceID()] = collider.gameObject;
			unit.setSelectUnitIconEnabled(true);
		}
	}
	
	public virtual void OnTriggerExit(Collider collider)
	{
		Unit unit;
		
		unit = ((Unit)(collider.GetComponent(typeof(Unit))));
		if ((bool)unit && unit.playerUnit == true)
		{
			// Exit stores null rather than removing the key, and getSelectUnits skips those null
			// entries.
			_selectUnitHashs[collider.gameObject.GetInstanceID()] = null;
			unit.setSelectUnitIconEnabled(false);
		}
	}
	
	public virtual GameObject[] getSelectUnits()
	{
		_selectUnitCount = 0;
		System.Collections.IEnumerator enumerator;
		
		enumerator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(_selectUnitHashs.Keys);
		
		while (enumerator.MoveNext())
		{
			object keys;
			
			keys = enumerator.Current;
			// Recording more units than the array holds throws IndexOutOfRangeException. Slots
			// past the new count keep earlier objects until selectMove clears them.
			if (RuntimeServices.ToBool(_selectUnitHashs[keys]))
			{
				_selectUnits[_selectUnitCount] = _selectUnitHashs[keys] as GameObject;
				global::UnityScript.Lang.UnityRuntimeServices.Update(enumerator, keys);
				_selectUnitCount += 1;
			}
		}

		// Returns null rather than an empty array when nothing is recorded. Otherwise it returns
		// the shared array itself, whose valid length is getSelectUnitCount.
		return (!(_selectUnitCount <= 0)) ? _selectUnits : null;
	}
	
	public virtual int getSelectUnitCount()
	{
		return _selectUnitCount;
	}

	public virtual void Main()
	{
	}
}
