/*
 * Drives the HUD level and currency labels from static GameMaster events; a currency change sets a
 * target that Update counts toward frame by frame instead of jumping.
 */
using UnityEngine;

public class HudManager : MonoBehaviour {
	public UIText levelText;
	public UIText currencyText;
	
	private int interpolatedCurrency = 0;
	private int targetCurrency = 0;
	private bool interpolateCurrency = false;
	
	void Awake()
	{
		GameMaster.StartGame += OnLevelChanged;
		GameMaster.StartGame += OnCurrencyChanged;
		GameMaster.CurrencyChanged += OnCurrencyChanged;
	}
	
	void Update()
	{
		if(interpolateCurrency == true)
		{
			// Each frame closes a tenth of the gap, at least one unit: from 0 toward 95 it steps
			// 9, then 8, ending in steps of 1; a gap of -25 steps -2.
			int currencyDiff = targetCurrency - interpolatedCurrency;
			
			if(currencyDiff > 0)
				interpolatedCurrency += Mathf.Max( 1, currencyDiff / 10 );
			else if(currencyDiff < 0)
				interpolatedCurrency += Mathf.Min( -1, currencyDiff / 10 );
			
			currencyText.SetNumber( interpolatedCurrency );
			
			if(interpolatedCurrency == targetCurrency)
				interpolateCurrency = false;
		}
	}
	
	void OnLevelChanged()
	{
		levelText.SetText( GameMaster.stageNumber.ToString() );
	}
	
	void OnCurrencyChanged()
	{
		targetCurrency = GameMaster.currencyAmount;
		interpolateCurrency = true;
	}
}
