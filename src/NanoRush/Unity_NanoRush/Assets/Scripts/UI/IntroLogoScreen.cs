/*
 * Fires the Animator's Skip trigger on any player tap, so the intro logo can be cut short.
 */
using UnityEngine;

public class IntroLogoScreen : MonoBehaviour {
	private Animator animator;
	
	void Awake()
	{
		animator = GetComponent<Animator>();
			
		PlayerTap.PlayerTapped += SkipAction;
	}
	
	private void SkipAction() { animator.SetTrigger("Skip"); }
}
