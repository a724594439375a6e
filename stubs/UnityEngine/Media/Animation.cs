// Stand-in for Unity 4's legacy Animation, AnimationState and AnimationClip (engine stand-in; no Unity here): states keep time and weight, no transform is moved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

	public sealed class AnimationClip : Object
	{
		public float length { get; private set; }
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public Bounds localBounds;
		public AnimationClip() { name = ""; }
		// Player helper: a clip of the given length in seconds.
		public AnimationClip(string name, float length) { this.name = name; this.length = Math.Max(length, 0f); }
		/// <summary>
		/// Empty in this stub, and EnsureQuaternionContinuity below does nothing either. Unity's
		/// ClearCurves removes every curve from the clip.
		/// </summary>
		public void ClearCurves() { }
		public void EnsureQuaternionContinuity() { }
	}

	public sealed class AnimationState
	{
		internal Animation owner;
		internal float targetWeight, fadeSpeed;	// weight moves toward targetWeight by fadeSpeed per second
		internal bool stopWhenFaded;
		internal WrapMode mode;
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float time, speed = 1f, weight;
		public int layer;
		public AnimationBlendMode blendMode;
		internal AnimationState(Animation owner, AnimationClip clip, string name) { this.owner = owner; this.clip = clip; this.name = name; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }
		// the state's own mode, else its clip's, else the component's
		public WrapMode wrapMode
		{
			get { return mode != WrapMode.Default ? mode : clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode; }
			set { mode = value; }
		}
		/// <summary>
		/// These mixing calls ignore their transform, so every state here stays unrestricted. Unity
		/// limits the state to that part of the hierarchy.
		/// </summary>
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
		public void RemoveMixingTransform(Transform mix) { }
		internal void Halt() { enabled = false; time = 0f; weight = targetWeight = 0f; stopWhenFaded = false; }
		internal void FadeTo(float target, float fadeLength, bool stop)
		{
			targetWeight = target; stopWhenFaded = stop;
			if (fadeLength <= 0f) weight = target; else fadeSpeed = Math.Abs(target - weight) / fadeLength;
		}
	}

	// Play/CrossFade/Blend of a name without a clip adds a 1 s clip of that name, so scripts waiting on isPlaying go on.
	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		int lastFrame = int.MinValue;
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;
		public Bounds localBounds;
		internal override void OnCloned()
		{
			var old = states; states = new List<AnimationState>(); lastFrame = int.MinValue;
			foreach (var s in old)
			{
				var n = State(s.clip, s.name);
				n.enabled = s.enabled; n.time = s.time; n.speed = s.speed; n.weight = s.weight; n.layer = s.layer; n.mode = s.mode; n.blendMode = s.blendMode;
				n.targetWeight = s.targetWeight; n.fadeSpeed = s.fadeSpeed; n.stopWhenFaded = s.stopWhenFaded;
			}
		}

		AnimationState State(AnimationClip c, string name)
		{
			var s = new AnimationState(this, c, name);
			states.Add(s);
			return s;
		}
		AnimationState Get(string name)
		{
			var s = states.FirstOrDefault(x => x.name == name);
			return s ?? State(clip != null && clip.name == name ? clip : new AnimationClip(name, 1f), name);
		}
		/// <summary>
		/// In Unity the indexer gives null for a name with no state. Here Get adds a new 1-second
		/// state under that name, so reading an unknown name raises GetClipCount by one.
		/// </summary>
		public AnimationState this[string name] { get { return Get(name); } }
		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
		public int GetClipCount() { return states.Count; }
		public AnimationClip GetClip(string name) { var s = states.FirstOrDefault(x => x.name == name); return s != null ? s.clip : null; }
		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			RemoveClip(newName);
			State(clip, newName);
		}
		/// <summary>
		/// firstFrame, lastFrame and addLoopFrame are ignored, so the new state covers the whole
		/// clip. Unity cuts the named state to that frame range.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }
		// Player helper: add a state of the given length (Play() without a name plays the first state when there is no default clip).
		public AnimationState AddState(string name, float length) { AddClip(new AnimationClip(name, length), name); return Get(name); }

		public bool isPlaying { get { return isActiveAndEnabled && states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return isActiveAndEnabled && states.Any(s => s.name == name && s.enabled); }

		void StopOthers(AnimationState keep, PlayMode mode)
		{
			foreach (var s in states) if (s != keep && (mode == PlayMode.StopAll || s.layer == keep.layer)) s.Halt();
		}
		// A stopped state is already at 0 (Stop rewinds), so a time set by a script before Play/Blend is kept.
		void Start(AnimationState s)
		{
			if (!s.enabled && s.speed < 0f && s.time <= 0f) s.time = s.length;
			s.enabled = true;
		}
		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode)
		{
			var c = clip ?? states.Select(s => s.clip).FirstOrDefault();
			return c != null && Play(states.Where(s => s.clip == c).Select(s => s.name).FirstOrDefault() ?? c.name, mode);
		}
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			if (!isActiveAndEnabled) return false;
			var s = Get(animation);
			StopOthers(s, mode);
			Start(s);
			s.FadeTo(1f, 0f, false);
			return true;
		}
		public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			var s = Get(animation);
			foreach (var o in states) if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) o.FadeTo(0f, fadeLength, true);
			Start(s);
			s.FadeTo(1f, fadeLength, false);
		}
		// Fades one state's weight; a state blended down to 0 stops when it gets there.
		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			var s = Get(animation);
			if (!s.enabled && targetWeight <= 0f) return;
			Start(s);
			s.FadeTo(targetWeight, fadeLength, targetWeight <= 0f);
		}
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
		/// <summary>
		/// With QueueMode.CompleteOthers while another state plays, nothing is queued: the state is
		/// returned but never started. Unity plays a copy of it once the others end.
		/// CrossFadeQueued below behaves the same way here.
		/// </summary>
		public AnimationState PlayQueued(string animation, QueueMode queue) { var s = Get(animation); if (queue == QueueMode.PlayNow || !isPlaying) Play(animation); return s; }
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers) { var s = Get(animation); if (queue == QueueMode.PlayNow || !isPlaying) CrossFade(animation, fadeLength); return s; }
		public void Stop() { foreach (var s in states) s.Halt(); }
		public void Stop(string name) { foreach (var s in states) if (s.name == name) s.Halt(); }
		public void Rewind() { foreach (var s in states) s.time = 0f; }
		public void Rewind(string name) { foreach (var s in states) if (s.name == name) s.time = 0f; }
		public void Sample() { }
		public void SyncLayer(int layer) { }

		// Runs each frame while active and enabled: time moves by deltaTime*speed, weights fade, Once/Default states end at their length.
		internal override void EngineUpdate()
		{
			int prev = lastFrame;
			lastFrame = Time.frameCount;
			if (prev != lastFrame - 1 && playAutomatically && clip != null && !isPlaying) { Play(); return; }
			float dt = Time.deltaTime;
			foreach (var s in states.ToList())
			{
				if (!s.enabled) continue;
				if (s.weight != s.targetWeight)
				{
					float step = s.fadeSpeed * dt;
					s.weight = Math.Abs(s.targetWeight - s.weight) <= step || s.fadeSpeed <= 0f ? s.targetWeight : s.weight + Math.Sign(s.targetWeight - s.weight) * step;
				}
				if (s.stopWhenFaded && s.weight <= 0f) { s.Halt(); continue; }
				s.time += dt * s.speed;
				var m = s.wrapMode;
				if ((m == WrapMode.Once || m == WrapMode.Default) && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) s.Halt();
			}
		}
	}
}
