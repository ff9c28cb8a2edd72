// Stand-in for the Unity engine: a particle system holds the particles emitted into it, moves them by their velocity and ages them each frame. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {

	public class ParticleSystem : Component {
		public struct Particle {
			public Vector3 position;
			public Vector3 velocity;
			public float rotation;
			public Color32 color;
			public float size;
			public float lifetime;
			public float startLifetime;
		}

		List<Particle> particles = new List<Particle>();
		bool playing;
		public bool loop = true;
		public bool enableEmission = true;
		public float startSize = 1;
		public float startLifetime = 1;

		public bool isPlaying {
			get { return playing; }
		}

		public int particleCount {
			get { return particles.Count; }
		}

		public void Play() {
			playing = true;
		}

		public void Stop() {
			playing = false;
		}

		public void Emit(Particle particle) {
			particles.Add(particle);
		}

		public int GetParticles(Particle[] output) {
			int count = System.Math.Min(output.Length, particles.Count);
			particles.CopyTo(0, output, 0, count);
			return count;
		}

		public void SetParticles(Particle[] input, int size) {
			particles = new List<Particle>(input);
			particles.RemoveRange(size, input.Length - size);
		}

		// A particle goes when its lifetime runs out; a system that does not loop stops once it has none left.
		internal void Simulate(float deltaTime) {
			List<Particle> living = new List<Particle>();
			foreach (Particle particle in particles) {
				Particle p = particle;
				p.lifetime -= deltaTime;
				p.position += p.velocity * deltaTime;
				if (p.lifetime > 0) {
					living.Add(p);
				}
			}
			particles = living;
			if (!loop && particles.Count == 0) {
				playing = false;
			}
		}

		internal override void Cloned() {
			particles = new List<Particle>();
		}
	}

}
