/*
 * Shows an upgrade price and enables the button only while the player's currency covers it,
 * rechecking on each currency change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour {
	public Button button;
	public Text buttonInfo;
	
	public int price;
	
	void Awake()
	{
		GameMaster.CurrencyChanged += CheckAvailable;
	}
	
	public void CheckAvailable()
	{
		button.interactable = price <= GameMaster.currencyAmount;
	}
	
	public void UpdateButton(int price)
	{
		this.price = price;
		buttonInfo.text = Utilities.FormatNumber(price);
		
		CheckAvailable();
	}
}
