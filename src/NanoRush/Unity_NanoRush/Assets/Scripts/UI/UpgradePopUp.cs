/*
 * Pop-up that shows upgrade details for a tap weapon or a cannon turret and sells the next level.
 * SetData picks the target, fills the text and price through UpdateInfo, and slides the panel in.
 * The panel hides itself after timeShowing seconds, and each purchase attempt restarts that timer.
 * A tap outside the UI also hides it through the PlayerTap hook set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePopUp : MonoBehaviour {
    private UIAnimator animator;
    /// <summary>
    /// Tracks whether the panel is meant to be visible, so a repeated Show or Hide does nothing.
    /// </summary>
    private bool show = false;

	public float timeShowing = 8.0f;
	
	public Text upgradeTitle;
	public Text upgradeInfo;
	public UpgradeButton upgradeButton;
	
	private float autoHideTime;
	
	private AutoTurret selectedTurret;
    private Weapon selectedWeapon;

    private GameMaster gameMaster;
	
	void Awake()
	{
        animator = GetComponent<UIAnimator>();
        gameMaster = FindObjectOfType<GameMaster>();

        // Assigned with =, so this replaces any handler already set on PlayerTappedNoUI rather
        // than adding to it.
        PlayerTap.PlayerTappedNoUI = Hide;
	}
	
	void Start()
	{
		animator.Hide();
		upgradeButton.button.onClick.AddListener(BuyUpgrade);
		
		show = false;
	}
	
	public void SetData(Weapon selected)
	{
		// Only one target is set at a time; UpdateInfo and BuyUpgrade check the turret first.
		selectedTurret = null;
        selectedWeapon = selected;
		
		autoHideTime = timeShowing;
		
		UpdateInfo();
		Show();
	}
	
	public void SetData(AutoTurret selected)
	{
		selectedTurret = selected;
        selectedWeapon = null;
		
		autoHideTime = timeShowing;
		
		UpdateInfo();
		Show();
	}
	
	public void UpdateInfo()
	{
		if(selectedTurret != null)
		{
			StatsCalculator.CannonStats currentCannon = StatsCalculator.GetCannonByLevel(selectedTurret.level);
			StatsCalculator.CannonStats nextCannon = StatsCalculator.GetCannonByLevel(selectedTurret.level + 1);
			
			// Level 0 means no cannon is owned yet, so the price comes from BuyCannonPrice and
			// only the next level's damage is shown.
			if(selectedTurret.level == 0)
			{
				upgradeTitle.text = "<b>Buy Cannon</b>";
				upgradeInfo.text = "Damage: " + Utilities.FormatNumber(nextCannon.dps, true);
				upgradeButton.UpdateButton(StatsCalculator.BuyCannonPrice());
			}
			else
			{
				upgradeTitle.text = "<b>Cannon Lv" + selectedTurret.level + "</b>";
				upgradeInfo.text = "Damage: " + Utilities.FormatNumber(currentCannon.dps, true) + " -> " + Utilities.FormatNumber(nextCannon.dps, true);
				upgradeButton.UpdateButton(currentCannon.price);
			}
		}
        else if (selectedWeapon != null)
        {
            StatsCalculator.Weapon1Stats currentWeapon = StatsCalculator.GetWeaponByLevel(selectedWeapon.Level);
            StatsCalculator.Weapon1Stats nextWeapon = StatsCalculator.GetWeaponByLevel(selectedWeapon.Level + 1);

            upgradeTitle.text = "<b>Upgrade Tap</b>";
            upgradeInfo.text = "Damage: " + Utilities.FormatNumber(currentWeapon.tapDamage, true) + " -> " + Utilities.FormatNumber(nextWeapon.tapDamage, true);
            upgradeButton.UpdateButton(currentWeapon.price);
        }
    }
	
	public void BuyUpgrade()
	{
		// The price is read from the button, set by the last UpdateInfo, so it matches the
		// displayed cost.
		int cost = upgradeButton.price;
		
		if(gameMaster.TryBuy(cost))
		{
			if(selectedTurret != null)
			{
				selectedTurret.Upgrade();
			}
			else
			{
				selectedWeapon.Upgrade();
			}
		}
		
		// The info refreshes and the auto-hide timer restarts even when the purchase fails.
		UpdateInfo ();
		autoHideTime = timeShowing;
	}
	
    public void Show()
    {
        if (!show)
        {
            show = true;

            if (animator != null)
            {
                animator.SlideInFade(Direction.Up, 200.0f, 0.2f);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
    }

    public void Hide()
    {
        if (show)
        {
            show = false;

            if (animator != null)
            {
                animator.SlideOutFade(Direction.Up, 200.0f, 0.2f);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
	
	void Update () 
	{
		if(show)
		{
			autoHideTime -= Time.deltaTime;
			
			if(autoHideTime <= 0)
			{
				Hide();
			}
		}
	}
}
