/*
 * Treats every ParticleSystem in this object's hierarchy as one effect, passing Play, Stop and
 * emission toggles to each and reporting playing when any one is.
 */
using UnityEngine;

public class ParticleSystemCompound : MonoBehaviour {

	private ParticleSystem[] ps_compound;

	public bool emissionEnabledOnAwake;

	void Awake() {
		// Systems are gathered once here, and emission is set to match emissionEnabledOnAwake.
		ps_compound = GetComponentsInChildren<ParticleSystem>();
		if(emissionEnabledOnAwake) {
			EnableEmission();
		}
		else {
			DisableEmission();
		}
		
	}

	public bool isPlaying {
		get {
			bool result = false;
			foreach (ParticleSystem ps in ps_compound) {
				if(ps.isPlaying) { 
					result = true;
				}
			}
			return result;
		}
	}

	public void Play() {
		foreach (ParticleSystem ps in ps_compound) {
			ps.Play();
			// Looping is turned off on each play, so each system runs through a single cycle.
			ps.loop = false;
		}
	}

	public void Stop() {
		foreach (ParticleSystem ps in ps_compound) {
			ps.Stop();
		}
	}

	public void EnableEmission() {
		foreach (ParticleSystem ps in ps_compound) {
			ps.enableEmission = true;
		}
	}

	public void DisableEmission() {
		foreach (ParticleSystem ps in ps_compound) {
			ps.enableEmission = false;
		}
	}

}
