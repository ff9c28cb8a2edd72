/*
 * Handles the look and sound of a turret: it shows upgrade decorations by level and, for each
 * shot, plays a shot sound, launches its projectile from shotOrigin and plays the Shoot animation.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TurretSkin : MonoBehaviour {

    public AudioClip[] shotSound;

    public float projectileDelay;
    public TurretProjectile projectile;
    public Transform shotOrigin;
    public GameObject[] upgradeGraphics;

    private Animator animator;

    void Awake() {
        animator = GetComponent<Animator>();
    }

	public void Activate() {
        gameObject.SetActive(true);
    }

    public void Deactivate() {
        gameObject.SetActive(false);
    }

    public void SetUpgrade(int level) {

        for (int i = 0; i < upgradeGraphics.Length; i++) {
            // Decoration i appears from level i + 2, so level 1 shows none and level 3 shows the
            // first two.
            if (i + 2 <= level) {
                upgradeGraphics[i].SetActive(true);
            } else {
                upgradeGraphics[i].SetActive(false);
            }
        }

    }

    public void ShootProjectile(Vector3 targetPosition) {

        AudioSourceManager.global.PlaySound(shotSound, "Turret");

        projectile.Shoot(shotOrigin.position, targetPosition, projectileDelay);
        animator.Play("Shoot");

    }

}
