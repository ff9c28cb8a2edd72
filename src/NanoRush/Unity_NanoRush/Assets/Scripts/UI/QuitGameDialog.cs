/*
 * Toggles a quit confirmation dialog with the Escape key and animates it through UIAnimator; yes
 * quits the application and no dismisses it.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGameDialog : MonoBehaviour {
	public Button yesButton;
	public Button noButton;
	
	public AudioClip backButtonSound;
	
	private UIAnimator animator;
	
	void Awake ()
	{
		animator = GetComponent<UIAnimator>();
		
		yesButton.onClick.AddListener(QuitGame);
		noButton.onClick.AddListener(Dismiss);
	}
	
	void Start()
	{
		animator.Hide();
	}
	
	void Update()
	{
		// The back sound plays on every Escape press, whichever way the dialog toggles.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(animator.isVisible)
				Dismiss();
			else
				Show();
			
			AudioSourceManager.global.PlaySound(backButtonSound, "UI");
		}
	}
	
	private void QuitGame() { Application.Quit(); }
	private void Show() { animator.FadeInScale(0.5f, 0.1f); }
	private void Dismiss() { animator.FadeOutScale(0.5f, 0.1f); }
}
