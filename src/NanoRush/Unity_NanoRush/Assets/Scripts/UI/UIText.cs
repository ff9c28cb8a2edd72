/*
 * Wraps a UI Text with prefix and suffix, gradient and outline colour setters, CanvasGroup alpha
 * fades, and floating motion driven by velocity and acceleration. Awake shows or hides it
 * according to showOnStart, and Update advances any fade and then moves the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIText : MonoBehaviour {
	public string prefix;
	public string suffix;
	public bool showOnStart;
	
	/// <summary>
	/// One speed serves both fades; the start methods leave at most one of fadingIn and fadingOut
	/// set.
	/// </summary>
	private float fadeSpeed = 0;
	private bool fadingIn = false;
	private bool fadingOut = false;
	
	private Text textComponent;
	private CanvasGroup canvasGroup;
	private TextGradient textGradient;
	private Outline outline;
	
	private Vector2 velocity;
	private Vector2 acceleration;
	
	void Awake()
	{
		textComponent = GetComponent<Text>();
		canvasGroup = GetComponent<CanvasGroup>();
		textGradient = GetComponent<TextGradient>();
		outline = GetComponent<Outline>();
		
		if(showOnStart)
			Show();
		else
			Hide();
	}
	
	public void SetGradient(Color32 a, Color32 b)
	{
		textGradient.topColor = a;
		textGradient.bottomColor = b;
	}
	
	public void SetOutline(Color32 color)
	{
		outline.effectColor = color;
	}
	
	public void SetNumber(float number)
	{
		// The float overload passes true to FormatNumber, while the integer overloads use its
		// default.
		SetText(Utilities.FormatNumber(number, true));
	}
	
	public void SetNumber(ulong number)
	{
		SetText(Utilities.FormatNumber(number));
	}
	
	public void SetNumber(int number)
	{
		SetText(Utilities.FormatNumber(number));
	}
	
	public void SetText(string text)
	{
		textComponent.text = prefix + text + suffix;
	}
	
	public void SetPosition(Vector2 position)
	{
		transform.position = position;
	}
	
	public void SetAcceleration(Vector2 acceleration)
	{
		this.acceleration = acceleration;
	}
	
	public void SetVelocity(Vector2 velocity)
	{
		this.velocity = velocity;
	}
	
	public void StopMovement()
	{
		velocity = Vector2.zero;
		acceleration = Vector2.zero;
	}
	
	public void Hide()
	{
		fadingIn = false;
		fadingOut = false;
		canvasGroup.alpha = 0.0f;
	}
	
	public void Show()
	{
		fadingIn = false;
		fadingOut = false;
		canvasGroup.alpha = 1.0f;
	}
	
	public void StartFadeIn(float duration)
	{
		// A zero or negative duration applies the final alpha at once instead of dividing by zero.
		if(duration <= 0)
		{
			fadeSpeed = 0;
			fadingIn = false;
			fadingOut = false;
			canvasGroup.alpha = 1.0f;
		}
		else
		{
			fadingIn = true;
			fadingOut = false;
			// Fades start from the current alpha, so a fade-in from 0.5 with duration 2 moves at
			// 0.5 per second and takes one second.
			fadeSpeed = 1.0f / duration;
		}
	}
	
	public void StartFadeOut(float duration)
	{
		if(duration <= 0)
		{
			fadeSpeed = 0;
			fadingIn = false;
			fadingOut = false;
			canvasGroup.alpha = 0.0f;
		}
		else
		{
			fadingIn = false;
			fadingOut = true;
			fadeSpeed = 1.0f / duration;
		}
	}
	
	void Update()
	{
		//Fade In/Out
		if(fadingIn)
		{
			canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 1.0f, fadeSpeed * Time.deltaTime);
			
			if(canvasGroup.alpha == 1.0f)
				fadingIn = false;
		}
		
		if(fadingOut)
		{
			canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 0.0f, fadeSpeed * Time.deltaTime);
			
			// Finishing a fade-out also stops movement, so text stays still once it is invisible.
			if(canvasGroup.alpha == 0.0f)
			{
				fadingOut = false;
				StopMovement();
			}
		}
		
		//Velocity
		if(velocity != Vector2.zero)
		{
			// Position moves before acceleration is added, so the first frame after SetVelocity
			// uses the unaccelerated velocity.
			transform.position += (Vector3)velocity * Time.deltaTime;
		}
		
		//Acceleration
		if(acceleration != Vector2.zero)
		{
			velocity += acceleration * Time.deltaTime;
		}
	}
}
