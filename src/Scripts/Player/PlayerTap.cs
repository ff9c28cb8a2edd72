/*
 * Turns mouse clicks and touch starts into hits on the castle. Update converts screen points to
 * world points and calls Tap. Tap raises PlayerTapped, stops if the pointer is over UI, and raises
 * PlayerTappedNoUI. It then collects bounty bags and damages the nearest intact castle block
 * within tapSize, using the current weapon. GameMaster events enable and disable tapping and reset
 * the static tap counter. The static SwitchWeapon event sets the weapon, and EnableTap reverts it
 * to the shared basic weapon.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerTap : MonoBehaviour {

	public static WeaponEvent SwitchWeapon;
	public static PlayerTapEvent PlayerTappedNoUI;
	public static PlayerTapEvent PlayerTapped;

	public bool tapEnabled;
	public float tapSize;
	public LayerMask castleLayer;
	public static BasicTapWeapon basicTapWeapon = new BasicTapWeapon();
	public Weapon currentWeapon;
	Camera gameCamera;
	ParticleSystem tapPS;
	static int castleTapCount = 0;

	public static int CastleTapCount{
		get {
			return castleTapCount;
		}

	}

	void Awake(){
		tapPS = GetComponent<ParticleSystem>();
		GameMaster.StartGame += EnableTap;
		GameMaster.StartGame += ResetTapCount;
		GameMaster.EndGame += DisableTap;
		GameMaster.Pause += DisableTap;
		GameMaster.Unpause += EnableTap;
		gameCamera = Camera.main;
		SwitchWeapon += OnSwitchWeapon;
	}

	void ResetTapCount(){
		castleTapCount = 0;
	}

	void EnableTap(){
		tapEnabled = true;
		// SwitchWeapon is raised without a null check; this instance subscribes in Awake, so it
		// has a subscriber.
		SwitchWeapon(basicTapWeapon);
	}

	void DisableTap(){
		tapEnabled = false;
	}
		
	void OnSwitchWeapon(Weapon weapon){
		currentWeapon = weapon;
	}

	void TapParticles(Vector2 position){
		ParticleSystem.Particle p = new ParticleSystem.Particle();
		p.position = position;
		p.rotation = Random.Range(0f, 360f);
		p.color = Color.white;
		p.size = tapPS.startSize;
		p.lifetime = tapPS.startLifetime;
		p.startLifetime = tapPS.startLifetime;
		tapPS.Emit(p);
	}

	void Tap(Vector2 position, int pointer){
		
		PlayerTapped();

		// -1 marks the mouse, which is checked with the parameterless overload; touches pass their
		// finger id below.
		if (pointer == -1 && EventSystem.current.IsPointerOverGameObject()) {
			return;
		}
		if (EventSystem.current.IsPointerOverGameObject (pointer)) {
			return;
		}
		PlayerTappedNoUI();
		// castleLayer must also cover bounty bags, since they are found in this same query.
		Collider2D[] cols = Physics2D.OverlapCircleAll(position, tapSize, castleLayer);

		float distance = float.MaxValue;
		CastleBlock closestBlock = null;
		
		if (cols.Length > 0) {
			foreach (Collider2D col in cols) {
				float newDistance = Vector2.Distance(col.transform.position, position);
				// A bag is collected only if it is closer than the nearest block seen so far. So
				// whether a bag is collected depends on the order the colliders are returned in.
				if (newDistance < distance){
					if (col.CompareTag("BountyBag")){
						BountyBag bag = col.GetComponent<BountyBag>();
						bag.Collect();
					} else {
						CastleBlock block = col.GetComponent<CastleBlock>();
						if (block != null){
							closestBlock = block;
							distance = newDistance;
						}
					}
				}
			}

			// A destroyed block can still be found here, so it is skipped and not counted.
			if (closestBlock != null && !closestBlock.isDestroyed) {
				castleTapCount++;
				closestBlock.DealDamage(currentWeapon.baseDamage);
				CombatTextManager.ShowText(Utilities.FormatNumber(currentWeapon.baseDamage, true), closestBlock.position, CombatTextManager.TextColorSet.Damage);
				currentWeapon.Use();
				TapParticles(closestBlock.position);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		bool mouseTapped = false;
		// In the editor and web player, a mouse press counts as a tap, and touches are then
		// ignored for that frame.
		if (Application.isEditor || Application.isWebPlayer) {
			if (Input.GetMouseButtonDown (0)) {
				Tap (gameCamera.ScreenToWorldPoint (Input.mousePosition), -1);
				mouseTapped = true;
			}
		} 
		if (!mouseTapped) {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					Tap (gameCamera.ScreenToWorldPoint (touch.position), touch.fingerId);
				}
			}
		}
		if (Input.GetKeyDown(KeyCode.Space) && Application.isEditor){
			// Editor-only shortcut that upgrades the current weapon.
			currentWeapon.Upgrade();
		}
	}
}
