/*
 * Firework-like particle effect that repeatedly rises from the bottom of the GUI camera's view and
 * bursts. After a random 2 to 10 second wait it respawns at the bottom edge with an upward speed,
 * slows under gravity each frame, switches its emitter to a burst setup while vertical speed is
 * near zero and to a fade setup afterwards, and begins a new wait once below the viewport.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SaluteObject : MonoBehaviour
{    
    private Vector3 _gravity = new Vector3(0, -40, 0);
    private Vector3 _startSpeed
    {
        get
        {
            return new Vector3(80.0f, 240.0f, 0.0f) * (Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1.0f);
        }
    }
    private Vector3 _speed;
    private float _explosionSpeedModule = 15f;
    private float _delay;
    private bool _waitingForReset;
    private bool _isInExplosionState;
    private Camera _cameraGUI;
 
    /// <summary>
    /// The setter acts only on a change: entering applies the explosion config, leaving applies the
    /// fade config.
    /// </summary>
    private bool IsInExplosionState
    {
        get { return _isInExplosionState; }
        set
        {
            if (_isInExplosionState != value)
            {
                _isInExplosionState = value;

                if (_isInExplosionState)
                {
                    SetExplosionConfig();
                }
                else
                {
                    SetFadeConfig();
                }
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        _cameraGUI = CameraGUI.Get();
        _delay = Random.Range(2.0f, 10.0f);

        _waitingForReset = true;
        SetStartConfig();
        // Starts at viewport y -0.7, far below the visible area, until the first reset.
        SetRandomPosition(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (_waitingForReset)
        {
            _delay -= Time.deltaTime;

            if (_delay < 0)
            {
                _waitingForReset = false;
                ResetEmitter();
            }
        }
        else
        {
            _speed += _gravity * Time.deltaTime;
            this.gameObject.transform.position += _speed * Time.deltaTime;

            // Off iPhone, speed.y starts at 240 and loses 40 per second, so it drops below 15
            // after about 5.6 s and passes -15 at about 6.4 s, giving a burst of roughly 0.75 s
            // each side of the apex.
            IsInExplosionState = Math.Abs(_speed.y) < _explosionSpeedModule;

            // Once it falls 10% of the viewport below the bottom edge, a new random wait begins;
            // the emitter keeps its current config until the next reset.
            if (_cameraGUI.WorldToViewportPoint(this.gameObject.transform.position).y < -0.1)
            {
                _waitingForReset = true;
                _delay = Random.Range(2.0f, 10.0f);
            }
        }
    }

    private void SetStartConfig()
    {
        ParticleEmitter emitter = this.gameObject.GetComponent<ParticleEmitter>();
        ParticleAnimator animator = this.gameObject.GetComponent<ParticleAnimator>();
        emitter.maxSize = 10.0f;
        emitter.minSize = 2.0f;
        emitter.rndVelocity = new Vector3(10, 100, 0);
        emitter.rndAngularVelocity = 180;
        emitter.rndRotation = true;
        emitter.maxEnergy = 3.0f;
        emitter.minEnergy = 1.0f;
        emitter.maxEmission = 30;
        emitter.minEmission = 20;
        animator.sizeGrow = 0f;
        animator.force = new Vector3(0, -50, 0);
    }

    private void SetExplosionConfig()
    {
        ParticleEmitter emitter = this.gameObject.GetComponent<ParticleEmitter>();
        ParticleAnimator animator = this.gameObject.GetComponent<ParticleAnimator>();
        emitter.maxSize = 15.0f;
        emitter.minSize = 8.0f;
        emitter.rndVelocity = new Vector3(120, 120f, 0);
        emitter.rndAngularVelocity = 180;
        emitter.rndRotation = true;
        emitter.maxEnergy = 4.0f;
        emitter.minEnergy = 2.0f;
        emitter.maxEmission = 100;
        emitter.minEmission = 100;
        animator.sizeGrow = .25f;
        animator.force = new Vector3(0, -50, 0);
    }

    private void SetFadeConfig()
    {
        ParticleEmitter emitter = this.gameObject.GetComponent<ParticleEmitter>();
        ParticleAnimator animator = this.gameObject.GetComponent<ParticleAnimator>();
        emitter.maxSize = 10.0f;
        emitter.minSize = 2.0f;
        emitter.rndVelocity = new Vector3(20, 100, 0);
        emitter.rndAngularVelocity = 180;
        emitter.rndRotation = true;
        emitter.maxEnergy = 2.0f;
        emitter.minEnergy = 1.0f;
        emitter.maxEmission = 3;
        emitter.minEmission = 2;
        animator.sizeGrow = 0f;
        animator.force = new Vector3(0, -50, 0);
    }

    private void ResetEmitter()
    {
        // Sets the field directly, bypassing the setter, so only the start config below is
        // applied.
        _isInExplosionState = false;
        SetStartConfig();
        SetRandomPosition(false);
        _speed = _startSpeed;
        // Multiplies horizontal speed by a random factor between -0.5 and 0.5, e.g. 80 * 0.25 = 20
        // sideways.
        _speed.x *= (Random.Range(-100.0f, 100.0f) / 200.0f);
    }

    private void SetRandomPosition(bool isInit)
    {
        // Integer Random.Range excludes 70, so x lies between 0.15 and 0.84 of the viewport width.
        float randomX = 0.15f + Random.Range(0, 70) / 100.0f;
        // Depth 20 in front of the GUI camera; resets start at the bottom edge, Awake far below
        // it.
        this.gameObject.transform.position = _cameraGUI.ViewportToWorldPoint(new Vector3(randomX, isInit ? -0.7f : 0.0f, 20));
    }
}
