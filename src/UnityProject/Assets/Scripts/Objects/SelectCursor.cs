/*
 * Casts a ray from the main camera through the mouse position against the Default and Building
 * layers. On a hit it slides this cursor over the hit object in x and z, keeps its own height,
 * shows its icon and remembers the object; on a miss it hides the icon and forgets the object.
 * Awake must run first, because it fetches the icon renderer that setEnabled writes.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using System;


[Serializable]
public class SelectCursor : MonoBehaviour{
	public LayerMask layerMask_Screen;
	public LayerMask layerMask_Default;
	public LayerMask layerMask_Building;
	private int _layerMask;
	private MeshRenderer _meshRendererIcon;
	private GameObject _selectObj;
	private Vector3 _hitPosition;
	
	public SelectCursor()
	{
		
		_hitPosition = default(Vector3);
	}
	
	public virtual void Awake()
	{
		_meshRendererIcon = ((MeshRenderer)(transform.Find("Icon").GetComponent(typeof(MeshRenderer))));
		layerMaskMode_Default();
		setEnabled(false);
	}
	
	public virtual void hitCheck()
	{
		
		
		Ray ray;
		
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// The ray is tested against _layerMask, which layerMaskMode_Default builds, not against
		// the public LayerMask fields.
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, _layerMask))
		{
			setEnabled(true);
			_selectObj = hit.collider.gameObject;
			Vector3 vector3;
			vector3 = transform.position;
			vector3.x = _selectObj.transform.position.x;
			transform.position = vector3;
			Vector3 vector3_1;
			vector3_1 = transform.position;
			vector3_1.z = _selectObj.transform.position.z;
			transform.position = vector3_1;
		}
		else
		{
			setEnabled(false);
			_selectObj = null;
		}
	}
	
	public virtual GameObject getSelectObj()
	{
		
		hitCheck();
		return _selectObj;
	}
	
	public virtual void setEnabled(bool flag)
	{
		_meshRendererIcon.enabled = flag;
	}
	
	public virtual void layerMaskMode_Default()
	{
		_layerMask = LayerMask.GetMask("Default", "Building");
	}
	
	public virtual void Main()
	{
	}
}
