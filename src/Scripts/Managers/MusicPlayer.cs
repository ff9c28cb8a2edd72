/*
 * Plays an intro clip, then a looping clip, on the sibling AudioSourceManager, and can fade both
 * out. The loop is scheduled on the DSP clock at the end of the intro, so the handoff does not
 * depend on frame timing. FadePlaying lowers both volumes by one unit per second until they reach
 * zero, then stops them.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	public AudioClip introClip;
	public AudioClip loopClip;
	public float fadeSpeed;
	public bool fade;

	float volumeFade;

	AudioSource introSource;
	AudioSource loopSource;

	AudioSourceManager asm;

	void Awake(){
		asm = GetComponent<AudioSourceManager>();
	}

	void Start(){
		StartPlaying();
	}

	public void StartPlaying(){
		fade = false;
		volumeFade = 1f;
		introSource = asm.PlaySound(introClip, false, volumeFade, 1f, "Music");
		// This needs two idle sources. If either call returns null, the fade below does nothing.
		loopSource = asm.PlaySoundScheduled(loopClip, true, volumeFade, 1f, introClip.length + (float)AudioSettings.dspTime, "Music");
	}

	public void FadePlaying(){
		fade = true;
	}

	void FixedUpdate(){
		if (fade){
			if (introSource != null && loopSource != null){
				// From a volume of 1, the fade takes one second.
				volumeFade = Mathf.MoveTowards(volumeFade, 0f, Time.fixedDeltaTime);
				introSource.volume = volumeFade;
				loopSource.volume = volumeFade;
				if (volumeFade == 0f){
					introSource.Stop();
					loopSource.Stop();
				}
			}
		}
	}

}
