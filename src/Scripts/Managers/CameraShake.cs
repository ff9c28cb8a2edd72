using UnityEngine;

public class CameraShake : MonoBehaviour {

    public bool keepPosition;
    // size in unity units
    public float shakeSize;
    // angular speed of the oscillation
    public float shakeSpeed;
    public float shakeSpeedDeviation;
    public float shakeTime;
    public bool testShake;

    Vector2 shakeRate;
    Vector2 shakePhase;
    /// <summary>
    /// Set far in the past, so no shake plays at startup as long as shakeTime is under 100 seconds.
    /// </summary>
    float lastShakeStart = -100;
    Vector3 startPosition;

    static bool shake;

    void Awake(){
        startPosition = transform.localPosition;
    }

    void LateUpdate(){
        // The static flag is cleared by the first instance that sees it, so one trigger shakes
        // only one camera.
        if (testShake || shake)
        {
            BeginShake();
            shake = false;
            testShake = false;
        }

        // reset position (for not moving objects)
        if (keepPosition)
        {
           // Without this reset each frame's offset would add onto the previous frame's position.
           transform.localPosition = startPosition;
        }

        // how long has it been since the last shake?
        float elapsedTime = Time.time - lastShakeStart;

        if (elapsedTime < shakeTime)
        {
            // ratio 1->0 of fading out towards the end of the shake
            float fadeRatio = (shakeTime - elapsedTime) / shakeTime;

            float offsetX = Mathf.Sin(shakePhase.x + (shakeSpeed + shakeRate.x) * elapsedTime) * shakeSize;
            float offsetY = Mathf.Sin(shakePhase.y + (shakeSpeed + shakeRate.y) * elapsedTime) * shakeSize;

            transform.position = transform.position + new Vector3(offsetX, offsetY) * fadeRatio;
        }
    }

    void BeginShake()
    {
        lastShakeStart = Time.time;

        // Generate new random phase and rate values
        shakePhase = new Vector2(Random.value, Random.value);
        // Giving each axis its own speed keeps the motion from tracing a straight diagonal.
        shakeRate = new Vector2(Random.Range(-shakeSpeedDeviation, shakeSpeedDeviation), Random.Range(-shakeSpeedDeviation, shakeSpeedDeviation));
    }

    public static void TriggerShake()
    {
        shake = true;
    }
}
