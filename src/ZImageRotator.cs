using System.Collections;
using UnityEngine;

/// <summary>
/// Turns an image object by given Euler angles over a time, such as the gears of a robot hand.
/// RotateAdd puts one of these on the target; each call adds its own turn, on real time so it
/// runs while the game is paused.
/// </summary>
public class ZImageRotator : MonoBehaviour
{
    public static void RotateAdd(GameObject target, float time, Vector3 angles)
    {
        ZImageRotator rotator = target.GetComponent<ZImageRotator>() ?? target.AddComponent<ZImageRotator>();
        rotator.StartCoroutine(rotator.Rotate(time, angles));
    }

    private IEnumerator Rotate(float time, Vector3 angles)
    {
        float done = 0f;
        while (done < 1f)
        {
            yield return null;
            float step = time > 0f ? Mathf.Min(Time.unscaledDeltaTime / time, 1f - done) : 1f - done;
            done += step;
            transform.Rotate(angles * step);
        }
    }
}
