/*
 * Plays show and hide transitions on a UI element by lerping local position, local scale and
 * CanvasGroup alpha between stored from and to values. Awake records the resting position, scale,
 * alpha and interaction flags, and every transition is built from those defaults. Each public
 * transition fills the from/to pairs, starts the timer and sets interaction at once; Update then
 * moves one shared progress value from 0 to 1 that drives all three lerps together. Show and Hide
 * snap immediately and cancel any running transition.
 */
using UnityEngine;

public class UIAnimator : MonoBehaviour {
	private CanvasGroup canvasGroup;
	private bool shown = false;
	
	public bool isVisible { get { return shown; } }
	
	/// <summary>
	/// Resting values captured once in Awake; every transition begins or ends on them.
	/// </summary>
	Vector3 default_position;
	Vector3 default_scale;
	float default_alpha;
	bool default_interactable;
	bool default_blocksRaycasts;
	
	bool animating = false;
	float animation_progress;
	float animation_speed;
	
	Vector3 pos_from;
	Vector3 pos_to;
	
	Vector3 scale_from;
	Vector3 scale_to;
	
	float alpha_from;
	float alpha_to;
	
	void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		      
		default_position = transform.localPosition;
		default_scale = transform.localScale;
		default_alpha = canvasGroup.alpha;
		default_interactable = canvasGroup.interactable;
		default_blocksRaycasts = canvasGroup.blocksRaycasts;
	}
	
	void Update()
	{
		if(animating)
		{
			// Progress grows by speed × deltaTime and clamps at 1: a 0.2 s duration gives speed 5,
			// so at 60 fps each frame adds about 0.083 and the transition ends after 12 frames.
			animation_progress = Mathf.MoveTowards(animation_progress, 1.0f, animation_speed * Time.deltaTime);
			
			//Positions
			transform.localPosition = Vector3.Lerp(pos_from, pos_to, animation_progress);
			transform.localScale = Vector3.Lerp(scale_from, scale_to, animation_progress);
			canvasGroup.alpha = Mathf.Lerp(alpha_from, alpha_to, animation_progress);
			
			if(animation_progress == 1.0f)
			{
				animating = false;
			}
		}
	}
	
	private void StartAnimation(float duration)
	{
		animating = true;
		animation_progress = 0;
		// Durations below 0.01 s are raised to 0.01, avoiding division by zero and capping speed
		// at 100 per second.
		animation_speed = 1.0f / Mathf.Max(duration, 0.01f);
	}
	
	private void StopAnimation()
	{
		animating = false;
	}
	
	private void Activate()
	{
		canvasGroup.interactable = default_interactable;
		canvasGroup.blocksRaycasts = default_blocksRaycasts;
		
		shown = true;
	}
	
	private void Deactivate()
	{
		// Interaction and raycast blocking switch off as soon as hiding starts, so the element
		// can't be clicked while it fades out.
		canvasGroup.interactable = false;
		canvasGroup.blocksRaycasts = false;
		
		shown = false;
	}
	
	public void Show()
	{
		transform.localPosition = default_position;
		transform.localScale = default_scale;
		canvasGroup.alpha = default_alpha;
		
		StopAnimation();
		Activate ();
	}

	public void Hide()
	{
		// Position and scale go back to rest with zero alpha, so a later fade-in or Show starts
		// from the resting layout.
		transform.localPosition = default_position;
		transform.localScale = default_scale;
		canvasGroup.alpha = 0.0f;
		
		StopAnimation();
		Deactivate ();
	}
	
	public void SlideInFade(Vector3 direction, float distance, float duration = 1.0f)
	{
		// The element starts distance units back along direction and slides forward to rest;
		// SlideOutFade continues past rest in the same direction.
		PositionTransition(default_position - direction * distance, default_position);
		ScaleTransition(default_scale, default_scale);
		AlphaTransition(0.0f, default_alpha);
		
		StartAnimation(duration);
		Activate();
	}
	
	public void SlideOutFade(Vector3 direction, float distance, float duration = 1.0f)
	{
		PositionTransition(default_position, default_position + direction * distance);
		ScaleTransition(default_scale, default_scale);
		AlphaTransition(default_alpha, 0.0f);
		
		StartAnimation(duration);
		Deactivate();
	}
	
	public void FadeIn(float duration = 1.0f)
	{
		PositionTransition(default_position, default_position);
		ScaleTransition(default_scale, default_scale);
		AlphaTransition(0.0f, default_alpha);
		
		StartAnimation(duration);
		Activate();
	}
	
	public void FadeOut(float duration = 1.0f)
	{
		PositionTransition(default_position, default_position);
		ScaleTransition(default_scale, default_scale);
		AlphaTransition(default_alpha, 0.0f);
		
		StartAnimation(duration);
		Deactivate();
	}
	
	public void FadeInScale(float scale, float duration = 1.0f)
	{
		PositionTransition(default_position, default_position);
		ScaleTransition(default_scale * scale, default_scale);
		AlphaTransition(0.0f, default_alpha);
		
		StartAnimation(duration);
		Activate();
	}
	
	public void FadeOutScale(float scale, float duration = 1.0f)
	{
		PositionTransition(default_position, default_position);
		ScaleTransition(default_scale, default_scale * scale);
		AlphaTransition(default_alpha, 0.0f);
		
		StartAnimation(duration);
		Deactivate();
	}

	private void PositionTransition(Vector3 from, Vector3 to)
	{
		pos_from = from;
		pos_to = to;
	}
	
	private void ScaleTransition(Vector3 from, Vector3 to)
	{
		scale_from = from;
		scale_to = to;
	}
	
	private void AlphaTransition(float from, float to)
	{
		alpha_from = from;
		alpha_to = to;
	}
}
