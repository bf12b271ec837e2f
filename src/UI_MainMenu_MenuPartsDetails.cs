/*
 * Fills the parts detail panel for one part. init looks up the child status panel, icon, texts and
 * buy and sale buttons once. Each loadData overload calls init before copying the part's sprite,
 * name, effect, details text and cost into them. setShopMode or setDetailsMode picks which button
 * is shown, and close resets both buttons and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

///処理ロジックここから----------------------------------
[System.Serializable]
public class UI_MainMenu_MenuPartsDetails : MonoBehaviour
{
	private UI_MainMenu_PartsStatus _partsStatus;

	private Image _icon;
	
	private Text _textDetails;
	
	private Text _textCost;
	
	private UI_ButtonSetting_OnMouse _buttonBuy;
	private UI_ButtonSetting_OnMouse _buttonSale;
	
	private Unit_Parts _parts;
	private int _cost;

	public virtual void init()
	{
		// Unity's bool test is false while the field is unset, so the Find lookups run only on the
		// first call.
		if(_partsStatus == false)
		{
			_partsStatus = (UI_MainMenu_PartsStatus)transform.Find("PartsStatus").GetComponent(typeof(UI_MainMenu_PartsStatus));
			_partsStatus.gameObject.SetActive(true);
			
			_icon = (Image)transform.Find("Icon").GetComponent(typeof(Image));
			
			_textDetails = (Text)transform.Find("Text_Details").GetComponent(typeof(Text));

			_textCost = (Text)transform.Find("Text_Cost").GetComponent(typeof(Text));
	
			_buttonBuy = (UI_ButtonSetting_OnMouse)transform.Find("Button_Buy").GetComponent(typeof(UI_ButtonSetting_OnMouse));
			_buttonSale = (UI_ButtonSetting_OnMouse)transform.Find("Button_Sale").GetComponent(typeof(UI_ButtonSetting_OnMouse));
		}
	}

	//data読み込み処理（パーツデータidで）
	public virtual void loadData(int id)
	{
		init();
		// Loads the prefab that Data_Parts names for this id. Unlike the other overload it leaves
		// _parts unchanged, so getParts does not reflect this call.
		Unit_Parts parts = (Unit_Parts)((GameObject)Resources.Load("Prefab/"+Data_Parts.getParts_Name(id))).GetComponent(typeof(Unit_Parts));
	
		_icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/パーツ_"+parts.imageName);
	
		_partsStatus.setTextName(parts.detailsName);
		_partsStatus.setTextEffect(parts.effectText);

		_textDetails.text = parts.detailsText;

		_cost = parts.cost;
		// For a cost of 300 the text reads 値段:300.
		_textCost.text = "値段:"+_cost;
		
		return;
	}
	
	//data読み込み処理（パーツデータをそのまま渡すバージョン）
	public virtual void loadData(Unit_Parts parts)
	{
		init();
		_parts = parts;
	
		_icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Image/パーツ_"+_parts.imageName);
	
		_partsStatus.setTextName(_parts.detailsName);
		_partsStatus.setTextEffect(_parts.effectText);

		_textDetails.text = _parts.detailsText;

		_cost = _parts.cost;
		_textCost.text = "値段:"+_cost;
		
		return;
	}
	
	public virtual int getCost()
	{
		return _cost;
	}

	public virtual Unit_Parts getParts()
	{
		return _parts;
	}
	
	public virtual void setDetailsMode()
	{
		_buttonBuy.gameObject.SetActive(false);
		_buttonSale.gameObject.SetActive(true);
	}
	
	public virtual void setShopMode()
	{
		_buttonBuy.gameObject.SetActive(true);
		_buttonSale.gameObject.SetActive(false);
	}

	public virtual void close()
	{
		// Both buttons get mouseExit, including the hidden one, before the panel is deactivated.
		_buttonBuy.mouseExit();
		_buttonSale.mouseExit();
		gameObject.SetActive(false);
	}

	public virtual void Main()
	{
		return;
	}
}
