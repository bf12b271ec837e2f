/*
 * Moves a unit across the ground with iTween, turning it toward the target, drawing a path line,
 * running a booster and draining energy on the way. Callers use move, which hands the target to
 * whatever _moveFunc holds. moveNormalMode, moveUnitAndPlatoonMode and moveSubspaceMode swap that
 * function, and normal and subspace mode also swap the completion handler in _moveCompleteFunc.
 * iTween reports back by method name: moveUnitUpdate each frame, moveComplete on arrival, and in
 * subspace mode a chain of fade out, move and fade in. _moveFlag stays true for the whole move,
 * and the optional callback in _compFunc runs once when the move ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using System.Linq;
using Boo.Lang;
[System.Serializable]
public class CharacterMove : MonoBehaviour
{
    private LineControl _lineMove;
    private Booster _booster;
    private Vector3 _position;
    private bool _moveFlag;
    /// <summary>
    /// Goal yaw in degrees, 0 to 360; rotateEffect sets it and rotateEffect_comp applies it exactly
    /// when the turn tween ends.
    /// </summary>
    private float _targetDir;
    private float _saveDir;
    /// <summary>
    /// Update calls since the last energy tick; moveUnitUpdate spends one energy every 10.
    /// </summary>
    private int _energyCount;
    private Unit _unit;
    private GameObject _activityArea;
    private float _activityAreaDistance;
    private GameObject _image;
    /// <summary>
    /// One-shot callback for the current move, cleared by _moveComplete before it runs.
    /// </summary>
    private ICallable _compFunc;
    private ICallable _moveFunc;
    private ICallable _moveCompleteFunc;
    /// <summary>
    /// Receives each in-range target x and z in platoon mode.
    /// </summary>
    private ICallable _movePlatoonsFunc;
    private AudioSource _seMove;
    /// <summary>
    /// Material faded in subspace mode; only moveSubspaceMode sets it.
    /// </summary>
    private Material _material;
    
    /// <summary>
    /// Adapts a two-float method to ICallable so move strategies can be stored and swapped; Call
    /// needs at least two arguments that convert to float.
    /// </summary>
    private sealed class MoveCallable : ICallable
    {
        private readonly Action<float, float> _action;
        
        public MoveCallable(Action<float, float> action)
        {
            this._action = action;
        }
        
        public object Call(object[] args)
        {
            this._action(Convert.ToSingle(args[0]), Convert.ToSingle(args[1]));
            return null;
        }
    }
    
    /// <summary>
    /// Adapts a parameterless method to ICallable; any arguments are ignored.
    /// </summary>
    private sealed class CompleteCallable : ICallable
    {
        private readonly Action _action;
        
        public CompleteCallable(Action action)
        {
            this._action = action;
        }
        
        public object Call(object[] args)
        {
            this._action();
            return null;
        }
    }
    
    public CharacterMove()
    {
        this._position = new Vector3();
    }
    
    public virtual void Awake()
    {
        // Needs a Unit component on the same object; the lines below read it without a null check.
        this._unit = (Unit)this.GetComponent(typeof(Unit));
        this._moveFunc = new MoveCallable(this.moveUnit);
        this._moveCompleteFunc = new CompleteCallable(this._moveComplete);
        // Units with moveLock get no path line, so the line methods below check _lineMove first.
        if (!this._unit.moveLock)
        {
            this._lineMove = (LineControl)Common.createResourcesObj("Prefab/LineMove", this.gameObject).GetComponent(typeof(LineControl));
        }
        // A booster is built only when boosterObj is set and carries a Booster component; the
        // booster copies the unit's scale and is tipped 90 degrees on x.
        if (this._unit.boosterObj && ((Booster)this._unit.boosterObj.GetComponent(typeof(Booster))))
        {
            this._booster = (Booster)Common.createResourcesObj(this._unit.boosterObj, this.gameObject).GetComponent(typeof(Booster));
            this._booster.transform.localScale = this.transform.localScale;
            var ref1 = this._booster.transform.localEulerAngles;
            ref1.x = 90;
            this._booster.transform.localEulerAngles = ref1;
        }
        this._seMove = (AudioSource)this.GetComponent(typeof(AudioSource));
    }
    
    public virtual  void moveNormalMode()
    {
        // Restores both the normal move and the normal completion, undoing either other mode.
        this._moveFunc = new MoveCallable(this.moveUnit);
        this._moveCompleteFunc = new CompleteCallable(this._moveComplete);
    }
    
    public virtual  void move(float x, float z)
    {
        // If _moveFunc is null, both overloads do nothing.
        if (this._moveFunc != null)
        {
            this._moveFunc.Call(new object[]{x, z});
        }
    }
    
    public virtual  void move(float x, float z, ICallable func)
    {
        // func is stored only when _moveFunc exists, and it replaces any callback that has not run
        // yet.
        if (this._moveFunc != null)
        {
            this._compFunc = func;
            this._moveFunc.Call(new object[]{x, z});
        }
    }
    
    public virtual  void setMoveFunc(ICallable func)
    {
        this._moveFunc = func;
    }
    
    public virtual  void moveUnit(float x, float z)
    {
        // The move sound plays only when the unit starts from rest, not when it is retargeted
        // mid-move.
        if (!this._moveFlag)
        {
            SoundPlay.playSE(this._seMove);
        }
        if (this._booster)
        {
            this._booster.play();
        }
        this._moveFlag = true;
        this._energyCount = 0;
        this._position.x = x;
        this._position.z = z;
        // A target outside the ±500 square is never travelled to; the move ends at once through
        // the mode's completion handler, which still runs _compFunc.
        if (this._position.x > 500 || this._position.x < -500 || this._position.z > 500 || !(this._position.z >= -500))
        {
            this.moveComplete();
        }
        else
        {
            // Stops the earlier tweens, then starts the turn and the travel together.
            iTween.Stop(this.gameObject);
            this.rotateEffect();
            this.moveEffect();
        }
    }
    
    protected virtual void moveUnitUpdate()
    {
        // Keeps the path line's start pinned to the unit as it moves.
        if (this._lineMove)
        {
            this._lineMove.setStartLinePosition(this.transform.position.x, 0, this.transform.position.z);
        }
        if (!this._unit.energyInfinite)
        {
            this._energyCount++;
            // Energy drops by one every 10 updates, and the move ends only when it would fall
            // below zero. Example: energy 2 reaches 1 after 10 updates and 0 after 20, and the
            // 30th update ends the move with energy 0.
            if (this._energyCount == 10)
            {
                this._energyCount = 0;
                this._unit.energy = this._unit.energy - 1;
                if (this._unit.energy < 0)
                {
                    this._unit.energy = 0;
                    this.moveComplete();
                }
            }
        }
    }
    
    public virtual  void moveComplete()
    {
        // iTween calls this name on arrival, so arrival goes through whichever completion the
        // current mode installed.
        this._moveCompleteFunc.Call(new object[0]);
    }
    
    protected virtual void _moveComplete()
    {
        this._moveFlag = false;
        iTween.Stop(this.gameObject);
        this._energyCount = 0;
        if (this._lineMove)
        {
            this._lineMove.setLineEnabled(false);
        }
        if (this._booster)
        {
            this._booster.stop();
        }
        if (this._compFunc != null)
        {
            // The callback is cleared before it runs, so it can start a new move with a new
            // callback without that one being wiped.
            ICallable func = this._compFunc;
            this._compFunc = null;
            func.Call(new object[0]);
        }
    }
    
    public virtual  void moveUnitAndPlatoonMode(ICallable func)
    {
        // Only the move strategy changes; the completion handler stays as it was.
        this._moveFunc = new MoveCallable(this.moveUnitAndPlatoon);
        this._movePlatoonsFunc = func;
    }
    
    public virtual  void moveUnitAndPlatoon(float x, float z)
    {
        // Same as moveUnit but without the move sound.
        if (this._booster)
        {
            this._booster.play();
        }
        this._moveFlag = true;
        this._energyCount = 0;
        this._position.x = x;
        this._position.z = z;
        if (this._position.x > 500 || this._position.x < -500 || this._position.z > 500 || !(this._position.z >= -500))
        {
            this.moveComplete();
        }
        else
        {
            iTween.Stop(this.gameObject);
            this.rotateEffect();
            this.moveEffect();
            // Only in-range targets reach the platoon callback; _movePlatoonsFunc must already be
            // set by moveUnitAndPlatoonMode.
            this._movePlatoonsFunc.Call(new object[]{this._position.x, this._position.z});
        }
    }
    
    public virtual  void moveSubspaceMode()
    {
        // Cached here because setAlpha writes to it during both fades.
        this._material = ((Renderer)this.GetComponent(typeof(Renderer))).material;
        this._moveFunc = new MoveCallable(this.moveSubspaceUnit);
        // Completion goes to moveSubspace_End, so an out-of-range target or drained energy also
        // fades the unit back in.
        this._moveCompleteFunc = new CompleteCallable(this.moveSubspace_End);
    }
    
    public virtual  void moveSubspaceUnit(float x, float z)
    {
        if (!this._moveFlag)
        {
            SoundPlay.playSE(this._seMove);
        }
        if (this._unit)
        {
            // Weapons stay off until moveSubspaceComplete.
            this._unit.setWeaponActive(false);
            this._unit.partsEffectActive(true);
        }
        this._moveFlag = true;
        this._position.x = x;
        this._position.z = z;
        if (this._position.x > 500 || this._position.x < -500 || this._position.z > 500 || !(this._position.z >= -500))
        {
            this.moveComplete();
        }
        else
        {
            iTween.Stop(this.gameObject);
            this.rotateEffect();
            // Alpha fades from 1 to 0.2 over one second before the unit moves; the energy count is
            // reset only when moveSubspace_Move starts.
            iTween.ValueTo(this.gameObject, iTween.Hash(new object[]{"from", 1, "to", 0.2f, "time", 1, "easeType", "linear", "onupdate", "setAlpha", "oncomplete", "moveSubspace_Move"}));
        }
    }
    
    public virtual  void moveSubspace_Move()
    {
        if (this._booster)
        {
            this._booster.play();
        }
        this._moveFlag = true;
        this._energyCount = 0;
        ((CharacterStatus)this.GetComponent(typeof(CharacterStatus))).setColliderEnabled(false);
        // The collider switched off just above stays off until moveSubspace_End. Travel takes half
        // the normal time per unit of distance, e.g. moveTime 0.1 over 40 units takes 2 seconds
        // instead of 4.
        iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"position", this._position, "time", this._unit.moveTime * 0.5f * (this.transform.position - this._position).magnitude, "easeType", "linear", "onupdate", "moveUnitUpdate", "oncomplete", "moveSubspace_End"}));
    }
    
    public virtual  void moveSubspace_End()
    {
        // _moveComplete clears _moveFlag and stops tweens; the flag is set again at once so the
        // unit still reads as moving during the fade back, and that fade starts only after the
        // stop.
        this._moveComplete();
        this._moveFlag = true;
        ((CharacterStatus)this.GetComponent(typeof(CharacterStatus))).setColliderEnabled(true);
        if (this._unit)
        {
            this._unit.partsEffectActive(false);
        }
        // The move ends in moveSubspaceComplete after this one-second fade back to full alpha.
        iTween.ValueTo(this.gameObject, iTween.Hash(new object[]{"from", 0.2f, "to", 1, "time", 1, "easeType", "linear", "onupdate", "setAlpha", "oncomplete", "moveSubspaceComplete"}));
    }
    
    public virtual  void moveSubspaceComplete()
    {
        this._moveFlag = false;
        if (this._unit)
        {
            this._unit.setWeaponActive(true);
        }
    }
    
    public virtual  void setAlpha(float num)
    {
        // Color is a struct, so it is copied, changed and written back.
        var ref1 = this._material.color;
        ref1.a = num;
        this._material.color = ref1;
    }
    
    public virtual  void moveEffect()
    {
        // Per-frame updates, and with them energy drain and line tracking, run only when the unit
        // has a path line and finite energy.
        if (this._lineMove && !this._unit.energyInfinite)
        {
            // Duration is moveTime times distance, so moveTime is seconds per world unit; e.g. 0.1
            // over 30 units gives 3 seconds at constant speed.
            iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"position", this._position, "time", this._unit.moveTime * (this.transform.position - this._position).magnitude, "easeType", "linear", "onupdate", "moveUnitUpdate", "oncomplete", "moveComplete"}));
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"position", this._position, "time", this._unit.moveTime * (this.transform.position - this._position).magnitude, "easeType", "linear", "oncomplete", "moveComplete"}));
        }
    }
    
    public virtual  void rotateEffect()
    {
        // Turn time is fixed at half moveTime, whatever the angle.
        float targetTime = this._unit.moveTime * 0.5f;
        // Yaw toward the target, with 0 facing +z and 90 facing +x. A target straight along +z
        // gives atan2(dz, 0) = 90, and 90 minus 90 is 0. Negative results are shifted into 0..360.
        this._targetDir = Mathf.Atan2(this._position.z - this.transform.position.z, this.transform.position.x - this._position.x) * Mathf.Rad2Deg - 90;
        if (!(this._targetDir >= 0))
        {
            this._targetDir += 360;
        }
        // Wraps the difference into (-180, 180] so the turn takes the short way. Example: yaw 350
        // and target 10 give -340, which wraps to 20, so the tween runs from 350 to 370 and
        // rotateEffect_comp then sets exactly 10.
        float rotate = this._targetDir - this.transform.eulerAngles.y;
        rotate -= Mathf.Floor(rotate / 360) * 360;
        if (!(rotate <= 180))
        {
            rotate -= 360;
        }
        iTween.ValueTo(this.gameObject, iTween.Hash(new object[]{"from", this.transform.eulerAngles.y, "to", this.transform.eulerAngles.y + rotate, "time", targetTime, "easeType", "linear", "onupdate", "rotateEffect_onupdate", "oncomplete", "rotateEffect_comp"}));
    }
    
    public virtual  void rotateEffect_onupdate(float num)
    {
        var ref1 = this.transform.eulerAngles;
        ref1.y = num;
        this.transform.eulerAngles = ref1;
    }
    
    public virtual  void rotateEffect_comp()
    {
        var ref1 = this.transform.eulerAngles;
        ref1.y = this._targetDir;
        this.transform.eulerAngles = ref1;
    }
    
    public virtual  void rotateEffect_compFunc(ICallable func)
    {
        // The angle comes from the stored target in _position, not from an argument;
        // _rotateEffect_comp runs func when the turn ends.
        this._compFunc = func;
        float targetTime = this._unit.moveTime * 0.5f;
        float rotate = Mathf.Atan2(this._position.z - this.transform.position.z, this._position.x - this.transform.position.x) * Mathf.Rad2Deg - 90;
        // Each wrap here adds or subtracts 360 only once, both before and after the current yaw is
        // added; RotateTo applies the result to the z axis.
        if (!(rotate <= 360))
        {
            rotate -= 360;
        }
        else
        {
            if (!(rotate >= 0))
            {
                rotate += 360;
            }
        }
        float targetRotate = rotate + this.transform.eulerAngles.y;
        if (!(targetRotate <= 360))
        {
            targetRotate -= 360;
        }
        else
        {
            if (!(targetRotate >= 0))
            {
                targetRotate += 360;
            }
        }
        this._saveDir = rotate;
        iTween.RotateTo(this.gameObject, iTween.Hash(new object[]{"z", targetRotate, "time", targetTime, "easeType", "linear", "oncomplete", "_rotateEffect_comp"}));
    }
    
    protected virtual void _rotateEffect_comp()
    {
        if (this._compFunc != null)
        {
            this._compFunc.Call(new object[0]);
        }
    }
    
    public virtual  void setLinePosition(float x, float z)
    {
        if (this._lineMove)
        {
            // The first call after the line was hidden turns it on and anchors its start at the
            // unit's ground point.
            if (!this._lineMove.getLineEnabled())
            {
                this._lineMove.setLineEnabled(true);
                this._lineMove.setStartLinePosition(this.transform.position.x, 0, this.transform.position.z);
            }
            // The end point sits at the unit's height, while the start uses y 0.
            this._lineMove.setEndLinePosition(x, this.transform.position.y, z);
        }
    }
    
    public virtual  Vector3 getLineEndPosition()
    {
        // No null check: valid only for units created without moveLock.
        return this._lineMove.getEndPosition();
    }
    
    public virtual  void setLineEnabled(bool flag)
    {
        if (this._lineMove)
        {
            this._lineMove.setLineEnabled(flag);
        }
    }
    
    public virtual  bool getMoveFlag()
    {
        return this._moveFlag;
    }
    
    public virtual  void setPosition(float x, float z)
    {
        // Stores the target only; the unit does not move.
        this._position.x = x;
        this._position.z = z;
    }
    
    public virtual  Vector3 getPosition()
    {
        return this._position;
    }
    
    public virtual  void OnDestroy()
    {
        iTween.Stop(this.gameObject);
    }
    
    public virtual void Main()
    {
    }
}
