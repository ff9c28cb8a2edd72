/*
 * Shows the current tap weapon's level and glows while its price is affordable; clicking opens the
 * UpgradePopUp for that weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapUpgradeButton : MonoBehaviour {
	private Weapon tapWeapon;
	public Text levelText;
	
	private Animator animator;
	
	void Awake()
	{
		PlayerTap.SwitchWeapon += OnSwitchWeapon;
		GameMaster.CurrencyChanged += OnCurrencyChanged;
		
		animator = GetComponent<Animator>();
		
		Button button = GetComponent<Button>();
		button.onClick.AddListener( ShowBuyPopUp );
	}
	
	void OnSwitchWeapon(Weapon weapon)
	{
		// Callbacks are cleared on the previous weapon so it stops driving this button after a
		// switch.
		if(tapWeapon != null)
			tapWeapon.ClearCallbacks();
		
		tapWeapon = weapon;
		tapWeapon.Updated = OnWeaponUpdated;
		tapWeapon.Upgraded = OnWeaponUpgraded;
		
		// Refreshes the level text and the glow at once for the new weapon.
		OnWeaponUpdated();
	}
	
	void OnCurrencyChanged()
	{
		if(tapWeapon.Price <= GameMaster.currencyAmount)
			animator.SetBool("Glow", true);
		else
			animator.SetBool("Glow", false);
	}
	
	void OnWeaponUpgraded()
	{
		animator.SetTrigger("Upgrade");
	}
	
	void OnWeaponUpdated()
	{
		levelText.text = tapWeapon.Level.ToString();
		OnCurrencyChanged();
	}
	
	void ShowBuyPopUp()
	{
		UpgradePopUp popUp = FindObjectOfType<UpgradePopUp>();
        popUp.SetData(tapWeapon);
	}
}
