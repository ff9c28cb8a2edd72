/*
 * Marks a point that ParticleFollow systems pull particles toward. It holds the pull strength, the
 * radius within which particles are consumed, and an event raised per consumed particle; the gizmo
 * draws that radius in the editor.
 */
using UnityEngine;

public class ParticleMagnet : MonoBehaviour {
	public float attraction;
	public float consumptionRange;
	public ParticleMagnetEvent ConsumeParticle;

	public Vector3 position{
		get{
			return transform.position;
		}
	}

	void OnDrawGizmos(){
		Gizmos.color = new Color(0.29803921568627450980392156862745f, 0.43921568627450980392156862745098f, 0.75294117647058823529411764705882f);
		Gizmos.DrawWireSphere(position, consumptionRange);
	}

}
