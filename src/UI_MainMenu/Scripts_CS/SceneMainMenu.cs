/*
 * Runs the main-menu scene: it builds the pilot stats at startup, opens and closes stacked menu
 * panels, and carries out buying, selling, saving, deleting and stage launch. Awake caches every
 * panel under the "Canvas" object and hides most of them. Start then fills pilot data and runs the
 * fade-in and entry effects. Each menu button calls _menuOpen, which puts a panel on one of four
 * nested MenuBase levels, tracked in _openMenuObjs and _openMenuNames. menuClose pops the top
 * level again. Icon, yes/no and details panels call back into this class through callbacks
 * registered when they open, and _tmpSelectID carries the chosen id or formation slot between
 * those callbacks.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using Boo.Lang.Runtime;
[Serializable]
public class SceneMainMenu : MonoBehaviour
{
    /// <summary>
    /// The four nested menu levels, found in Awake as MenuBase1 to MenuBase4; index 0 is the
    /// top-level menu and each deeper panel opens at the first inactive index.
    /// </summary>
    private UI_MainMenu_MenuBase[] _menuBases = null;
    private UI_MainMenu_MenuBase_Status _menuBaseStatus = null;
    private UI_MainMenu_IconList _menuIconList = null;
    private UI_MainMenu_ButtonList _menuButtonList = null;
    private UI_MainMenu_MenuCharacterImage _menuCharacterImage = null;
    private UI_MainMenu_MenuFormation _menuFormation = null;
    private UI_MainMenu_MenuUnitDetails _menuUnitDetails = null;
    private UI_MainMenu_MenuEnemyDetails _menuEnemyDetails = null;
    private UI_MainMenu_MenuPilotDetails _menuPilotDetails = null;
    private UI_MainMenu_MenuPartsDetails _menuPartsDetails = null;
    private UI_MainMenu_MenuMailDetails _menuMailDetails = null;
    private UI_MainMenu_MenuStageSelectDetails _menuStageSelectDetails = null;
    private GameObject _menuShopSelectMenu = null;
    private GameObject _menuOptionSaveDelete = null;
    private UI_MainMenu_MenuYesOrNo _menuYesOrNo = null;
    private UI_MainMenu_Warning _menuWarning = null;
    private UI_MainMenu_Buttons _menuButtons = null;
    private UI_MainMenu_MessageBar _statusMessageBar = null;
    private UI_MainMenu_Money _statusMoney = null;
    private UI_MainMenu_Character _character = null;
    private AudioSource _audioSource = null;
    /// <summary>
    /// Name of the level-0 menu now open; reopening the same name through the top buttons toggles
    /// the menu closed instead.
    /// </summary>
    private string _menuMode = string.Empty;
    /// <summary>
    /// Shared between callbacks: holds the formation slot while a formation list is picking, or the
    /// unit, pilot, parts or stage id a details or confirm panel acts on.
    /// </summary>
    private int _tmpSelectID = -1;
    /// <summary>
    /// Gate for menuClose; while false, menuClose does nothing.
    /// </summary>
    private bool _seActive = true;
    /// <summary>
    /// Index of the next status message to show in the chained message-bar animation.
    /// </summary>
    private int _messageCount = 0;
    /// <summary>
    /// Panel shown at each menu level, indexed like _menuBases; null means the level holds nothing.
    /// </summary>
    private GameObject[] _openMenuObjs = null;
    /// <summary>
    /// Title of the panel at each level, restored to the status title when the level above it
    /// closes.
    /// </summary>
    private string[] _openMenuNames = null;
    public SceneMainMenu()
    {
    }

    /// <summary>
    /// Saves game data whenever the application quits, so progress is kept even without using the
    /// Save menu.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        Common.dataSave();
    }

    /// <summary>
    /// Runs before Start, so the panel references and Common's data are ready when Start and the
    /// button handlers use them.
    /// </summary>
    public virtual void Awake()
    {
        Common.init();
        _audioSource = ((AudioSource)GetComponent(typeof(AudioSource)));
        Transform canvasTransform = GameObject.Find("Canvas").transform;
        _menuBases = new UI_MainMenu_MenuBase[4];
        _openMenuObjs = new GameObject[4];
        _openMenuNames = new string[4];
        for (int i = 0; i < 4; i++)
        {
            // Menu bases are named "MenuBase" plus 1 to 4, so index 0 maps to MenuBase1.
            _menuBases[i] = ((UI_MainMenu_MenuBase)((canvasTransform.Find(RuntimeServices.op_Addition("MenuBase", i + 1)).GetComponent(typeof(UI_MainMenu_MenuBase)))));
        }
        _menuBaseStatus = ((UI_MainMenu_MenuBase_Status)((canvasTransform.Find("MenuBase_Status")).GetComponent(typeof(UI_MainMenu_MenuBase_Status))));
        _menuBaseStatus.init();
        _menuCharacterImage = ((UI_MainMenu_MenuCharacterImage)((canvasTransform.Find("Menu_CharacterImage")).GetComponent(typeof(UI_MainMenu_MenuCharacterImage))));
        _menuIconList = ((UI_MainMenu_IconList)((canvasTransform.Find("Menu_IconList")).GetComponent(typeof(UI_MainMenu_IconList))));
        _menuIconList.init();
        _menuIconList.gameObject.SetActive(false);
        _menuButtonList = ((UI_MainMenu_ButtonList)((canvasTransform.Find("Menu_ButtonList")).GetComponent(typeof(UI_MainMenu_ButtonList))));
        _menuButtonList.init();
        _menuButtonList.gameObject.SetActive(false);
        _menuFormation = ((UI_MainMenu_MenuFormation)((canvasTransform.Find("Menu_Formation")).GetComponent(typeof(UI_MainMenu_MenuFormation))));
        _menuFormation.init();
        _menuFormation.gameObject.SetActive(false);
        _menuUnitDetails = ((UI_MainMenu_MenuUnitDetails)((canvasTransform.Find("Menu_UnitDetails")).GetComponent(typeof(UI_MainMenu_MenuUnitDetails))));
        _menuUnitDetails.gameObject.SetActive(false);
        _menuEnemyDetails = ((UI_MainMenu_MenuEnemyDetails)((canvasTransform.Find("Menu_EnemyDetails")).GetComponent(typeof(UI_MainMenu_MenuEnemyDetails))));
        _menuEnemyDetails.gameObject.SetActive(false);
        _menuPilotDetails = ((UI_MainMenu_MenuPilotDetails)((canvasTransform.Find("Menu_PilotDetails")).GetComponent(typeof(UI_MainMenu_MenuPilotDetails))));
        _menuPilotDetails.gameObject.SetActive(false);
        _menuPartsDetails = ((UI_MainMenu_MenuPartsDetails)((canvasTransform.Find("Menu_PartsDetails")).GetComponent(typeof(UI_MainMenu_MenuPartsDetails))));
        _menuPartsDetails.gameObject.SetActive(false);
        _menuMailDetails = ((UI_MainMenu_MenuMailDetails)((canvasTransform.Find("Menu_MailDetails")).GetComponent(typeof(UI_MainMenu_MenuMailDetails))));
        _menuMailDetails.gameObject.SetActive(false);
        _menuStageSelectDetails = ((UI_MainMenu_MenuStageSelectDetails)((canvasTransform.Find("Menu_StageSelectDetails")).GetComponent(typeof(UI_MainMenu_MenuStageSelectDetails))));
        _menuStageSelectDetails.gameObject.SetActive(false);
        _menuShopSelectMenu = (canvasTransform.Find("Menu_Shop_SelectMenu")).gameObject;
        _menuShopSelectMenu.SetActive(false);
        _menuOptionSaveDelete = (canvasTransform.Find("Menu_Option_SaveDelete")).gameObject;
        _menuOptionSaveDelete.SetActive(false);
        _menuYesOrNo = ((UI_MainMenu_MenuYesOrNo)((canvasTransform.Find("Menu_YesOrNo")).GetComponent(typeof(UI_MainMenu_MenuYesOrNo))));
        // The No button only closes the dialog, so it is bound once here; each caller sets its own
        // Yes callback before showing the dialog.
        _menuYesOrNo.setNoClickFunc(new CompilerGenerated.Callback(menuYesOrNo_no));
        _menuYesOrNo.gameObject.SetActive(false);
        _menuWarning = ((UI_MainMenu_Warning)((canvasTransform.Find("Menu_Warning")).GetComponent(typeof(UI_MainMenu_Warning))));
        _menuWarning.gameObject.SetActive(false);
        _menuButtons = ((UI_MainMenu_Buttons)((canvasTransform.Find("Buttons")).GetComponent(typeof(UI_MainMenu_Buttons))));
        _statusMessageBar = ((UI_MainMenu_MessageBar)((canvasTransform.Find("Status_MessageBar")).GetComponent(typeof(UI_MainMenu_MessageBar))));
        _statusMoney = ((UI_MainMenu_Money)((canvasTransform.Find("Status_Money")).GetComponent(typeof(UI_MainMenu_Money))));
        _character = ((UI_MainMenu_Character)((canvasTransform.Find("Character")).GetComponent(typeof(UI_MainMenu_Character))));
    }

    /// <summary>
    /// Copies stats from the scene's pilot objects into Data_Pilot for each filled pilot slot,
    /// reloads formation and character image, then starts the fade-in, whose callback begins the
    /// message bar, money and button entry effects.
    /// </summary>
    public virtual void Start()
    {
        Transform canvasTransform = GameObject.Find("Canvas").transform;
        UI_Fade fade = ((UI_Fade)((canvasTransform.Find("FadeImage")).GetComponent(typeof(UI_Fade))));
        UI_MainMenu_Buttons buttons = ((UI_MainMenu_Buttons)((canvasTransform.Find("Buttons")).GetComponent(typeof(UI_MainMenu_Buttons))));
        // Covers pilot slots 0 to 39; an empty name marks an unused slot and is skipped.
        for (int i = 0; i < 40; i++)
        {
            string pilotName = Data_Pilot.getPilots_Name(i);
            if (pilotName != string.Empty)
            {
                // Each pilot's stats come from a scene object named "Pilot_" plus the pilot name;
                // setLevel is applied first so the stats read back match the saved level.
                PilotData pilotData = ((PilotData)((GameObject.Find(RuntimeServices.op_Addition("Pilot_", pilotName))).GetComponent(typeof(PilotData))));
                pilotData.setLevel(Data_Pilot.getPilotLevel(i));
                Data_Pilot.setPilots_Hp(i, ((int)pilotData.hp));
                Data_Pilot.setPilots_Energy(i, ((int)pilotData.energy));
                Data_Pilot.setPilots_Speed(i, ((int)pilotData.speed));
                Data_Pilot.setPilots_Technique(i, ((int)pilotData.technique));
                Data_Pilot.setPilots_WeaponReloadTime(i, ((int)pilotData.weaponReloadTime));
                Data_Pilot.setPilots_WeaponRange(i, ((int)pilotData.weaponRange));
                if (pilotData.skillNames != null && ((pilotData.skillNames).Length) > 0)
                {
                    int pilotLevel = Data_Pilot.getPilotLevel(i);
                    int skillCount = 0;
                    // Level 99 gives 10; otherwise the count is floor(level × 0.1), for example
                    // level 35 gives 3 and levels 1 to 9 give 0.
                    if (pilotLevel == 99)
                    {
                        skillCount = 10;
                    }
                    else if (pilotLevel > 0)
                    {
                        skillCount = Mathf.FloorToInt((float)(System.Convert.ToDouble(pilotLevel) * 0.1f));
                    }
                    int length = (pilotData.skillNames).Length;
                    // Passes entries 0 through skillCount and then stops, so level 35 passes
                    // indices 0 to 3 and level 0 passes only index 0; empty names are skipped but
                    // still use up an index.
                    for (int s = 0; s < length; s++)
                    {
                        if (!string.IsNullOrEmpty(pilotData.skillNames[s]))
                            Data_Pilot.setPilots_SkillName(i, pilotData.skillNames[s]);
                        if (skillCount == s)
                            break;
                    }
                }
            }
        }
        _menuFormation.loadDatas();
        Data_Pilot.settingPilotLevels();
        _character.changeImage();
        // The entry effects wait for the fade-in to finish because they run inside its completion
        // callback.
        fade.fadeInEffect(new CompilerGenerated.Callback(delegate()
        {
            _statusMessageBar.entryEffect(new CompilerGenerated.Callback(statusMessage));
            _statusMoney.entryEffect(Data_Status.money, null);
            buttons.entryEffect(null);
        }));
    }

    /// <summary>
    /// Asks Data_Status to build the message list and, if one exists, shows it from the first
    /// entry.
    /// </summary>
    public virtual void statusMessage()
    {
        Data_Status.createStatusMessageStrs();
        if (Data_Status.statusMessageStrs != null)
        {
            _messageCount = 0;
            _statusMessage();
        }
    }

    /// <summary>
    /// Each message's animation calls this method again when it ends, so messages play one after
    /// another; after the last one the shared list is cleared.
    /// </summary>
    protected virtual void _statusMessage()
    {
        if (_messageCount < ((Data_Status.statusMessageStrs).Length))
        {
            _statusMessageBar.setSerifAnimation(Data_Status.statusMessageStrs[_messageCount], new CompilerGenerated.Callback(_statusMessage));
            _messageCount++;
        }
        else
        {
            Data_Status.statusMessageStrs = null;
        }
    }

    /// <summary>
    /// Animates the money display toward the current Data_Status.money; call it after every add or
    /// subtract.
    /// </summary>
    public virtual void updateMoney()
    {
        _statusMoney.setNumEffect(Data_Status.money);
    }

    public virtual bool menuOpen(GameObject obj, string name, bool initOpen)
    {
        return _menuOpen(obj, name, initOpen);
    }

    public virtual bool menuOpen(GameObject obj, string name)
    {
        return _menuOpen(obj, name, false);
    }

    /// <summary>
    /// Puts obj on a menu level and returns true if it was shown. With initOpen false the level is
    /// the first inactive base; for example, with the unit list on level 0, a details panel goes to
    /// level 1. When that search finds index 0, or initOpen is true, all levels are cleared and the
    /// menu mode is set from name, or from obj.name if name is empty. If that mode is already
    /// current, the menu is treated as toggled off: buttons are deselected and false is returned.
    /// </summary>
    private bool _menuOpen(GameObject obj, string name, bool initOpen)
    {
        playSe();
        _menuBaseStatus.setAllActive(false);
        _menuBaseStatus.setTitleText(name);
        _menuCharacterImage.gameObject.SetActive(false);
        // open starts at 0; if all four levels are active the search finds nothing and open stays
        // 0, which resets the stack like a top-level open.
        int length = (_menuBases).Length;
        int open = 0;
        if (!initOpen)
        {
            for (int i = 0; i < length; i++)
            {
                if (!_menuBases[i].gameObject.activeSelf)
                {
                    open = i;
                    break;
                }
            }
        }
        // Level 0 means a fresh top-level menu, so every level is hidden and emptied before mode
        // handling.
        if (open == 0)
        {
            for (int i = 0; i < length; i++)
            {
                _menuBases[i].gameObject.SetActive(false);
                if (_openMenuObjs[i])
                {
                    _openMenuObjs[i].SetActive(false);
                    _openMenuObjs[i] = null;
                    _openMenuNames[i] = string.Empty;
                }
            }
            string setMode = null;
            if (name == string.Empty)
                setMode = obj.name;
            else setMode = name;
            if (_menuMode != setMode)
                _menuMode = setMode;
            else
            {
                _menuButtons.allDeselectMode();
                _menuMode = string.Empty;
                return false;
            }
        }
        if (open <= 3)
        {
            // Hides whatever panel held this level before, so one panel object never shows at two
            // levels.
            if (_openMenuObjs[open])
                _openMenuObjs[open].SetActive(false);
            _openMenuObjs[open] = obj;
            _openMenuNames[open] = name;
            // Clears every level above the new one, so menuClose later sees a consistent stack.
            for (int i = 0; i < length; i++)
            {
                if (i > open)
                {
                    _openMenuObjs[i] = null;
                    _openMenuNames[i] = string.Empty;
                }
            }
            _menuBaseStatus.setTitleActive(true);
            _menuBases[open].gameObject.SetActive(true);
            obj.SetActive(true);
            // Moves the panel under the base's "Menu" child so it is shown inside that level's
            // frame.
            obj.transform.SetParent(_menuBases[open].transform.Find("Menu"));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pops the top menu level. The highest active base among levels 1 to 3 is closed together with
    /// everything above it, and the status title goes back to the level below. If only level 0 is
    /// open, the whole menu closes and the buttons are deselected.
    /// </summary>
    public virtual void menuClose()
    {
        bool checkTrue = true;
        if (_seActive == checkTrue)
        {
            playSe();
            int open = 0;
            if (_menuBases[3].gameObject.activeSelf == checkTrue)
            {
                open = 3;
            }
            else if (_menuBases[2].gameObject.activeSelf == checkTrue)
            {
                open = 2;
            }
            else if (_menuBases[1].gameObject.activeSelf == checkTrue)
            {
                open = 1;
            }
            if (open > 0)
            {
                _menuBaseStatus.setTitleText(_openMenuNames[open - 1]);
                // Closing the icon list from level 1 under a menu that is not Formation, such as a
                // shop list, hides the unit, pilot and parts status panels.
                if (open == 1 && ((_openMenuObjs[0]).name != "Menu_Formation") && (_openMenuObjs[open].name == "Menu_IconList"))
                {
                    _menuBaseStatus.setUnitStatusActive(false);
                    _menuBaseStatus.setPilotStatusActive(false);
                    _menuBaseStatus.setPartsStatusActive(false);
                }
                // The status panel chosen depends on the panel being closed; mail and stage
                // details get their end effect instead.
                if ((_openMenuObjs[open].name == "Menu_UnitDetails") || (_openMenuObjs[open].name == "Menu_EnemyDetails"))
                    _menuBaseStatus.setUnitStatusActive(true);
                else if (_openMenuObjs[open].name == "Menu_PilotDetails")
                    _menuBaseStatus.setPilotStatusActive(true);
                else if (_openMenuObjs[open].name == "Menu_PartsDetails")
                    _menuBaseStatus.setPartsStatusActive(true);
                else if (_openMenuObjs[open].name == "Menu_MailDetails")
                    _menuMailDetails.endEffect();
                else if (_openMenuObjs[open].name == "Menu_StageSelectDetails")
                    _menuStageSelectDetails.endEffect();
            }
            else
            {
                _menuButtons.allDeselectMode();
                _menuBaseStatus.setAllActive(false);
            }
            // Starting at the popped level, hides each base and clears its slot, so with open 0
            // every level is emptied.
            for (int i = open; i < 4; i++)
            {
                _menuBases[i].gameObject.SetActive(false);
                if (_openMenuObjs[i])
                {
                    _openMenuObjs[i].SetActive(false);
                    _openMenuObjs[i] = null;
                    _openMenuNames[i] = string.Empty;
                }
            }
            _menuMode = string.Empty;
        }
    }

    /// <summary>
    /// Top-level buttons pass initOpen true, so a second click on the same button closes the menu
    /// through the toggle in _menuOpen.
    /// </summary>
    public virtual void buttonClick_menuFormation()
    {
        bool checkTrue = true;
        if (menuOpen(_menuFormation.gameObject, "部隊編成", true) == checkTrue)
        {
            // Starts formation editing on slot 0 by default.
            _menuFormation.unitIconEnter(0);
            _menuButtons.selectMode_Formation();
        }
    }

    public virtual void buttonClick_menuUnit()
    {
        bool checkTrue = true;
        // One icon-list panel serves units, pilots, parts, shop lists and the enemy list; each
        // opener re-inits the matching component and replaces the icon callback, so whichever
        // opened last sets the click behaviour.
        if (menuOpen(_menuIconList.gameObject, "ユニット一覧", true) == checkTrue)
        {
            ((UI_MainMenu_MenuUnit)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuUnit)))).init();
            _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuUnit_unitIconClick));
            _menuButtons.selectMode_Unit();
        }
    }

    public virtual void buttonClick_menuPilot()
    {
        bool checkTrue = true;
        if (menuOpen(_menuIconList.gameObject, "パイロット一覧", true) == checkTrue)
        {
            ((UI_MainMenu_MenuPilot)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuPilot)))).init();
            _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuPilot_pilotIconClick));
            _menuButtons.selectMode_Pilot();
        }
    }

    public virtual void buttonClick_menuParts()
    {
        bool checkTrue = true;
        if (menuOpen(_menuIconList.gameObject, "パーツ一覧", true) == checkTrue)
        {
            ((UI_MainMenu_MenuParts)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuParts)))).init();
            _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuParts_partsIconClick));
            _menuButtons.selectMode_Parts();
        }
    }

    public virtual void buttonClick_menuShop()
    {
        bool checkTrue = true;
        if (menuOpen(_menuShopSelectMenu, "ショップ", true) == checkTrue)
        {
            ((UI_MainMenu_MenuShopSelectMenu)(_menuShopSelectMenu.GetComponent(typeof(UI_MainMenu_MenuShopSelectMenu)))).init();
            _menuButtons.selectMode_Shop();
        }
    }

    public virtual void buttonClick_menuShop_BuyUnit()
    {
        bool checkTrue = true;
        // Shop sub-lists pass no initOpen flag, so they open one level above the shop menu.
        if (menuOpen(_menuIconList.gameObject, "ユニット購入") == checkTrue)
        {
            ((UI_MainMenu_MenuShopBuyUnit)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuShopBuyUnit)))).init();
            _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuShop_unitIconClick));
        }
    }

    public virtual void buttonClick_menuShop_BuyParts()
    {
        bool checkTrue = true;
        if (menuOpen(_menuIconList.gameObject, "パーツ購入") == checkTrue)
        {
            ((UI_MainMenu_MenuShopBuyParts)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuShopBuyParts)))).init();
            _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuShop_partsIconClick));
        }
    }

    /// <summary>
    /// Always opens a confirm dialog whose message includes the 1200 price; the money and slot
    /// checks run only when Yes is pressed.
    /// </summary>
    public virtual void buttonClick_menuShop_RequestPilot()
    {
        menuOpen(_menuYesOrNo.gameObject, "確認");
        _menuYesOrNo.setText(RuntimeServices.op_Addition("資金:1200を支払って", "「本部隊員」をパイロットに追加しますか？"));
        _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_RequestPilot));
    }

    public virtual void buttonClick_menuMail()
    {
        bool checkTrue = true;
        // The button-list panel is shared by mail and stage select, so initMode resets it before
        // the mode-specific init.
        if (menuOpen(_menuButtonList.gameObject, "メール一覧", true) == checkTrue)
        {
            _menuButtonList.initMode();
            ((UI_MainMenu_MenuMail)(_menuButtonList.GetComponent(typeof(UI_MainMenu_MenuMail)))).init();
            _menuButtonList.setButtonClickFunc(new CompilerGenerated.IdCallback(menuMail_iconClick));
            _menuButtons.selectMode_Mail();
        }
    }

    public virtual void buttonClick_menuStageSelect()
    {
        bool checkTrue = true;
        if (menuOpen(_menuButtonList.gameObject, "ステージ一覧", true) == checkTrue)
        {
            _menuButtonList.initMode();
            ((UI_MainMenu_MenuStageSelect)(_menuButtonList.GetComponent(typeof(UI_MainMenu_MenuStageSelect)))).init();
            _menuButtonList.setButtonClickFunc(new CompilerGenerated.IdCallback(menuStageSelect_iconClick));
            _menuButtons.selectMode_StageSelect();
        }
    }

    public virtual void buttonClick_menuEnemy()
    {
        bool checkTrue = true;
        if (menuOpen(_menuIconList.gameObject, "敵図鑑", true) == checkTrue)
        {
            ((UI_MainMenu_MenuEnemy)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuEnemy)))).init();
            _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuShop_enemyIconClick));
            _menuButtons.selectMode_PictureBook();
        }
    }

    public virtual void buttonClick_menuSave()
    {
        bool checkTrue = true;
        if (menuOpen(_menuYesOrNo.gameObject, "セーブ", true) == checkTrue)
        {
            _menuYesOrNo.setText("セーブしますか？");
            _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_Save));
            _menuButtons.selectMode_Save();
        }
    }

    public virtual void buttonClick_menuOption()
    {
        bool checkTrue = true;
        if (menuOpen(_menuOptionSaveDelete, "オプション", true) == checkTrue)
        {
            _menuButtons.selectMode_Option();
        }
    }

    /// <summary>
    /// Outside formation editing this opens unit details one level up. During formation editing the
    /// list is the picker: it closes, and the unit id goes into the formation slot kept in
    /// _tmpSelectID.
    /// </summary>
    public virtual void menuUnit_unitIconClick(int id)
    {
        if (!_menuFormation.gameObject.activeSelf)
        {
            if (Data_Unit.getUnits_Name(id) != string.Empty)
            {
                menuOpen(_menuUnitDetails.gameObject, "ユニット詳細");
                _tmpSelectID = id;
                // The details panel reads the Unit component from the prefab at Resources
                // "Prefab/" plus the unit name.
                _menuUnitDetails.loadData(id, ((Unit)((Resources.Load(RuntimeServices.op_Addition("Prefab/", Data_Unit.getUnits_Name(id))) as GameObject).GetComponent(typeof(Unit)))));
                _menuUnitDetails.setDetailsMode();
            }
        }
        else
        {
            // menuClose runs first, so the picker level is gone before the formation panel
            // reloads.
            menuClose();
            Data_Formation.setFormationUnitID(_tmpSelectID, id);
            _menuFormation.loadDatas();
        }
    }

    /// <summary>
    /// Works like the unit handler but for pilots; assigning a pilot to formation slot 0 also
    /// updates the character image.
    /// </summary>
    public virtual void menuPilot_pilotIconClick(int id)
    {
        if (!_menuFormation.gameObject.activeSelf)
        {
            if (Data_Pilot.getPilots_Name(id) != string.Empty)
            {
                menuOpen(_menuPilotDetails.gameObject, "パイロット詳細");
                _tmpSelectID = id;
                _menuPilotDetails.loadData(id);
            }
        }
        else
        {
            menuClose();
            Data_Formation.setFormationPilotID(_tmpSelectID, id);
            _menuFormation.loadDatas();
            if (_tmpSelectID == 0)
                _character.changeImageEffect();
        }
    }

    /// <summary>
    /// Works like the unit handler but for parts, writing the chosen id into the parts slot kept in
    /// _tmpSelectID.
    /// </summary>
    public virtual void menuParts_partsIconClick(int id)
    {
        if (!_menuFormation.gameObject.activeSelf)
        {
            if (Data_Parts.getParts_Name(id) != string.Empty)
            {
                menuOpen(_menuPartsDetails.gameObject, "パーツ詳細");
                _tmpSelectID = id;
                _menuPartsDetails.loadData(id);
                _menuPartsDetails.setDetailsMode();
            }
        }
        else
        {
            menuClose();
            Data_Formation.setFormationPartsID(_tmpSelectID, id);
            _menuFormation.loadDatas();
        }
    }

    /// <summary>
    /// Stores the formation slot before the list opens, because the later icon click reads it back
    /// from _tmpSelectID.
    /// </summary>
    public virtual void menuFormation_unitIconClick(int id)
    {
        _tmpSelectID = id;
        menuOpen(_menuIconList.gameObject, "部隊編成＿ユニット選択");
        ((UI_MainMenu_MenuUnit)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuUnit)))).init();
        _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuUnit_unitIconClick));
    }

    public virtual void menuFormation_pilotIconClick(int id)
    {
        _tmpSelectID = id;
        menuOpen(_menuIconList.gameObject, RuntimeServices.op_Addition("部隊編成", "＿パイロット選択"));
        ((UI_MainMenu_MenuPilot)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuPilot)))).init();
        _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuPilot_pilotIconClick));
    }

    public virtual void menuFormation_partsIconClick(int id)
    {
        _tmpSelectID = id;
        menuOpen(_menuIconList.gameObject, RuntimeServices.op_Addition("部隊編成", "＿パーツ選択"));
        ((UI_MainMenu_MenuParts)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuParts)))).init();
        _menuIconList.setIconClickFunc(new CompilerGenerated.IdCallback(menuParts_partsIconClick));
    }

    /// <summary>
    /// Opens buy details only when the shop list returns a Unit for the id; if it returns none,
    /// nothing opens.
    /// </summary>
    public virtual void menuShop_unitIconClick(int id)
    {
        _tmpSelectID = id;
        Unit unit = ((UI_MainMenu_MenuShopBuyUnit)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuShopBuyUnit)))).getUnit(id);
        if (unit)
        {
            menuOpen(_menuUnitDetails.gameObject, "ユニット購入");
            _menuUnitDetails.loadData(id, unit);
            _menuUnitDetails.setShopMode();
        }
    }

    public virtual void menuShop_partsIconClick(int id)
    {
        _tmpSelectID = id;
        Unit_Parts parts = ((UI_MainMenu_MenuShopBuyParts)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuShopBuyParts)))).getParts(id);
        if (parts)
        {
            menuOpen(_menuPartsDetails.gameObject, "パーツ購入");
            _menuPartsDetails.loadData(parts);
            _menuPartsDetails.setShopMode();
        }
    }

    /// <summary>
    /// Gives the mail details panel menuClose as its close callback, so it can pop its own level.
    /// </summary>
    public virtual void menuMail_iconClick(int id)
    {
        menuOpen(_menuMailDetails.gameObject, "メール詳細");
        _menuMailDetails.loadData(((UI_MainMenu_MenuMail)(_menuButtonList.GetComponent(typeof(UI_MainMenu_MenuMail)))).getMailData(id));
        _menuMailDetails.setCloseFunc(new CompilerGenerated.Callback(menuClose));
    }

    public virtual void menuMailDetails_touchAreaClick()
    {
        _menuMailDetails.touchAreaClick();
    }

    /// <summary>
    /// The stage id is kept so menuStageSelectDetails_yesClick can read the same stage again after
    /// the fade-out.
    /// </summary>
    public virtual void menuStageSelect_iconClick(int id)
    {
        _tmpSelectID = id;
        menuOpen(_menuStageSelectDetails.gameObject, "ステージ詳細");
        _menuStageSelectDetails.loadData(((UI_MainMenu_MenuStageSelect)(_menuButtonList.GetComponent(typeof(UI_MainMenu_MenuStageSelect)))).getStageData(id));
        _menuStageSelectDetails.setCloseFunc(new CompilerGenerated.Callback(menuClose));
    }

    public virtual void menuShop_enemyIconClick(int id)
    {
        _tmpSelectID = id;
        Unit unit = ((UI_MainMenu_MenuEnemy)(_menuIconList.GetComponent(typeof(UI_MainMenu_MenuEnemy)))).getUnit(id);
        if (unit)
        {
            menuOpen(_menuEnemyDetails.gameObject, "敵詳細");
            _menuEnemyDetails.loadData(id, unit);
            _menuEnemyDetails.setShopMode();
        }
    }

    public virtual void menuOption_allDeleteButtonClick()
    {
        menuOpen(_menuYesOrNo.gameObject, "確認");
        _menuYesOrNo.setText("本当に「全セーブデータ」を初期化しますか？");
        _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_AllDelete));
    }

    public virtual void menuOption_otherThanPilotDeleteButtonClick()
    {
        menuOpen(_menuYesOrNo.gameObject, "確認");
        _menuYesOrNo.setText("本当に「パイロットデータ以外の全セーブデータ」を初期化しますか？");
        _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_OtherThanPilotDelete));
    }

    /// <summary>
    /// Flips fullscreen while keeping 1280×720 at a refresh rate of 30.
    /// </summary>
    public virtual void menuOption_fullscreenButtonClick()
    {
        if (!Screen.fullScreen)
            Screen.SetResolution(1280, 720, true, 30);
        else Screen.SetResolution(1280, 720, false, 30);
    }

    /// <summary>
    /// Starts a stage only when the formation check passes; otherwise it stacks a warning. All
    /// Data_Stage fields are filled inside the fade-out callback, just before the scene loads.
    /// </summary>
    public virtual void menuStageSelectDetails_yesClick()
    {
        bool checkTrue = true;
        if (Data_Formation.checkFormationData() == checkTrue)
        {
            playSe();
            Transform canvasTransform = GameObject.Find("Canvas").transform;
            UI_Fade fade = ((UI_Fade)((canvasTransform.Find("FadeImage")).GetComponent(typeof(UI_Fade))));
            fade.fadeOutEffect(new CompilerGenerated.Callback(() =>
            {
                StageData stageData = ((UI_MainMenu_MenuStageSelect)(_menuButtonList.GetComponent(typeof(UI_MainMenu_MenuStageSelect)))).getStageData(_tmpSelectID);
                Data_Stage.stageID = ((UI_MainMenu_MenuStageSelect)(_menuButtonList.GetComponent(typeof(UI_MainMenu_MenuStageSelect)))).getSelectStageID(_tmpSelectID);
                Data_Stage.stageTitle = stageData.titleText;
                Data_Stage.stageExp = stageData.exp;
                Data_Stage.stageMoney = stageData.money;
                Data_Stage.initPilotSerifs();
                // Goes through formation slots 0 to 9; a pilot id of -1 means the slot is empty.
                for (int i = 0; i < 10; i++)
                {
                    int id = Data_Formation.getFormationPilotID(i);
                    if (id != -1)
                    {
                        string pilotName = Data_Pilot.getPilots_Name(id);
                        if (pilotName != string.Empty)
                        {
                            PilotData pilotData = ((PilotData)((GameObject.Find(RuntimeServices.op_Addition("Pilot_", pilotName))).GetComponent(typeof(PilotData))));
                            Data_Stage.setPilotSerifs(RuntimeServices.op_Addition(pilotName, "_開始"), pilotData.battleSerifs[0]);
                            Data_Stage.setPilotSerifs(RuntimeServices.op_Addition(pilotName, "_瀕死"), pilotData.battleSerifs[1]);
                            Data_Stage.setPilotSerifs(RuntimeServices.op_Addition(pilotName, "_撃墜"), pilotData.battleSerifs[2]);
                        }
                    }
                }
                SceneManager.LoadScene(stageData.sceneName);
            }));
        }
        else
        {
            menuOpen(_menuWarning.gameObject, "注意");
            _menuWarning.setText("部隊編成に不備があります。");
        }
    }

    /// <summary>
    /// Sale value is 1200 + 40 × (level − 1), for example level 1 gives 1200 and level 10 gives
    /// 1560; menuYesOrNo_yes_PilotSell recomputes it the same way, so the two must match.
    /// </summary>
    public virtual void menuPilot_sale()
    {
        int cost = ((int)(1200 + (40 * System.Convert.ToDouble(Data_Pilot.getPilotLevel(_tmpSelectID) - 1))));
        menuOpen(_menuYesOrNo.gameObject, "確認");
        _menuYesOrNo.setText(RuntimeServices.op_Addition("除隊させますか？\n除隊による獲得資金:", cost));
        _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_PilotSell));
    }

    /// <summary>
    /// Two closes pop the confirm dialog and then the details panel, returning to the list; for
    /// example list at level 0, details at 1 and dialog at 2 leave only the list.
    /// </summary>
    public virtual void menuYesOrNo_yes_PilotSell()
    {
        menuClose();
        menuClose();
        // Money is added before initPilotData, because after the reset the pilot level used in the
        // formula is no longer the sold pilot's.
        Data_Status.addMoney(((int)(1200 + (40 * System.Convert.ToDouble(Data_Pilot.getPilotLevel(_tmpSelectID) - 1)))));
        updateMoney();
        Data_Pilot.initPilotData(_tmpSelectID);
        _menuFormation.loadDatas();
        // Both formation and icon list reload so the removed entry disappears from any panel that
        // showed it.
        _menuIconList.loadDatas();
    }

    public virtual void menuUnit_sale()
    {
        menuOpen(_menuYesOrNo.gameObject, "確認");
        _menuYesOrNo.setText("売却しますか？");
        _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_UnitSell));
    }

    public virtual void menuYesOrNo_yes_UnitSell()
    {
        menuClose();
        menuClose();
        Data_Status.addMoney(_menuUnitDetails.getCost());
        updateMoney();
        Data_Unit.initUnitData(_tmpSelectID);
        _menuFormation.loadDatas();
        _menuIconList.loadDatas();
    }

    /// <summary>
    /// Opens the confirm dialog only when money covers the cost and a free unit slot exists. Money
    /// is checked first, so when both fail the warning reports missing money.
    /// </summary>
    public virtual void menuShopBuyUnitDetails_buy()
    {
        bool checkTrue = true;
        if (Data_Status.money >= _menuUnitDetails.getCost() && Data_Unit.checkNullUnitData() == checkTrue)
        {
            menuOpen(_menuYesOrNo.gameObject, "確認");
            _menuYesOrNo.setText("購入しますか？");
            _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_UnitBuy));
        }
        else
        {
            menuOpen(_menuWarning.gameObject, "注意");
            if (Data_Status.money < _menuUnitDetails.getCost())
                _menuWarning.setText("資金が足りません。");
            else _menuWarning.setText("ユニットに空きがありません。");
        }
    }

    public virtual void menuYesOrNo_yes_UnitBuy()
    {
        menuClose();
        menuClose();
        Data_Status.subtractMoney(_menuUnitDetails.getCost());
        updateMoney();
        // The unit to add is taken by its object's name from the details panel, which still holds
        // it after the two closes.
        Data_Unit.setUnitData(_menuUnitDetails.getUnit().gameObject.name);
    }

    public virtual void menuParts_sale()
    {
        menuOpen(_menuYesOrNo.gameObject, "確認");
        _menuYesOrNo.setText("売却しますか？");
        _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_PartsSell));
    }

    public virtual void menuYesOrNo_yes_PartsSell()
    {
        menuClose();
        menuClose();
        Data_Status.addMoney(_menuPartsDetails.getCost());
        updateMoney();
        Data_Parts.initPartsData(_tmpSelectID);
        _menuFormation.loadDatas();
        _menuIconList.loadDatas();
    }

    /// <summary>
    /// Same checks and warning order as unit buying, using the parts cost and parts slots.
    /// </summary>
    public virtual void menuShopBuyPartsDetails_buy()
    {
        bool checkTrue = true;
        if (Data_Status.money >= _menuPartsDetails.getCost() && Data_Parts.checkNullPartsData() == checkTrue)
        {
            menuOpen(_menuYesOrNo.gameObject, "確認");
            _menuYesOrNo.setText("購入しますか？");
            _menuYesOrNo.setYesClickFunc(new CompilerGenerated.Callback(menuYesOrNo_yes_PartsBuy));
        }
        else
        {
            menuOpen(_menuWarning.gameObject, "注意");
            if (Data_Status.money < _menuPartsDetails.getCost())
                _menuWarning.setText("資金が足りません。");
            else _menuWarning.setText("パーツに空きがありません。");
        }
    }

    public virtual void menuYesOrNo_yes_PartsBuy()
    {
        menuClose();
        menuClose();
        Data_Status.subtractMoney(_menuPartsDetails.getCost());
        updateMoney();
        Data_Parts.setPartsData(_menuPartsDetails.getParts().gameObject.name);
    }

    /// <summary>
    /// Needs at least 1200 money, a free pilot slot and fewer than 10 headquarters pilots; failing
    /// cases get a warning in that order of priority. On success one close removes the dialog and a
    /// warning with an empty title reports the new pilot.
    /// </summary>
    public virtual void menuYesOrNo_yes_RequestPilot()
    {
        bool checkTrue = true;
        int pilotLength = Data_Pilot.getHeadquartersPilotLength();
        if (Data_Status.money >= 1200 && Data_Pilot.checkNullPilotData() == checkTrue && pilotLength < 10)
        {
            menuClose();
            Data_Status.subtractMoney(1200);
            updateMoney();
            Data_Pilot.setPilotData("本部隊員");
            menuOpen(_menuWarning.gameObject, string.Empty);
            _menuWarning.setText("パイロット一覧に「本部隊員」が追加されました。\n※「本部隊員」は作戦中に撃墜されると消滅します。");
        }
        else
        {
            menuOpen(_menuWarning.gameObject, "注意");
            if (Data_Status.money < 1200)
                _menuWarning.setText("資金が足りません。");
            else if (pilotLength >= 10)
                _menuWarning.setText("要請できる「本部隊員」は10人までです。");
            else _menuWarning.setText("パイロットに空きがありません。");
        }
    }

    /// <summary>
    /// Saves before closing the dialog, then stacks a completion notice in its place.
    /// </summary>
    public virtual void menuYesOrNo_yes_Save()
    {
        Common.dataSave();
        menuClose();
        menuOpen(_menuWarning.gameObject, "セーブ完了");
        _menuWarning.setText("セーブ完了しました。");
    }

    /// <summary>
    /// Deletion and the return to the StartMenu scene run only after the fade-out completes; the
    /// init flag is cleared before the data is deleted.
    /// </summary>
    public virtual void menuYesOrNo_yes_AllDelete()
    {
        playSe();
        Transform canvasTransform = GameObject.Find("Canvas").transform;
        UI_Fade fade = ((UI_Fade)((canvasTransform.Find("FadeImage")).GetComponent(typeof(UI_Fade))));
        fade.fadeOutEffect(new CompilerGenerated.Callback(() =>
        {
            Common.setInitFlag(false);
            Common.dataAllDelete();
            SceneManager.LoadScene("StartMenu");
        }));
    }

    /// <summary>
    /// Same flow as the full delete, but it calls the delete that keeps pilot data.
    /// </summary>
    public virtual void menuYesOrNo_yes_OtherThanPilotDelete()
    {
        playSe();
        Transform canvasTransform = GameObject.Find("Canvas").transform;
        UI_Fade fade = ((UI_Fade)((canvasTransform.Find("FadeImage")).GetComponent(typeof(UI_Fade))));
        fade.fadeOutEffect(new CompilerGenerated.Callback(() =>
        {
            Common.setInitFlag(false);
            Common.dataAllDelete_OtherThanPilot();
            SceneManager.LoadScene("StartMenu");
        }));
    }

    public virtual void menuYesOrNo_no()
    {
        menuClose();
    }

    public virtual void menuWarning_ok()
    {
        menuClose();
    }

    /// <summary>
    /// Does nothing when the object has no AudioSource, since Awake may have found none.
    /// </summary>
    public virtual void playSe()
    {
        if (_audioSource)
            _audioSource.Play();
    }
}
