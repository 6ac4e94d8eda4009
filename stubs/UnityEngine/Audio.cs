// Stand-in for Unity's audio API: an AudioSource keeps its settings and what it played; its volume is clamped to 0..1 as in Unity; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Length in seconds (set by the host; 1 by default).</summary>
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		private float playTime;
		/// <summary>Every clip played, PlayOneShot included, with the volume it played at (the device's record).</summary>
		public readonly List<KeyValuePair<AudioClip, float>> played = new List<KeyValuePair<AudioClip, float>>();

		public AudioClip clip { get; set; }
		private float _volume = 1f;
		/// <summary>Clamped to 0..1, as in Unity.</summary>
		public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		public float time { get { return playTime; } }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			playTime = 0;
			played.Add(new KeyValuePair<AudioClip, float>(clip, volume));
		}
		public void Stop() { isPlaying = false; playTime = 0; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) played.Add(new KeyValuePair<AudioClip, float>(clip, volume * volumeScale)); }

		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			playTime += dt * pitch;
			if (!loop && playTime >= clip.length) Stop();
		}
	}
}
