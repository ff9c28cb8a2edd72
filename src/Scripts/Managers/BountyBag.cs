/*
 * A pooled bounty bag that flies out from a destroyed castle block, falls under hand-rolled
 * gravity, bounces on a floor, and becomes tappable after clickableDelay. Collect pays out only
 * once, guarded by collectable, then plays effects and raises the static BountyBagCollected event.
 * Starting a game collects any bag that is still active.
 */
using UnityEngine;
using System.Collections;

public class BountyBag : PoolableObject {

	public static BountyBagEvent BountyBagCollected;

	public float startVelocity = 1f;
	public float gravity = 20f;
	public float bounce = 0.2f;
	public float clickableDelay;

	public int bountyValue;
	public AudioClip[] collectSound;
	public Transform floorPlane;

	Vector2 velocity;
	bool falling;
	float floorY;
	Collider2D collider;
	bool collectable;

	Animator animator;

	void Awake(){
		animator = GetComponent<Animator>();
		collider = GetComponent<Collider2D>();
		GameMaster.StartGame += Collect;
		// The floor height is read once, so floorPlane must be assigned and should not move
		// afterwards.
		floorY = floorPlane.position.y;
	}

	public void Spawn(Vector2 position, int bounty){
		Activate();
		collectable = true;
		// The collider stays off until EnableClick runs, so a fresh bag cannot be tapped
		// mid-spawn.
		collider.enabled = false;
		falling = true;
		// insideUnitCircle gives a random direction and a speed of up to startVelocity.
		velocity = Random.insideUnitCircle * startVelocity;
		transform.position = position;

		animator.SetTrigger("Spawn");

		bountyValue = bounty;

		StartCoroutine(EnableClick());
	}

	IEnumerator EnableClick(){
		yield return new WaitForSeconds(clickableDelay);
		// A bag collected during the delay keeps its collider off.
		if (collectable){
			collider.enabled = true;
		}
	}

	public void Collect(){
		if (isActive && collectable){
			AudioSourceManager.global.PlaySound(collectSound, "UI");
			CombatTextManager.ShowText(Utilities.FormatNumber(bountyValue), transform.position, CombatTextManager.TextColorSet.Currency);
			collider.enabled = false;
			animator.SetTrigger("Collect");
			collectable = false;
			if (BountyBagCollected != null){
				BountyBagCollected(this);
			}
		}
	}

	void FixedUpdate(){
		if (isActive){
			if (collectable && falling){
				Vector3 pos = transform.position;
				velocity += -Vector2.up * gravity * Time.fixedDeltaTime;
				pos += (Vector3)velocity * Time.fixedDeltaTime;
				if (pos.y < floorY){
					float deltaY = floorY - pos.y;
					// The bag is pushed back above the floor by the penetration plus a bounce
					// share. Ending 0.1 below the floor with bounce 0.2 leaves it 0.02 above.
					pos.y += deltaY + deltaY * bounce;
					velocity.y = -velocity.y * bounce;
					// Bouncing ends once the rebound speed drops below 1 unit per second.
					if (Mathf.Abs(velocity.y) < 1f){
						falling = false;
					}
				}
				transform.position = pos;
			}
		}
	}

}
