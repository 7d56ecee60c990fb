/*
 * Counts _startTime down by frame time and, once it drops below zero, plays the Animation on this
 * object a single time. For example, a value of 2 at 60 frames per second starts after about 120
 * frames, and a value below zero starts on the first frame.
 */
using UnityEngine;

public class PurchaseScreenshotsShakerAnimation : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private float _startTime;

    private bool _started;

    #endregion

    #region Unity methods

    private void Update()
    {
        if (_started)
        {
            return;
        }

        _startTime -= Time.deltaTime;
        if (_startTime < 0)
        {
            gameObject.GetComponent<Animation>().Play();
            _started = true;
        }
    }

    #endregion
}
