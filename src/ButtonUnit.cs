/*
 * Moves with the next-wave indicators. Once its x passes the right threshold during the countdown,
 * it starts the wave a single time, guarded by triggered. Presses left of the left threshold are
 * ignored.
 */
using UnityEngine;

public sealed class ButtonUnit : ButtonHinted
{
	private bool triggered = false;

	private float _currentAlpha = 0;
	protected override void Action()
	{
		
	}

	private void Update()
	{
		if (!triggered)
		{
			if (myTransform.position.x >= MenuNextWave.INDICATORS_RIGHT_THRESHOLD && MenuNextWave.State == WaveState.CountDownToNextWave)
			{
				triggered = true;
				MenuNextWave.State = WaveState.Start;
			}
		}

		float newAlpha = 0;

		if (myTransform.position.x <= MenuNextWave.INDICATORS_LEFT_TRESHOLD)
		{
			newAlpha = 0;
		}
		else if (myTransform.position.x >= MenuNextWave.INDICATORS_FULL_ALPHA_TRESHOLD)
		{
			newAlpha = 1;
		}
		else
		{
			// Alpha rises linearly between the left and full-alpha thresholds; e.g. left 0, full
			// 100 and x 25 give 0.25.
			float distance = myTransform.position.x - MenuNextWave.INDICATORS_LEFT_TRESHOLD;
			float norm = MenuNextWave.INDICATORS_FULL_ALPHA_TRESHOLD - MenuNextWave.INDICATORS_LEFT_TRESHOLD;

			newAlpha = Mathf.Lerp(0, 1, distance / norm);
		}

		if (newAlpha != _currentAlpha)
		{
			SetAlpha(newAlpha);
			_currentAlpha = newAlpha;
		}
	}

	protected override void Pressed()
	{
		if (myTransform.position.x < MenuNextWave.INDICATORS_LEFT_TRESHOLD)
		{
			return;
		}

		base.Pressed();
	}
}
