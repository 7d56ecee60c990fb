/*
 * Drives the base section of the robot arm: a basement image slides sideways while a gear image
 * turns in step and a spark emitter runs. WakeUp takes the three objects from the pool and places
 * them at offsets scaled for iPhone. SlideOut and SlideIn tween the basement and turn the gear,
 * and the tweens' completion callbacks raise SlidedOut and SlidedIn. Socket gives a transform at
 * the basement's outer edge for the next part to attach to.
 */
using UnityEngine;
using System.Collections;

using Helpers;

public class RobotHandBasePart : ContainerComponent, IRobotSlider, ISocketHolder
{
    /// <summary>
    /// The gear turns by one spike, 360 / 8 = 45 degrees, for every 19 units the basement moves.
    /// </summary>
    private static readonly int _gearSpikeCount = 8;
    private static readonly float _gearInterval = 19f;

    private static Vector3 _gearOffset
    {
        get
        {
            return new Vector3(0, -55, 0) * RobotHand.IPhoneMultiplyer;
        }
    }

    private static Vector3 _basementOffset
    {
        get
        {
            return new Vector3(-50, 0, 0) * RobotHand.IPhoneMultiplyer;
        }
    }

    private static Vector3 _sparksEmitterOffset
    {
        get
        {
            return new Vector3(-2, -40, -6) * RobotHand.IPhoneMultiplyer;
        }
    }

    [SerializeField]
    private GameObject _sparksEmitterPrefab = null;
    [SerializeField]
    private GameObject _basementImagePrefab = null;
    [SerializeField]
    private GameObject _gearImagePrefab = null;

    private Container _gearImage;
    private Container _basementImage;

    private Container _sparksEmitterContainer = null;
    private ParticleEmitter _sparksEmitter = null;

    private Transform _socket = null;
    private bool _isLeft = false;

    public event System.EventHandler<System.EventArgs> SlidedIn;
    public event System.EventHandler<System.EventArgs> SlidedOut;

    public GameObject GameObject
    {
        get
        {
            return gameObject;
        }
    }

    public bool IsLetf
    {
        get
        {
            return _isLeft;
        }
        set
        {
            _isLeft = value;
        }
    }

    public Transform Socket
    {
        get
        {
            // One dummy transform is taken from the pool on first use and then reused. Each read
            // moves it to the basement's position, pushed out by the image width: right for a left
            // arm, left for a right arm.
            if (_socket == null)
            {
                _socket = ObjectPool.GetDummy();
            }

            // Requires the basement image, so this is valid only between WakeUp and Hibernate.
            Vector3 position = _basementImage.myTransform.position;

            if (_isLeft)
            {
                position.x += _basementImage.Image.width;
            }
            else
            {
                position.x -= _basementImage.Image.width;
            }

            _socket.position = position;

            return _socket;
        }
    }

    public override void WakeUp_DontCallMeManually()
    {
        _basementImage = ObjectPool.Get(_basementImagePrefab);
        _basementImage.WakeUp(myTransform, _basementOffset);
        _gearImage = ObjectPool.Get(_gearImagePrefab);
        _gearImage.WakeUp(myTransform, _gearOffset);

        _sparksEmitterContainer = ObjectPool.Get(_sparksEmitterPrefab);
        _sparksEmitterContainer.WakeUp(myTransform, _sparksEmitterOffset);

        _sparksEmitter = _sparksEmitterContainer.myGameObject.GetComponent<ParticleEmitter>();
        // Sparks stay off until a timed slide-out starts.
        _sparksEmitter.emit = false;
    }

    public override void Init_DontCallMeManually()
    {

    }

    public override void Hibernate_DontCallMeManually()
    {
        // Each reference is set to null after it is returned, so a second Hibernate does nothing.
        if (_basementImage != null)
        {
            _basementImage.ReturnToPool();
            _basementImage = null;
        }
        if (_gearImage != null)
        {
            _gearImage.ReturnToPool();
            _gearImage = null;
        }
        if (_sparksEmitterContainer != null)
        {
            _sparksEmitterContainer.ReturnToPool();
            _sparksEmitterContainer = null;
        }
    }

    public void SlideOut(float time, Vector2 offset)
    {
        iTween.Stop(_basementImage.myGameObject);
        // The target is relative to the resting offset. For example, the default Base size of 80
        // on a non-iPhone build gives x = -50 + 80 = 30.
        Vector3 pos = new Vector3(_basementOffset.x + offset.x, 0f, 0f);

        Hashtable ht = new Hashtable();
        ht.Add("position", pos);
        ht.Add("time", time);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("islocal", true);
        ht.Add("ignoretimescale", true);
        // iTween calls the completion method by name on gameObject, so renaming OnSlideOutComplete
        // or OnSlideInComplete stops the events.
        ht.Add("oncomplete", "OnSlideOutComplete");
        ht.Add("oncompletetarget", gameObject);

        iTween.MoveTo(_basementImage.myGameObject, ht);

        // With offset.x 80: 80 / 19 × 360 / 8 ≈ 189.5 degrees, applied as a negative Z turn.
        float gearTargetRotation = offset.x / _gearInterval * 360 / _gearSpikeCount;
        // A time of zero turns the gear at once and leaves the sparks off.
        if (time > 0)
        {
            _sparksEmitter.emit = true;
            ZImageRotator.RotateAdd(_gearImage.myGameObject, time, new Vector3(0f, 0f, -gearTargetRotation));
        }
        else
        {
            _gearImage.myTransform.localEulerAngles += new Vector3(0f, 0f, -gearTargetRotation);
        }
    }

    public void SlideIn(float time)
    {
        iTween.Stop(_basementImage.myGameObject);
        // A slide-out stopped here never reaches OnSlideOutComplete, so its sparks stop now.
        _sparksEmitter.emit = false;
        Vector3 pos = new Vector3(_basementOffset.x, 0f, 0f);

        Hashtable ht = new Hashtable();
        ht.Add("position", pos);
        ht.Add("time", time);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("islocal", true);
        ht.Add("ignoretimescale", true);
        ht.Add("oncomplete", "OnSlideInComplete");
        ht.Add("oncompletetarget", gameObject);

        iTween.MoveTo(_basementImage.myGameObject, ht);

        // Turns the gear back by the basement's current distance from rest, so a slide-out stopped
        // partway is undone exactly.
        float gearTargetRotation = (_basementImage.myTransform.localPosition.x - _basementOffset.x) / _gearInterval * 360 / _gearSpikeCount;
        if (time > 0)
        {
            ZImageRotator.RotateAdd(_gearImage.myGameObject, time, new Vector3(0f, 0f, gearTargetRotation));
        }
        else
        {
            _gearImage.myTransform.localEulerAngles += new Vector3(0f, 0f, gearTargetRotation);
        }
    }

    private void OnSlideOutComplete()
    {
        // Stops the sparks that SlideOut started, then tells listeners the slide-out has finished.
        _sparksEmitter.emit = false;
        
        if (SlidedOut != null)
        {
            SlidedOut(this, System.EventArgs.Empty);
        }
    }

    private void OnSlideInComplete()
    {
        if (SlidedIn != null)
        {
            SlidedIn(this, System.EventArgs.Empty);
        }
    }

    private void Update()
    {
        // Asks the gear image for a transform update every frame while the gear is in use, between
        // WakeUp and Hibernate.
        if (_gearImage != null)
        {
            _gearImage.ImageObject.RequestTransform();
        }
    }
}
