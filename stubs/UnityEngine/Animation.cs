// Stand-in for Unity's legacy Animation API: clips and their states; the playing state's time advances with the frames. Nothing is posed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>Length in seconds (set by the host; 1 by default).</summary>
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; wrapMode = clip.wrapMode; }
		public AnimationClip clip { get; private set; }
		public string name { get; private set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length == 0 ? 0 : time / length; } set { time = value * length; } }
		public static implicit operator bool(AnimationState s) { return s != null; }
	}

	public class Animation : Behaviour
	{
		private readonly List<AnimationState> states = new List<AnimationState>();
		private AnimationClip _clip;

		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		/// <summary>The default clip; setting one adds its state when missing.</summary>
		public AnimationClip clip
		{
			get { return _clip; }
			set { _clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
		}
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(clip, newName));
		}

		public bool Play() { return _clip != null && Play(_clip.name); }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in states) if (o != s) { o.enabled = false; o.time = 0; o.weight = 0; }
			s.enabled = true;
			s.weight = 1f;
			return true;
		}
		/// <summary>
		/// This stub switches at once with no fade, and fadeLength is ignored; Unity blends the
		/// weights over the fade length, 0.3 s by default.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
		/// <summary>
		/// This stub does nothing here; Unity poses the object at the current times of its states.
		/// </summary>
		public void Sample() { }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Where(s => s.enabled))
			{
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if ((w == WrapMode.Default || w == WrapMode.Once) && s.time >= s.length) { s.enabled = false; s.time = 0; }
			}
		}
	}
}
