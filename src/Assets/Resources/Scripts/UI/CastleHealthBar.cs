/*
 * Refreshes the health text and fill ratio whenever the castle reports a health change.
 */
using UnityEngine;

using UnityEngine.UI;

public class CastleHealthBar : MonoBehaviour {

    public Text            healthText;
    public Image           healthFill;
	
	private Castle castle;

	void Awake() {
		castle = FindObjectOfType<Castle>();
		Castle.CastleHealthChanged += UpdateBar;
	}

	void UpdateBar() {
		// Health is rounded up, so 0.3 left out of 90 displays as 1 and fills 1/90 of the bar.
		float health = Mathf.Ceil(castle.CurrentHealth);
		float total = Mathf.Ceil( castle.TotalHealth );
		float barFill = health / total;

		healthText.text = Utilities.FormatNumber(health, false) + " / " + Utilities.FormatNumber(castle.TotalHealth, false);
		healthFill.fillAmount = barFill;
	}

}
