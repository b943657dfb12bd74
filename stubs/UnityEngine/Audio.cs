// Stand-in for Unity's audio sources and microphone: the host sets the device names and the samples each device records.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		internal float[] samples;
		internal int frequency;
	}

	public class AudioSource : Component {
		public bool loop;
		public bool mute;
		public AudioClip clip;
		public float volume = 1.0f;
		float playStart = -1.0f;

		public void Play() {
			playStart = Time.time;
		}

		public void Stop() {
			playStart = -1.0f;
		}

		public void GetOutputData(float[] samples, int channel) {
			System.Array.Clear(samples);
			if (playStart < 0.0f) {
				return;
			}
			int position = (int)((Time.time - playStart) * clip.frequency);
			for (int i = 0; i < samples.Length; i++) {
				samples[i] = clip.samples[(position + i) % clip.samples.Length];
			}
		}
	}

	public static class Microphone {
		public static string[] devices = new string[0];
		public static readonly Dictionary<string, float[]> sounds = new Dictionary<string, float[]>();
		static readonly HashSet<string> recording = new HashSet<string>();

		public static bool IsRecording(string deviceName) {
			return recording.Contains(deviceName);
		}

		public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq) {
			// Always reports 0 and 0, which Unity uses to mean that any frequency is supported.
			minFreq = maxFreq = 0;
		}

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) {
			recording.Add(deviceName);
			return new AudioClip { samples = sounds.ContainsKey(deviceName) ? sounds[deviceName] : new float[1], frequency = frequency };
		}

		public static int GetPosition(string deviceName) {
			// Gives only 1 while recording, not the sample position in the clip as Unity does.
			return IsRecording(deviceName) ? 1 : 0;
		}

		public static void End(string deviceName) {
			recording.Remove(deviceName);
		}
	}
}
