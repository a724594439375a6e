// Stand-in for Unity 4's particles (engine stand-in; no Unity here): ParticleSystem and the legacy ParticleEmitter count particles by emission rate and lifetime, nothing moves or is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace { Local, World }

	// Each live particle is only its remaining life in seconds.
	class ParticleLives
	{
		public List<float> left = new List<float>();
		public float carry;	// fraction of a particle owed by the emission rate
		public void Age(float dt) { for (int i = left.Count - 1; i >= 0; i--) if ((left[i] -= dt) <= 0f) left.RemoveAt(i); }
		public void Add(int n, float life, int max) { for (int i = 0; i < n && left.Count < max; i++) left.Add(life); }
		public void Emit(float rate, float dt, float life, int max)
		{
			carry += rate * dt;
			int n = (int)carry; carry -= n;
			Add(n, life, max);
		}
		public ParticleLives Copy() { return new ParticleLives { left = new List<float>(left), carry = carry }; }
	}

	public sealed class ParticleSystem : Component
	{
		ParticleLives lives = new ParticleLives();
		bool playing, paused;
		int lastFrame = int.MinValue;
		public bool enableEmission = true, loop = true, playOnAwake = true;
		public float emissionRate = 10f, startSize = 1f, startSpeed = 5f, startLifetime = 5f, startRotation, startDelay, gravityModifier, playbackSpeed = 1f;
		public Color startColor = Color.white;
		public int maxParticles = 1000;
		public uint randomSeed;
		public ParticleSystemSimulationSpace simulationSpace;
		public float duration { get; set; } = 5f;
		public float time;
		internal override void OnCloned() { lives = lives.Copy(); lastFrame = int.MinValue; }

		public int particleCount { get { return lives.left.Count; } }
		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing && !paused && lives.left.Count == 0; } }
		IEnumerable<ParticleSystem> Tree(bool withChildren)
		{
			if (!withChildren) { yield return this; yield break; }
			foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) yield return p;
		}
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (var p in Tree(withChildren)) { if (!p.playing) p.time = 0f; p.playing = true; p.paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var p in Tree(withChildren)) { p.playing = p.paused = false; p.time = 0f; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (var p in Tree(withChildren)) if (p.playing) p.paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (var p in Tree(withChildren)) p.lives = new ParticleLives(); }
		public void Emit(int count) { lives.Add(count, startLifetime, maxParticles); }
		/// <summary>
		/// Position, velocity, size and colour are ignored; only the lifetime is kept.
		/// </summary>
		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color) { lives.Add(1, lifetime, maxParticles); }
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren, bool restart) { foreach (var p in Tree(withChildren)) { if (restart) { p.lives = new ParticleLives(); p.time = 0f; } p.playing = true; p.paused = true; p.Advance(t); } }

		void Advance(float dt)
		{
			lives.Age(dt);
			if (!playing) return;
			float before = time;
			time += dt;
			if (time < startDelay) return;
			if (enableEmission && (loop || before < duration + startDelay)) lives.Emit(emissionRate, Math.Min(dt, time - startDelay), startLifetime, maxParticles);
			if (loop && duration > 0f && time >= duration + startDelay) time = startDelay + (time - startDelay) % duration;
			else if (!loop && time >= duration + startDelay && lives.left.Count == 0) { playing = false; time = 0f; }
		}
		// Each frame while the object is active: the system plays on activation when playOnAwake is set.
		internal override void EngineUpdate()
		{
			int prev = lastFrame;
			lastFrame = Time.frameCount;
			if (prev != lastFrame - 1 && playOnAwake && !playing) { Play(false); return; }
			if (!paused) Advance(Time.deltaTime * playbackSpeed);
		}
	}

	// Legacy particles: emit at the mean of min/maxEmission per second, each lives the mean of min/maxEnergy.
	public class ParticleEmitter : Component
	{
		ParticleLives lives = new ParticleLives();
		public bool emit = true, enabled = true, useWorldSpace = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f, emitterVelocityScale = 0.05f, angularVelocity, rndAngularVelocity;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public bool rndRotation;
		internal override void OnCloned() { lives = lives.Copy(); }
		/// <summary>
		/// Unity draws each particle's energy at random between minEnergy and maxEnergy; here every
		/// particle lives exactly the mean.
		/// </summary>
		float Life { get { return (minEnergy + maxEnergy) * 0.5f; } }
		public int particleCount { get { return lives.left.Count; } }
		/// <summary>
		/// Unity emits a random count between minEmission and maxEmission; here it is always the
		/// rounded mean, for example 50 for the defaults.
		/// </summary>
		public void Emit() { lives.Add((int)Math.Round((minEmission + maxEmission) * 0.5f), Life, int.MaxValue); }
		public void Emit(int count) { lives.Add(count, Life, int.MaxValue); }
		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { lives.Add(1, energy, int.MaxValue); }
		public void ClearParticles() { lives = new ParticleLives(); }
		public void Simulate(float deltaTime) { Step(deltaTime); }
		void Step(float dt)
		{
			lives.Age(dt);
			if (emit) lives.Emit((minEmission + maxEmission) * 0.5f, dt, Life, int.MaxValue);
		}
		internal override void EngineUpdate()
		{
			if (!enabled) return;
			Step(Time.deltaTime);
			var a = GetComponent<ParticleAnimator>();
			if (a != null && a.autodestruct && lives.left.Count == 0 && a.hadParticles) Destroy(gameObject);
			if (a != null && lives.left.Count > 0) a.hadParticles = true;
		}
	}
	public class EllipsoidParticleEmitter : ParticleEmitter { public Vector3 ellipsoid = Vector3.one; public float minEmitterRange; }

	public class ParticleRenderer : Renderer
	{
		public float lengthScale = 2f, velocityScale, cameraVelocityScale, maxParticleSize = 0.25f, maxPartileSize = 0.25f;
		public int uvAnimationXTile = 1, uvAnimationYTile = 1;
		public float uvAnimationCycles = 1f;
	}

	public class ParticleAnimator : Component
	{
		internal bool hadParticles;
		public bool doesAnimateColor = true, autodestruct;
		public Color[] colorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };
		public Vector3 worldRotationAxis, localRotationAxis, rndForce, force;
		public float sizeGrow, damping = 1f;
	}
}
