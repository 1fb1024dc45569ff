/*
 * Shakes two UI circles for half a second and first vibrates the device if vibration is enabled
 * and available. Shake ignores calls while a shake is running. The coroutine saves both positions,
 * jitters each circle by random offsets that scale with its width and fade linearly to zero, then
 * restores the saved positions.
 */
using System.Collections;
using UnityEngine;

public class CirclesShake : MonoBehaviour
{
	private bool isShaking;
	private const float duration = 0.5f;
	private const float shakeAmount = 0.05f;
	private const int vibrationTime = 30;

	public RectTransform circle1;
	public RectTransform circle2;

	private Vector3 circle1_pos;
	private Vector3 circle2_pos;
	private Options options;
	private bool hasVibrator;


	void Start()
	{
		options = Options.GetInstance ();
		hasVibrator = Vibration.HasVibrator ();
	}


    public void Shake()
	{
		if (!isShaking) 
		{
			if (options.enable_vibration && hasVibrator) {
				Vibration.Vibrate (vibrationTime);
			}
			
			StartCoroutine (ShakeCoroutine());
		}
	}


	private IEnumerator ShakeCoroutine()
	{
        isShaking = true;

		float elapsed = 0f;
		circle1_pos = circle1.localPosition;
        circle2_pos = circle2.localPosition;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // The damper falls from 1 to 0 over the duration. For example, at 0.25 s elapsed it is
            // 1 - 0.25/0.5 = 0.5, which halves the offset; a 200-wide circle then moves at most
            // 0.05 * 200 * 0.5 = 5 units.
            float damper = Mathf.Clamp(1 - (elapsed / duration), 0, 1);
			circle1.localPosition = circle1_pos + Random.insideUnitSphere * (shakeAmount * circle1.sizeDelta.x) * damper;
			circle2.localPosition = circle2_pos + Random.insideUnitSphere * (shakeAmount * circle2.sizeDelta.x) * damper;
            yield return null;
        }

		circle1.localPosition = circle1_pos;
        circle2.localPosition = circle2_pos;
		isShaking = false;
	}
		
}
