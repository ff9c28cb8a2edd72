/*
 * After a castle falls, shows the time taken, the tap count and the level bounty, and closes on a
 * player tap or after autoHideTime. Closing raises Dismissed, which GameMaster uses to advance the
 * stage.
 */
using UnityEngine;

using UnityEngine.UI;

public delegate void CastleDestroyedDialogEvent();

public class CastleDestroyedDialog : MonoBehaviour {

    private UIAnimator animator;
    private float showTime;

    public static CastleDestroyedDialogEvent Dismissed;

    public float ignoreTapTime;
    public float autoHideTime;

    public Text txtTime;
    public Text txtTaps;
    public Text txtBounty;

    void Awake() {
        animator = GetComponent<UIAnimator>();
        GameMaster.EndGame += Display;

        PlayerTap.PlayerTapped += Dismiss;
    }

    void Start() {
        animator.Hide();
	}

    void Display() {
        txtTime.text = Castle.TimeTaken.Minutes + "m " + Castle.TimeTaken.Seconds + "s";
        txtTaps.text = PlayerTap.CastleTapCount.ToString();
        txtBounty.text = Utilities.FormatNumber( GameMaster.levelStats.bounty );

        animator.FadeIn(0.2f);
        // The show time is what both the tap guard and the automatic hide measure against.
        showTime = Time.timeSinceLevelLoad;
    }

    void Dismiss() {
        // Taps that arrive within ignoreTapTime seconds of showing do nothing, and the same check
        // guards the timed close from Update.
        if( animator.isVisible && Time.timeSinceLevelLoad > showTime + ignoreTapTime ) {
            animator.FadeOut(0.2f);
            Dismissed();
        }
    }

    void Update() {
        if( animator.isVisible && Time.timeSinceLevelLoad > showTime + autoHideTime ) {
            Dismiss();
        }
    }


}
