/*
 * Tracks a unit's hit points, defense and identifiers, applies damage and fires callbacks at set
 * points: a one-shot skill hook at an hp threshold, a hook after every hit, and an end hook once
 * hp reaches zero. pinchMode heals on its first call and, the first time hp is 10 or less, raises
 * defense, sets hp to 10 and speeds up the unit's weapons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public class CharacterStatus : MonoBehaviour
{
    public int hp;
    public int defense;
    public int nationType;
    public bool nonTarget;
    private int _pilotID;
    private int _partsID;
    /// <summary>
    /// Set from hp in Awake or by initHP; it is the base for the skill threshold and the pinch
    /// heal.
    /// </summary>
    private int _maxHp;
    private string _skillName;
    /// <summary>
    /// Defaults to 0, so without createSkillStartHp the skill hook fires only at hp 0 or less.
    /// </summary>
    private int _skillStartHp;
    private ICallable _skillStartFunc;
    private ICallable _endFunc;
    private bool _firstDamageFlag;
    private bool _pinchDamageFlag;
    private ICallable _damageSpecialFunc;
    
    public CharacterStatus()
    {
        this.hp = 1;
    }
    
    public virtual void Awake()
    {
        this._maxHp = this.hp;
    }
    
    public virtual  void initHP(int num)
    {
        this.hp = num;
        this._maxHp = num;
    }
    
    public virtual  int getHp()
    {
        return this.hp;
    }
    
    public virtual  int getMaxHp()
    {
        return this._maxHp;
    }
    
    public virtual  void setPilotID(int num)
    {
        this._pilotID = num;
    }
    
    public virtual  int getPilotID()
    {
        return this._pilotID;
    }
    
    public virtual  void setPartsID(int num)
    {
        this._partsID = num;
    }
    
    public virtual  int getPartsID()
    {
        return this._partsID;
    }
    
    public virtual  void setSkillName(string str)
    {
        this._skillName = str;
    }
    
    public virtual  string getSkillName()
    {
        return this._skillName;
    }
    
    public virtual  void setSkillStartFunc(ICallable func)
    {
        this._skillStartFunc = func;
    }
    
    public virtual  void skillStartFunc()
    {
        // Fires at most once, because the hook is dropped after it runs; damage does not call this
        // method.
        if (this._skillStartFunc != null && this.hp <= this._skillStartHp)
        {
            this._skillStartFunc.Call(new object[0]);
            this._skillStartFunc = null;
        }
    }
    
    public virtual  void setEndFunc(ICallable func)
    {
        this._endFunc = func;
    }
    
    public virtual  void createSkillStartHp(float num)
    {
        // The threshold is max hp times the fraction, truncated. Example: max 250 with 0.3 gives
        // 75.
        this._skillStartHp = ((int)(Convert.ToDouble(this._maxHp) * Convert.ToDouble(num)));
    }
    
    public virtual  int getSkillStartHp()
    {
        return this._skillStartHp;
    }
    
    public virtual  void damage(int num)
    {
        // Each hit deals at least 1. Example: 5 against defense 8 deals 1, and 12 against 8 deals
        // 4.
        int damage = num - this.defense;
        if (damage <= 0)
        {
            damage = 1;
        }
        this.hp -= damage;
        // The per-hit hook runs after hp is lowered and before the death check, so it sees the new
        // hp.
        if (this._damageSpecialFunc != null)
        {
            this._damageSpecialFunc.Call(new object[0]);
        }
        // This runs on every hit that leaves hp at or below 0, not only the first, and each time a
        // non-zero nationType adds an enemy kill.
        if (this.hp <= 0)
        {
            if (this.nationType != 0)
            {
                Data_Stage.enemykillNum++;
            }
            if (this._endFunc != null)
            {
                this._endFunc.Call(new object[0]);
            }
        }
    }
    
    public virtual  void setDamageSpecialFunc(ICallable func)
    {
        this._damageSpecialFunc = func;
    }
    
    public virtual  void pinchMode()
    {
        bool checkTrue = true;
        if (!this._firstDamageFlag)
        {
            this._firstDamageFlag = true;
            // The heal is half the missing hp. Example: max 100 and hp 20 heal 40 to reach 60, so
            // the check below fails on that call.
            this.hp += Convert.ToInt32(Convert.ToDouble(this._maxHp - this.hp) * 0.5f);
        }
        // The boost happens once, the first time hp is 10 or less at this point.
        if (this.checkPinchDamageFlag() == checkTrue)
        {
            this.defense += 3;
            this.hp = 10;
            int survivalPlayerLength = Data_Stage.getSurvivalPlayerUnitLength();
            Unit unit = (Unit)this.GetComponent(typeof(Unit));
            Weapon weapon = unit.getWeapon();
            float shotWait;
            if (weapon != null)
            {
                // The shot wait becomes what Common.percentDown returns for 5, never below 0.1;
                // with exactly one surviving player unit, each weapon also gains one attack.
                shotWait = Common.percentDown(weapon.shotWait, 5);
                if (!(shotWait >= 0.1f))
                {
                    shotWait = 0.1f;
                }
                weapon.shotWait = shotWait;
                if (survivalPlayerLength == 1)
                {
                    weapon.attackNum = weapon.attackNum + 1;
                }
            }
            weapon = unit.getSubWeapon();
            if (weapon != null)
            {
                shotWait = Common.percentDown(weapon.shotWait, 5);
                if (!(shotWait >= 0.1f))
                {
                    shotWait = 0.1f;
                }
                weapon.shotWait = shotWait;
                if (survivalPlayerLength == 1)
                {
                    weapon.attackNum = weapon.attackNum + 1;
                }
            }
            this.pinchEffect();
            // Clears whatever per-hit hook is set, so damage no longer calls it.
            this.setDamageSpecialFunc(null);
        }
    }
    
    public virtual  bool checkPinchDamageFlag()
    {
        // Latches, so this returns true only once per object.
        if (!this._pinchDamageFlag && this.hp <= 10)
        {
            this._pinchDamageFlag = true;
            return true;
        }
        return false;
    }
    
    public virtual  void pinchEffect()
    {
        Common.createResourcesObj("Prefab/PinchEffect", this.gameObject);
    }
    
    /// <summary>
    /// Needs a BoxCollider on this object, as does getColliderEnabled.
    /// </summary>
    public virtual  void setColliderEnabled(bool flag)
    {
        ((BoxCollider)this.GetComponent(typeof(BoxCollider))).enabled = flag;
    }
    
    public virtual  bool getColliderEnabled()
    {
        return ((BoxCollider)this.GetComponent(typeof(BoxCollider))).enabled;
    }
    
    public virtual void Main()
    {
    }
}
