// Stand-in for the Unity engine: audio sources, clips and the mixer. No speaker: a source that starts playing prints its clip and group.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine {

	// A blank placeholder: a name and a length in seconds.
	public class AudioClip : Object {
		public float length;
	}

	public enum AudioRolloffMode {
		Linear
	}

	// The audio clock runs with game time.
	public static class AudioSettings {
		public static double dspTime { get { return Engine.time; } }
	}

	public class AudioSource : Behaviour {
		internal static List<AudioSource> scheduled = new List<AudioSource>();
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public float pitch = 1;
		public AudioMixerGroup outputAudioMixerGroup;
		public AudioRolloffMode rolloffMode;
		bool playing;
		double startTime;

		// Playing while the clip's length has not run out since it started, or while it loops; a scheduled one counts from when it is scheduled.
		public bool isPlaying {
			get { return playing && (loop || AudioSettings.dspTime < startTime + clip.length); }
		}

		public void Play() {
			PlayScheduled(AudioSettings.dspTime);
		}

		public void PlayScheduled(double time) {
			playing = true;
			startTime = time;
			scheduled.Add(this);
			StartScheduled();
		}

		public void Stop() {
			playing = false;
			scheduled.Remove(this);
		}

		internal static void StartScheduled() {
			foreach (AudioSource source in scheduled.ToArray()) {
				if (source.startTime <= AudioSettings.dspTime + 1e-6) {
					scheduled.Remove(source);
					string group = source.outputAudioMixerGroup != null ? source.outputAudioMixerGroup.name : "no group";
					System.Console.WriteLine("sound: " + source.clip.name + " (" + group + ")");
				}
			}
		}
	}

}

namespace UnityEngine.Audio {

	public class AudioMixer : Object {
		List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

		public AudioMixer(params string[] groupNames) {
			foreach (string groupName in groupNames) {
				AudioMixerGroup group = new AudioMixerGroup();
				group.name = groupName;
				groups.Add(group);
			}
		}

		// The groups whose names start with the path: all of them for an empty one.
		public AudioMixerGroup[] FindMatchingGroups(string subPath) {
			return groups.FindAll(group => group.name.StartsWith(subPath)).ToArray();
		}
	}

	public class AudioMixerGroup : Object {
	}

}
