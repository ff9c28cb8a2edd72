/*
 * One pooled brick of the castle. Castle sets its maxHealth, calls Reset and Relocate, adds bounty
 * and then picks its tile skin. DealDamage lowers health and drives animator parameters and
 * sounds. When health reaches zero, the block marks itself destroyed and reports through
 * Castle.BlockDestroyed. When the castle is destroyed, every subscribed block drops to local y 0
 * in FixedUpdate and plays its demolished animation.
 */
using UnityEngine;

public class CastleBlock : MonoBehaviour {

	public int maxHealth;
	public float health;
	public int bounty;
	bool destroyed;
	Collider2D collider;
	public AudioClip[] damageSound;
	public AudioClip[] destroySound;

	public float fallGravity;
	float fallVelocity;
	bool falling;

	Animator animator;
	TileSide tileSide;
	SkinManager skinManager;
	string healthStatus;

	public Vector2 position{
		get{
			return transform.position;
		}
	}

	public bool isDestroyed{
		get{
			return destroyed;
		}
	}

	void Awake(){
		collider = GetComponent<Collider2D>();
		animator = GetComponent<Animator>();
		skinManager = GetComponentInChildren<SkinManager>();

		Castle.CastleDestroyed += Dismount;
	}

	public void Deactivate(){
		gameObject.SetActive(false);
	}

	public void Reset(){
		gameObject.SetActive(true);
		// health is a float while maxHealth is an int, so fractional turret damage accumulates.
		health = maxHealth;
		bounty = 0;
		destroyed = false;
		falling = false;
		fallVelocity = 0f;
		collider.enabled = true;
		// Stale Destroyed and Demolished triggers are cleared so a reused block does not replay
		// them.
		animator.SetTrigger("Reset");
		animator.SetFloat("Health", 1f);
		animator.ResetTrigger("Destroyed");
		animator.ResetTrigger("Demolished");
	}

	public void SetMaxHealth(int maxHealth){
		this.maxHealth = maxHealth;
	}

	public void Relocate(Vector2 position){
		transform.localPosition = position;
	}

	public void AddBounty(int amount){
		// An amount of 0 is accepted and changes nothing.
		if (amount < 0){
			Debug.LogWarning("Blocks should never have negative bounties");
		} else {
			bounty += amount;
		}
	}

	public void DealDamage(float damage){
		if (damage > 0){
			animator.SetTrigger("Dust");
			// Once health is at or below zero, further hits only raise dust and the health-changed
			// event.
			if (health > 0){
				health -= damage;
				// The ratio runs from 1 at full health toward 0: 30 of 40 gives 0.75. Overkill
				// makes it negative.
				animator.SetFloat("Health", health / maxHealth);
				if (health <= 0){
					AudioSourceManager.global.PlaySound(destroySound, "Castle");
					Destroy();
				} else {
					AudioSourceManager.global.PlaySound(damageSound, "Impact");
				}
			} 
			// Raised without a null check, so Castle.CastleHealthChanged needs a subscriber.
			Castle.CastleHealthChanged();
		}
	}

	void Dismount(){
		falling = true;
	}

	void FixedUpdate(){
		if (falling){
			// Inside FixedUpdate, Time.deltaTime returns the fixed step. fallVelocity is used
			// directly as a per-step distance, not scaled by time again.
			fallVelocity += fallGravity * Time.deltaTime;
			Vector3 pos = transform.localPosition;
			pos.y = Mathf.MoveTowards(pos.y, 0f, fallVelocity);
			transform.localPosition = pos;
			// MoveTowards lands exactly on 0, so this equality test ends the fall.
			if (pos.y == 0f){
				falling = false;
				animator.SetTrigger("Demolished");
			}
		}
	}

	public void SetTile(){
		// set raycasts not to start in itself
		Physics2D.raycastsStartInColliders = false;
		// cast rays around the current position
		bool left = Physics2D.Raycast (position, Direction.Left, 0.7f, 1 << LayerMask.NameToLayer ("Castle"));
		// Each ray reaches 0.7 units and hits only colliders on the Castle layer.
		bool right = Physics2D.Raycast (position, Direction.Right, 0.7f, 1 << LayerMask.NameToLayer ("Castle"));
		bool top = Physics2D.Raycast (position, Direction.Up, 0.7f, 1 << LayerMask.NameToLayer ("Castle"));
		bool down = Physics2D.Raycast (position, Direction.Down, 0.7f, 1 << LayerMask.NameToLayer ("Castle"));

		// Order matters, because the first matching case wins. A block with neighbours to the left
		// and below, but none to the right or above, becomes NE. Any block without a neighbour
		// below is classed by left and right alone into the S row.
		if (left && right && top && down) {
			tileSide = TileSide.C;
		} else if (!left && right && !top && down) {
			tileSide = TileSide.NW;
		} else if (left && right && !top && down) {
			tileSide = TileSide.N;
		} else if (left && !right && !top && down) {
			tileSide = TileSide.NE;
		} else if (!left && right && top && down) {
			tileSide = TileSide.W;
		} else if (left && !right && top && down) {
			tileSide = TileSide.E;
		} else if (!left && right && !down) {
			tileSide = TileSide.SW;
		} else if (left && right && !down) {
			tileSide = TileSide.S;
		} else if (left && !right && !down) {
			tileSide = TileSide.SE;
		} else if (!left && !right && !top) {
			tileSide = TileSide.T_Top;
		} else if (!left && !right && top) {
			tileSide = TileSide.T;
		} else {
			tileSide = TileSide.C;
		}
		// The skin is looked up by the enum member's name.
		skinManager.PickSkinByName (tileSide.ToString ());
	}

	void Destroy(){
		destroyed = true;
		animator.SetTrigger("Destroyed");
		// Castle subscribes OnBlockDestroyed in its Awake, which removes the block and may end the
		// castle.
		Castle.BlockDestroyed(this);
	}
}
