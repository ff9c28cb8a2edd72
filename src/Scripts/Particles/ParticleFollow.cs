/*
 * Pulls every live particle of its system toward the first ParticleMagnet found, in edit mode as
 * well. Each frame it copies the particles out, adds acceleration toward the magnet capped at
 * maxVelocity, and writes them back. Particles within consumptionRange get a zero lifetime, and
 * the magnet's ConsumeParticle event is raised once for each of them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleFollow : MonoBehaviour {

	ParticleMagnet target;
	ParticleSystem ps;

	public float maxVelocity;

	// Use this for initialization
	void Start () {
		// The magnet is looked up once, so a magnet added later is not followed.
		target = FindObjectOfType<ParticleMagnet>();
		ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null && ps.isPlaying){
			Vector3 tPos = target.position;

			// A new array is made each frame, sized to the current particle count.
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
			ps.GetParticles(particles);
			for (int i = 0; i < particles.Length; i++){
				ParticleSystem.Particle p = particles[i];

				Vector3 deltaPos = tPos - p.position;
				p.velocity = Vector3.ClampMagnitude(p.velocity + (deltaPos.normalized * target.attraction) * Time.deltaTime, maxVelocity);

				if (deltaPos.magnitude < target.consumptionRange){
					// Zero remaining lifetime makes the system remove the particle.
					p.lifetime = 0f;
					if (target.ConsumeParticle != null){
						target.ConsumeParticle();
					}
				}

				particles[i] = p;
			}
			// Particle is a struct, so the changes only take effect once written back here.
			ps.SetParticles(particles, particles.Length);
		}
	}
}
