/*
 * Makes one turret slot into a button: it shows the turret's level whenever the turret reports an
 * update, and on click hands the turret to the upgrade pop-up found in the scene.
 */
using UnityEngine;

using UnityEngine.UI;

public class CannonSlot : MonoBehaviour {

    public AutoTurret slotTurret;

    public Text levelText;

    void Awake() {

        Button button = GetComponent<Button>();
        button.onClick.AddListener( ShowBuyPopUp );

        slotTurret.TurretUpdated += OnTurretUpdated;
    }

    void OnTurretUpdated() {
        levelText.text = slotTurret.level.ToString();
    }

    void ShowBuyPopUp() {
        UpgradePopUp popUp = FindObjectOfType<UpgradePopUp>();
        popUp.SetData( slotTurret );
    }

}
