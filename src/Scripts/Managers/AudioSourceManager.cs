/*
 * Pools a fixed number of AudioSource components on its own GameObject and plays each requested
 * clip on an idle one. Each clip is routed through a mixer group looked up by name. Awake loads
 * the mixer from Resources, indexes its groups by name, optionally registers this instance as the
 * static global, and then creates the sources. The convenience overloads all funnel into the
 * single-clip PlaySound. That method takes the first idle source in array order, or returns null
 * when the clip is null or every source is busy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class AudioSourceManager : MonoBehaviour {

	public int audioSourceAmount;
	public bool globalSource;
	AudioSource[] audioSources;
	public static AudioSourceManager global;
	AudioMixer audioMixer;
	
	Dictionary<string, AudioMixerGroup> audioGroups = new Dictionary<string, AudioMixerGroup>();

	void Awake(){
		audioMixer = Resources.Load<AudioMixer>("Audio/AudioMixer");
		if (audioMixer != null){
			AudioMixerGroup[] mixerGroups = audioMixer.FindMatchingGroups(string.Empty);
			foreach( AudioMixerGroup amg in mixerGroups ){
				// Dictionary.Add throws if two mixer groups share a name, so group names must be
				// unique.
				audioGroups.Add(amg.name, amg);
			}
		}
	
		if (globalSource){
			// If several instances set globalSource, the last one to wake becomes the global.
			global = this;
		}

		// The pool size is fixed here; once all audioSourceAmount sources are playing, further
		// requests get null.
		audioSources = new AudioSource[audioSourceAmount];
		for (int i = 0; i < audioSourceAmount; i++){
			audioSources[i] = gameObject.AddComponent<AudioSource>();
			audioSources[i].rolloffMode = AudioRolloffMode.Linear;
		}
	}

	/// <summary>
	/// An unknown name falls back to the "Master" group, and the mixer must contain a group of that
	/// name or the indexer throws. Without a mixer it returns null, which leaves the source on its
	/// default output.
	/// </summary>
	AudioMixerGroup findMixerGroupByName(string audioGroupName){
		if (audioMixer != null){
			if (audioGroups.ContainsKey(audioGroupName)){
				return audioGroups[audioGroupName];
			} else {
				return audioGroups["Master"];
			}
		} else {
			return null;
		}
	}

	public AudioSource PlaySound(AudioClip[] clips, string mixerGroup = ""){
		return PlaySound(clips, false, 1f, 1f, mixerGroup);
	}

	public AudioSource PlaySound(AudioClip clips, string mixerGroup = ""){
		return PlaySound(clips, false, 1f, 1f, mixerGroup);
	}

	public AudioSource PlaySound(AudioClip[] clips, bool loop, float volume, float pitch, string mixerGroup){
		// An empty clip array plays nothing and returns null.
		if (clips.Length > 0){
			// select clip
			int clipIndex = Random.Range(0, clips.Length);
			return PlaySound(clips[clipIndex], loop, volume, pitch, mixerGroup);
		} else {
			return null;
		}
	}

	public AudioSource PlaySound(AudioClip clip, bool loop, float volume, float pitch, string mixerGroup){
		if (clip != null){
			// Returning the chosen source lets the caller change its volume or stop it later.
			foreach (AudioSource audioSource in audioSources){
				if (!audioSource.isPlaying){
					audioSource.outputAudioMixerGroup = findMixerGroupByName( mixerGroup );
					audioSource.clip = clip;
					audioSource.loop = loop;
					audioSource.volume = volume;
					audioSource.pitch = pitch;
					audioSource.Play();
					return audioSource;
				}
			}
			return null;
		} else {
			return null;
		}
	}

	/// <summary>
	/// time is an absolute point on the AudioSettings.dspTime clock, not a delay, because it is
	/// passed straight to PlayScheduled.
	/// </summary>
	public AudioSource PlaySoundScheduled(AudioClip clip, bool loop, float volume, float pitch, float time, string mixerGroup ){
		if (clip != null){
			foreach (AudioSource audioSource in audioSources){
				if (!audioSource.isPlaying){
					audioSource.outputAudioMixerGroup = findMixerGroupByName( mixerGroup );
					audioSource.clip = clip;
					audioSource.loop = loop;
					audioSource.volume = volume;
					audioSource.pitch = pitch;
					audioSource.PlayScheduled(time);
					return audioSource;
				}
			}
			return null;
		} else {
			return null;
		}
	}

}
