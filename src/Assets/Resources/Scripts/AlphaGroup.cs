/*
 * Fades every SpriteRenderer under this object together by writing one shared alpha into each
 * renderer's color. Hide and Show set the alpha at once, while FadeIn and FadeOut only set a
 * per-second rate that Update applies each frame, clamped to 0..1, until the fade reaches its end.
 */
using UnityEngine;

public class AlphaGroup : MonoBehaviour {

    private float alpha;
    private float alphaDelta;

    private SpriteRenderer[] childRenderers;

    public float Alpha {
        get { return alpha; }
        set {
            alpha = value;
            OnAlphaChanged();
        }
    }

    void Awake() {
        // Renderers are gathered once here, so sprites added under this object later are not
        // faded.
        childRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

	public void Hide() {
        alphaDelta = 0;
        Alpha = 0;
	}

    public void Show() {
        alphaDelta = 1;
        Alpha = 1;
    }

    public void FadeIn(float duration = 0.5f) {
        // The rate is per second: a duration of 0.5 gives 2, so a full fade from 0 to 1 takes half
        // a second.
        alphaDelta = 1 / duration;
    }

    public void FadeOut(float duration = 0.5f) {
        alphaDelta = -1 / duration;
    }

	void Update() {
        if( alphaDelta != 0 ) {
            // Alpha goes through the property so each step is pushed into the renderers.
            Alpha = Mathf.Clamp01( alpha + alphaDelta * Time.deltaTime );
            
            // Stopped fading out!
            if( alphaDelta < 0 && alpha == 0 ) {
                alphaDelta = 0;
            }
            // Stopped fading in!
            else if( alphaDelta > 0 && alpha == 1 ) {
                alphaDelta = 0;
            }
        }
    }

    void OnAlphaChanged() {

        foreach( SpriteRenderer renderer in childRenderers ) {
            Color tColor = renderer.color;
            tColor.a = alpha;
            renderer.color = tColor;
        }
    }

}
