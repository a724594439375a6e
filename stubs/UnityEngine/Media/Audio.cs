// Stand-in for Unity 4's audio (engine stand-in; no Unity here): AudioSource keeps play time against its clip's length, no sound is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum AudioSpeakerMode { Raw, Mono, Stereo, Quad, Surround, Mode5point1, Mode7point1, Prologic }
	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public bool isReadyToPlay { get { return true; } }
		AudioClip() { }
		// Player helper: a silent clip of the given length in seconds.
		public static AudioClip Blank(string name, float length)
		{
			return new AudioClip { name = name, length = Math.Max(length, 0f), frequency = 44100, channels = 1, samples = (int)(Math.Max(length, 0f) * 44100) };
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
		public bool GetData(float[] data, int offsetSamples) { Array.Clear(data, 0, data.Length); return true; }
		/// <summary>
		/// SetData discards the samples and GetData always gives zeros, so data written here is
		/// never read back. Unity keeps the samples in the clip.
		/// </summary>
		public bool SetData(float[] data, int offsetSamples) { return true; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f, spread, panLevel = 1f, pan;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause, bypassEffects, bypassListenerEffects, bypassReverbZones;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		public AudioVelocityUpdateMode velocityUpdateMode;
		bool playing, paused;
		float pos, delay;
		List<float> oneShots = new List<float>();	// seconds left of each PlayOneShot
		int lastFrame = int.MinValue;	// frame of the last EngineUpdate: a gap means the source was inactive or disabled
		public int playCount;	// how many times Play/PlayOneShot started (record)
		internal override void OnCloned() { oneShots = new List<float>(); lastFrame = int.MinValue; }

		bool Live { get { return isActiveAndEnabled; } }
		public bool isPlaying { get { return Live && (playing || oneShots.Count > 0); } }
		public float time { get { return pos; } set { pos = clip != null ? Math.Max(0f, Math.Min(value, clip.length)) : 0f; } }
		public int timeSamples { get { return clip != null ? (int)(pos * clip.frequency) : 0; } set { if (clip != null && clip.frequency > 0) time = (float)value / clip.frequency; } }

		bool CanPlay() { if (!Live) Debug.LogWarning("Can not play a disabled audio source"); return Live; }
		public void Play()
		{
			if (clip == null || !CanPlay()) return;
			if (paused) { paused = false; playing = true; delay = 0f; return; }
			playing = true; pos = 0f; delay = 0f; playCount++;
		}
		public void Play(ulong delaySamples) { Play(); delay = delaySamples / 44100f; }
		public void PlayDelayed(float delay) { Play(); this.delay = Math.Max(delay, 0f); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null && CanPlay()) { oneShots.Add(clip.length); playCount++; } }
		public void Stop() { playing = paused = false; pos = 0f; delay = 0f; oneShots.Clear(); }
		public void Pause() { if (playing) { playing = false; paused = true; } }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			var s = go.AddComponent<AudioSource>();
			s.clip = clip; s.volume = volume; s.Play();
			Destroy(go, clip.length * Math.Max(Time.timeScale, 0.01f));
		}

		// Runs each frame while the object is active and the source enabled: advances time by deltaTime*pitch.
		internal override void EngineUpdate()
		{
			int prev = lastFrame;
			lastFrame = Time.frameCount;
			if (prev != lastFrame - 1)
			{
				// Unity stops a source while it is disabled, and starts it again on enable when playOnAwake is set
				if (prev != int.MinValue && (playing || paused)) Stop();
				if (playOnAwake && clip != null && !playing) { Play(); return; }
			}
			if (AudioListener.pause && !ignoreListenerPause) return;
			float dt = Time.deltaTime * Math.Abs(pitch);
			for (int i = oneShots.Count - 1; i >= 0; i--) if ((oneShots[i] -= dt) <= 0f) oneShots.RemoveAt(i);
			if (!playing) return;
			if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
			if (clip == null) { Stop(); return; }
			pos += dt;
			if (pos >= clip.length)
			{
				if (loop && clip.length > 0f) pos %= clip.length;
				else { playing = false; pos = 0f; }
			}
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
		public AudioVelocityUpdateMode velocityUpdateMode;
	}

	public sealed class AudioSettings
	{
		public static AudioSpeakerMode speakerMode = AudioSpeakerMode.Stereo;
		/// <summary>
		/// A fixed value in this stub. Unity reports the speaker modes the audio driver supports.
		/// </summary>
		public static AudioSpeakerMode driverCaps { get { return AudioSpeakerMode.Stereo; } }
		public static int outputSampleRate = 44100;
		/// <summary>
		/// Here it follows Time.realtimeSinceStartup. Unity's dspTime advances with the samples the
		/// audio system has processed, so it can drift from real time.
		/// </summary>
		public static double dspTime { get { return Time.realtimeSinceStartup; } }
	}

	public sealed class AudioReverbZone : Behaviour
	{
		public float minDistance = 10f, maxDistance = 15f;
	}
}
