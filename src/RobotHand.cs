/*
 * Animates a mechanical arm that slides in from a screen edge and presents a pooled content panel.
 * WakeUp takes the base, moving and content-holder parts from the pool, anchors each part to the
 * one before it, and parks the whole arm off-screen on its side. Show starts four staggered
 * slide-outs; when the holder reports that it has finished, the content is taken from the pool and
 * faded in. Hide fades the content out and slides the parts back in reverse order. Hibernate
 * returns everything to the pool.
 */
using UnityEngine;
using System.Collections;
using Helpers;

public class RobotHand : ContainerComponent, IRobotSlider
{
    public static float IPhoneMultiplyer
    {
        get
        {
            return Main.IsIphoneVersion ? 0.59f : 1f;
        }
    }

    /// <summary>
    /// Distance past the screen edge where the hidden arm rests: 1000 units, or 590 on iPhone (1000
    /// × 0.59).
    /// </summary>
    private static float _defaultOnSideXPosition
    {
        get
        {
            return 1000f * IPhoneMultiplyer;
        }
    }

    [SerializeField]
    private GameObject _contentPrefab = null;
    [SerializeField]
    private GameObject _basePartPrefab = null;
    [SerializeField]
    private GameObject _movingPartPrefab = null;
    [SerializeField]
    private GameObject _contentHolderPrefab = null;
    [SerializeField]
    private GameObject _contentBackgroundPrefab = null;

    [SerializeField]
    private bool _isLeft = true;
    [SerializeField]
    private SlideSizes _sizes = new SlideSizes();
    [SerializeField]
    private SlideTiming _slideOutTimings = new SlideTiming();
    [SerializeField]
    private SlideTiming _slideInTimings = new SlideTiming();

    [SerializeField]
    private float _targetContentAlpha = 1f;

    /// <summary>
    /// True between Show and Hide. The pending coroutines and the SlidedOut handler check it, so a
    /// late step of one call never runs after the other call has started.
    /// </summary>
    private bool _show = false;
    
    private Container _containerBasePart;
    private Container _containerMovingPart;
    private Container _containerContentHolderPart;

    private RobotHandBasePart _basePart;
    private RobotHandMovingPart _movingPart;
    private RobotHandContentHolderPart _contentHolderPart;

    private Container _content = null;
    private MenuBase _parentMenu = null;

    /// <summary>
    /// Stored separately from _isLeft; only _isLeft places and mirrors the arm.
    /// </summary>
    public bool IsLetf
    {
        get;
        set;
    }

    public MenuBase ParentMenu
    {
        get
        {
            return _parentMenu;
        }
        set
        {
            _parentMenu = value;

            // Content already on screen gets the new menu at once; content created later receives
            // _parentMenu in OnContentSlidedOut.
            if (_content != null)
            {
                _content.myGameObject.GetComponent<FadeableContainerComponent>().ParentMenu = value;
            }
        }
    }

    public GameObject GameObject
    {
        get
        {
            return gameObject;
        }
    }

    public Vector2 ContentSize
    {
        get
        {
            return _sizes.ContentSize;
        }
        set
        {
            _sizes.ContentSize = value;
        }
    }

    public override void Init_DontCallMeManually()
    {
        
    }

    public override void WakeUp_DontCallMeManually()
    {
        _containerBasePart = ObjectPool.Get(_basePartPrefab);
        _containerMovingPart = ObjectPool.Get(_movingPartPrefab);
        _containerContentHolderPart = ObjectPool.Get(_contentHolderPrefab);

        _basePart = (_containerBasePart.myGameObject.GetComponent<RobotHandBasePart>());
        _movingPart = (_containerMovingPart.myGameObject.GetComponent<RobotHandMovingPart>());
        _contentHolderPart = (_containerContentHolderPart.myGameObject.GetComponent<RobotHandContentHolderPart>());

        _contentHolderPart.ContentBackgroundPrefab = _contentBackgroundPrefab;

        _containerBasePart.WakeUp(myTransform, Vector3.zero);
        _containerMovingPart.WakeUp(myTransform, Vector3.zero);
        _containerContentHolderPart.WakeUp(myTransform, Vector3.zero);

        // Each part hangs off the one it extends from: the moving part off the base, and the
        // content holder off the moving part.
        _movingPart.Anchor = _basePart;
        _contentHolderPart.Anchor = _movingPart;

        _basePart.IsLetf = _isLeft;
        _movingPart.IsLetf = _isLeft;
        _contentHolderPart.IsLetf = _isLeft;

        // Parks the arm off-screen at x = -1000 on the left, or ScreenWidth + 1000 on the right
        // (590 on iPhone), at the configured height.
        if (_isLeft)
        {
            myTransform.position = new Vector3(-_defaultOnSideXPosition, _sizes.YPosition);
        }
        else
        {
            myTransform.position = new Vector3(Const.ScreenWidth + _defaultOnSideXPosition, _sizes.YPosition);
        }

        // The right-side arm mirrors its parts by turning them 180 degrees about Y; a left arm
        // turns back parts the pool hands on from a right one.
        Vector3 turn = _isLeft ? Vector3.zero : new Vector3(0, 180, 0);
        _containerBasePart.myTransform.localEulerAngles = turn;
        _containerMovingPart.myTransform.localEulerAngles = turn;
        _containerContentHolderPart.myTransform.localEulerAngles = turn;
    }

    public override void Hibernate_DontCallMeManually()
    {
        // Gives back what WakeUp took, so the next wake-up takes the parts again from the pool.
        _contentHolderPart.SlidedOut -= OnContentSlidedOut;
        if (_content != null)
        {
            _content.ReturnToPool();
            _content = null;
        }
        _containerBasePart.ReturnToPool();
        _containerMovingPart.ReturnToPool();
        _containerContentHolderPart.ReturnToPool();
    }

    public void Show()
    {
        _show = true;
        // One-shot subscription: the handler removes itself when it runs, and Hibernate removes it
        // if it never ran.
        _contentHolderPart.SlidedOut += OnContentSlidedOut;

        // Each part starts after its own delay. With the default timings, this object moves at 0
        // s, the base at 0.5 s, the moving part at 1 s and the holder at 1.5 s, each for 1 s.
        StartCoroutine(SlideOutCoroutine(this, _slideOutTimings.InitialDelay, _slideOutTimings.InitialTime, new Vector2(_sizes.Initial, 0f)));
        StartCoroutine(SlideOutCoroutine(_basePart, _slideOutTimings.BaseDelay, _slideOutTimings.BaseTime, new Vector2(_sizes.Base, 0f)));
        StartCoroutine(SlideOutCoroutine(_movingPart, _slideOutTimings.MovingDelay, _slideOutTimings.MovingTime, new Vector2(_sizes.Moving, 0f)));
        StartCoroutine(SlideOutCoroutine(_contentHolderPart, _slideOutTimings.ContentHolderDelay, _slideOutTimings.ContentHolderTime, _sizes.ContentSize));
    }

    private void OnContentSlidedOut(object sender, System.EventArgs e)
    {
        _contentHolderPart.SlidedOut -= OnContentSlidedOut;
        // A Hide that came first cancels showing the content.
        if (!_show)
        {
            return;
        }

        // Any earlier content is returned before new content is taken, so only one panel is held
        // at a time.
        if (_content != null)
        {
            _content.ReturnToPool();
            _content = null;
        }
        _content = ObjectPool.Get(_contentPrefab);
        FadeableContainerComponent fcc = _content.myGameObject.GetComponent<FadeableContainerComponent>();

        if (fcc != null)
        {
            _content.WakeUp(myTransform, Vector3.zero);
            fcc.ParentMenu = _parentMenu;
            // Snaps the content to alpha 0 so that the timed fade which follows starts from
            // invisible.
            fcc.Fade(0f, 0f);
            fcc.Fade(_targetContentAlpha, _slideOutTimings.ContentFadeTime);

            _contentHolderPart.FadeInBackground(_slideOutTimings.ContentFadeTime);
        } 
        else
        {
            // Content without a FadeableContainerComponent cannot be faded, so it goes straight
            // back to the pool.
            _content.ReturnToPool();
        }
    }

    private IEnumerator SlideOutCoroutine(IRobotSlider target, float delay, float time, Vector2 targetOffset)
    {
        // WaitForSeconds counts scaled time and would never finish while the game is paused, so
        // the delay is dropped when timeScale is 0.
        yield return new WaitForSeconds(Time.timeScale > 0 ? delay : 0);

        // Skipped if Hide was called during the delay.
        if (_show)
        {
            target.SlideOut(time, targetOffset);
        }
    }

    public void SlideOut(float time, Vector2 offset)
    {
        iTween.Stop(gameObject);
        // Subtracts ScreenWidthDelta × OrthoSizeScale from the offset. For example, with Initial 0
        // and a product of 20, a left arm moves to x = -20 and a right arm to ScreenWidth + 20.
        offset.x -= Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale;
        Vector3 pos = new Vector3(_isLeft ? offset.x : Const.ScreenWidth - offset.x, _sizes.YPosition);

        Hashtable ht = new Hashtable();
        ht.Add("position", pos);
        ht.Add("time", time);
        ht.Add("ignoretimescale", true);
        ht.Add("easetype", iTween.EaseType.easeOutQuad);
        ht.Add("islocal", true);
        
        iTween.MoveTo(gameObject, ht);
    }

    public void Hide()
    {
        _show = false;

        if (_content != null)
        {
            FadeableContainerComponent fcc = _content.myGameObject.GetComponent<FadeableContainerComponent>();

            if (fcc != null)
            {
                // Moves the content onto the holder's socket before the fade-out and slide-in
                // begin.
                _content.WakeUp(_contentHolderPart.Socket, Vector3.zero);
                fcc.Fade(0, _slideInTimings.ContentFadeTime);

                _contentHolderPart.FadeOutBackground(_slideInTimings.ContentFadeTime);

                fcc.OnContentHide();

                // The content is returned to the pool only after the fade-out has had its full
                // time.
                StartCoroutine(HibernateContent(_slideInTimings.ContentFadeTime));
            }
        }
        
        // Slides in the reverse order of Show: the content holder first and this object last.
        StartCoroutine(SlideInCoroutine(_contentHolderPart, _slideInTimings.ContentHolderDelay, _slideInTimings.ContentHolderTime));
        StartCoroutine(SlideInCoroutine(_movingPart, _slideInTimings.MovingDelay, _slideInTimings.MovingTime));
        StartCoroutine(SlideInCoroutine(_basePart, _slideInTimings.BaseDelay, _slideInTimings.BaseTime));
        StartCoroutine(SlideInCoroutine(this, _slideInTimings.InitialDelay, _slideInTimings.InitialTime));
    }

    private IEnumerator HibernateContent (float delay)
    {
        // Real time, as the fade runs, so the content also goes back while the game is paused.
        yield return StartCoroutine(Const.WaitForRealtimeSeconds(delay));
        _content.ReturnToPool();
        _content = null;
    }

    private IEnumerator SlideInCoroutine(IRobotSlider target, float delay, float time)
    {
        // Real time, so the arm also slides in while the game is paused (timeScale 0).
        yield return StartCoroutine(Const.WaitForRealtimeSeconds(delay));
        // Skipped if Show was called again during the delay.
        if (!_show)
        {
            target.SlideIn(time);
        }
    }

    public void SlideIn(float time)
    {
        iTween.Stop(gameObject);
        // Returns to the parked off-screen position set in WakeUp, easing in rather than out.
        Vector3 pos = new Vector3(_isLeft ? -_defaultOnSideXPosition : Const.ScreenWidth + _defaultOnSideXPosition, _sizes.YPosition);

        Hashtable ht = new Hashtable();
        ht.Add("position", pos);
        ht.Add("time", time);
        ht.Add("ignoretimescale", true);
        ht.Add("easetype", iTween.EaseType.easeInQuad);
        ht.Add("islocal", true);

        iTween.MoveTo(gameObject, ht);
    }

    private void Update()
    {
        // Keeps the content pinned to the holder's socket every frame while the parts move.
        if (_content != null)
        {
            _content.myTransform.position = _contentHolderPart.Socket.position;
        }
    }

    /// <summary>
    /// Per-part delays and durations in seconds. Slide-out delays use scaled time unless the game
    /// is paused; slide-in delays use real time.
    /// </summary>
    [System.Serializable]
    public class SlideTiming
    {
        public float InitialDelay = 0f;
        public float InitialTime = 1f;

        public float BaseDelay = 0.5f;
        public float BaseTime = 1f;

        public float MovingDelay = 1f;
        public float MovingTime = 1f;

        public float ContentHolderDelay = 1.5f;
        public float ContentHolderTime = 1f;

        public float ContentFadeTime = 1f;
    }

    /// <summary>
    /// Slide distances for each part. ContentSize is the content holder's target offset, and
    /// YPosition defaults to half the screen height.
    /// </summary>
    [System.Serializable]
    public class SlideSizes
    {
        public float Initial = 0f;
        public float YPosition = Const.ScreenHeight / 2f;
        public float Base = 80f;
        public float Moving = 50f;
        public Vector2 ContentSize = new Vector2(51f, 51f);
    }
}
