/*
 * Plays one UI-channel sound when a pointer presses this element and another when the pointer is
 * released.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public AudioClip pointerUp;
	public AudioClip pointerDown;

    public void OnPointerDown(PointerEventData eventData) {
        AudioSourceManager.global.PlaySound(pointerDown, "UI");
    }

    public void OnPointerUp(PointerEventData eventData) {
        AudioSourceManager.global.PlaySound(pointerUp, "UI");
    }
}
