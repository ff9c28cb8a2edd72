/*
 * Moves a projectile from start to finish over a set time along a straight path lifted by an arc
 * offset, playing Shoot at launch and Hit on arrival.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TurretProjectile : MonoBehaviour {

    public Vector3 arc;

    private Animator animator;
    private bool active;
    private float duration;
    private float progress;
    private Vector3 start;
    private Vector3 finish;

    void Awake() {
        animator = GetComponent<Animator>();
    }

    public void Shoot(Vector3 from, Vector3 to, float time) {
        start = from;
        finish = to;
        progress = 0;
        duration = time;
        active = true;

        Shoot();
    }

    void Hide() {
        animator.Play("Hide");
    }

    void Shoot() {
        animator.Play("Shoot");
    }

    void Hit() {
        animator.Play("Hit");
    }

    void Update() {
        if(active) {
            // MoveTowards stops exactly at duration, which lets the equality check below detect
            // arrival.
            progress = Mathf.MoveTowards(progress, duration, Time.deltaTime);

            var x = progress / duration;
            // The arc factor is 0 at both ends and 1 at the midpoint (x = 0.5 gives 1 - 0² = 1),
            // so the arc offset peaks halfway.
            var arcHeight = 1 - Mathf.Pow((x * 2) - 1, 2);

            var position = (arc * arcHeight) + Vector3.Lerp(start, finish, x);

            transform.position = position;

            if(progress == duration) {
                active = false;
                Hit();
            }
        }
    }

}
