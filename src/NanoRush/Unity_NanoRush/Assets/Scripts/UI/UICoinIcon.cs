/*
 * Plays the Animator's Glow state each time the linked ParticleMagnet consumes a particle; the
 * call is skipped if there is no Animator.
 */
using UnityEngine;

public class UICoinIcon : MonoBehaviour {
	public ParticleMagnet coinMagnet;
	private Animator animator;
	
	void Awake()
	{
		animator = GetComponent<Animator>();
		
		coinMagnet.ConsumeParticle += OnConsumeParticle;
	}
	
	void OnConsumeParticle()
	{
		if(animator != null)
			animator.Play("Glow");
	}
}
