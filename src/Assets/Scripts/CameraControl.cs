/*
 * Moves a camera over a ground plane from drag input, holds it at one of four fixed heights, and
 * keeps objects tagged Billboard turned toward it. A drag calls startPosition once, then
 * endPosition as the pointer moves. The camera's new x and z are the saved base position plus the
 * pointer offset scaled by _moveNum, which setZoom recomputes whenever the height changes.
 * Scripted moves run through iTween, which calls moveUpdate and moveComplete by name while
 * _moveFlag is set, and a new drag stops such a move first. setPosition and initPosition do not
 * save, so savePosition must run after them for the next drag to start from the real position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// Half-extent of the allowed x range: endPosition clamps x to [-areaWidth, areaWidth], and
    /// areaHeight does the same for z. Both default to 100.
    /// </summary>
    public float areaWidth;
    public float areaHeight;
    /// <summary>
    /// Index into _yZoomPositions, kept in 0..3 by setZoom.
    /// </summary>
    private int _zoomNum;
    /// <summary>
    /// World units moved per unit of pointer offset, derived in setZoom from the current height.
    /// </summary>
    private float _moveNum;
    private Vector3 _startPosition;
    private Vector3 _movePosition;
    /// <summary>
    /// Camera x and z at the start of the current drag; endPosition adds the scaled pointer offset
    /// to it.
    /// </summary>
    private Vector3 _savePosition;
    /// <summary>
    /// Captured in Start before the first zoom, so its y is the scene's own height rather than a
    /// zoom level.
    /// </summary>
    private Vector3 _initPosition;
    private float[] _yZoomPositions;
    private bool _moveFlag;
    /// <summary>
    /// Callback passed to move and invoked by moveComplete.
    /// </summary>
    private ICallable _moveCompFunc;
    
    public CameraControl()
    {
        this.areaWidth = 100;
        this.areaHeight = 100;
        this._startPosition = new Vector3();
        this._movePosition = new Vector3();
        this._savePosition = new Vector3();
        this._initPosition = new Vector3();
    }
    
    public virtual void Start()
    {
        // Camera heights per zoom level, lowest to highest.
        this._yZoomPositions = new float[4];
        this._yZoomPositions[0] = 10;
        this._yZoomPositions[1] = 20;
        this._yZoomPositions[2] = 50;
        this._yZoomPositions[3] = 100;
        this._initPosition.x = this.transform.position.x;
        this._initPosition.y = this.transform.position.y;
        this._initPosition.z = this.transform.position.z;
        // _zoomNum starts at 0, so this sets level 1 (height 20) and computes _moveNum for it.
        this.zoomOut();
        this.savePosition();
    }
    
    public virtual  void setZoomNum(int num)
    {
        this._zoomNum = num;
        this.setZoom();
    }
    
    public virtual  int getZoomNum()
    {
        return this._zoomNum;
    }
    
    public virtual  void zoomIn()
    {
        this._zoomNum--;
        this.setZoom();
    }
    
    public virtual  void zoomOut()
    {
        this._zoomNum++;
        this.setZoom();
    }
    
    private void setZoom()
    {
        // Levels coming from setZoomNum, zoomIn or zoomOut are clamped, e.g. zoomOut at level 3
        // stays at 3.
        if (_zoomNum < 0)
        {
            this._zoomNum = 0;
        }
        else
        {
            if (_zoomNum > 3)
            {
                this._zoomNum = 3;
            }
        }
        var ref1 = this.transform.position;
        ref1.y = this._yZoomPositions[this._zoomNum];
        this.transform.position = ref1;
        // Projects two screen points 10 pixels apart at a depth equal to the camera height. The
        // difference of their absolute world x, times 0.1, gives world units per screen pixel, so
        // drag speed follows the zoom height.
        Vector3 minPosition = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, this.transform.position.y));
        Vector3 maxPosition = Camera.main.ScreenToWorldPoint(new Vector3(10, 0, this.transform.position.y));
        this._moveNum = Mathf.Abs((Mathf.Abs(minPosition.x) - Mathf.Abs(maxPosition.x)) * 0.1f);
    }
    
    public virtual  void startPosition(float x, float z)
    {
        this._startPosition.x = x;
        this._startPosition.z = z;
        this._movePosition.x = x;
        this._movePosition.z = z;
        // A drag interrupts a scripted move; moveEnd also saves the current position as the drag's
        // base.
        if (this._moveFlag == true)
        {
            this.moveEnd();
        }
    }
    
    public virtual  void endPosition(float x, float z)
    {
        // Skips all work when the pointer has not moved since the last call.
        if (this._movePosition.x != x || this._movePosition.z != z)
        {
            this._movePosition.x = x;
            this._movePosition.z = z;
            var ref1 = this.transform.position;
            // The offset is start minus current, so the camera moves opposite the pointer.
            // Example: start x 100, pointer x 80, _moveNum 0.05, saved x 3 gives x = 20 * 0.05 + 3
            // = 4.
            ref1.x = ((this._startPosition.x - x) * this._moveNum) + this._savePosition.x;
            this.transform.position = ref1;
            var ref5 = this.transform.position;
            ref5.z = ((this._startPosition.z - z) * this._moveNum) + this._savePosition.z;
            this.transform.position = ref5;
            // At an edge the drag is rebased: the start becomes the current pointer and the base
            // becomes the clamped edge, so reversing moves away from the edge at once.
            // _movePosition is zeroed, so the next call counts as a change unless the pointer sits
            // exactly at 0.
            if (!(this.transform.position.x <= this.areaWidth))
            {
                var ref7 = this.transform.position;
                ref7.x = this.areaWidth;
                this.transform.position = ref7;
                this._startPosition.x = x;
                this._movePosition.x = 0;
                this._savePosition.x = this.transform.position.x;
            }
            else
            {
                if (!(this.transform.position.x >= -this.areaWidth))
                {
                    var ref9 = this.transform.position;
                    ref9.x = -this.areaWidth;
                    this.transform.position = ref9;
                    this._startPosition.x = x;
                    this._movePosition.x = 0;
                    this._savePosition.x = this.transform.position.x;
                }
            }
            // z is clamped the same way against areaHeight.
            if (!(this.transform.position.z <= this.areaHeight))
            {
                var ref11 = this.transform.position;
                ref11.z = this.areaHeight;
                this.transform.position = ref11;
                this._startPosition.z = z;
                this._movePosition.z = 0;
                this._savePosition.z = this.transform.position.z;
            }
            else
            {
                if (!(this.transform.position.z >= -this.areaHeight))
                {
                    var ref13 = this.transform.position;
                    ref13.z = -this.areaHeight;
                    this.transform.position = ref13;
                    this._startPosition.z = z;
                    this._movePosition.z = 0;
                    this._savePosition.z = this.transform.position.z;
                }
            }
            this.billboardsLookAt();
        }
    }
    
    public virtual  void savePosition()
    {
        // Only x and z are stored; y stays under the zoom level's control.
        this._savePosition.x = this.transform.position.x;
        this._savePosition.z = this.transform.position.z;
    }
    
    public virtual  void move(float x, float y, float z, float time, ICallable func)
    {
        this._moveFlag = true;
        this._moveCompFunc = func;
        // Ends any tween already running on this object so two moves don't compete.
        iTween.Stop(this.gameObject);
        iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"x", x, "y", y, "z", z, "time", time, "onUpdate", "moveUpdate", "oncomplete", "moveComplete", "easeType", "easeOutCubic"}));
    }
    
    public virtual  void moveUpdate()
    {
        this.billboardsLookAt();
    }
    
    public virtual  void moveComplete()
    {
        // The flag is cleared before the callback runs, so the callback sees no move in progress
        // and may start another.
        this._moveFlag = false;
        if (this._moveCompFunc != null)
        {
            this._moveCompFunc.Call(new object[0]);
        }
        // Later drags are based on the arrival point.
        this.savePosition();
    }
    
    public virtual  void moveEnd()
    {
        iTween.Stop(this.gameObject);
        this._moveFlag = false;
        this.savePosition();
    }
    
    public virtual  void setPosition(float x, float y, float z)
    {
        // Leaves _savePosition unchanged, so the next drag uses the old base unless savePosition
        // is called first.
        var ref1 = this.transform.position;
        ref1.x = x;
        this.transform.position = ref1;
        var ref3 = this.transform.position;
        ref3.y = y;
        this.transform.position = ref3;
        var ref5 = this.transform.position;
        ref5.z = z;
        this.transform.position = ref5;
    }
    
    public virtual  void initPosition()
    {
        // Restores the position from Start without touching _zoomNum or _moveNum, so the height
        // can differ from the current zoom level.
        var ref1 = this.transform.position;
        ref1.x = this._initPosition.x;
        this.transform.position = ref1;
        var ref3 = this.transform.position;
        ref3.y = this._initPosition.y;
        this.transform.position = ref3;
        var ref5 = this.transform.position;
        ref5.z = this._initPosition.z;
        this.transform.position = ref5;
    }
    
    public virtual  void initMovePosition(ICallable func)
    {
        // The callback runs in both cases: after a one-second tween, or at once when the camera is
        // already there.
        if (this.transform.position.x != this._initPosition.x || this.transform.position.y != this._initPosition.y || this.transform.position.z != this._initPosition.z)
        {
            this.move(this._initPosition.x, this._initPosition.y, this._initPosition.z, 1, func);
        }
        else
        {
            if (func != null)
            {
                func.Call(new object[0]);
            }
        }
    }
    
    public virtual  bool getMoveFlag()
    {
        return this._moveFlag;
    }
    
    public virtual  void billboardsLookAt()
    {
        // The search runs on every call, so billboards created later are included; it runs on each
        // drag step and on each frame of a scripted move.
        GameObject[] billboards = GameObject.FindGameObjectsWithTag("Billboard");
        int length = Extensions.get_length(billboards);
        for (int i = 0; i < length; i++)
        {
            billboards[i].transform.LookAt(this.transform.position);
        }
    }
    
    public virtual void Main()
    {
    }
}
