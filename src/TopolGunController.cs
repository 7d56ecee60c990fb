/*
 * Extends the tower gun so that each shot plays a reload animation on the parent object. On
 * wake-up it places a pooled reload dummy under the tower's parent transform at a set offset.
 */
using UnityEngine;

public class TopolGunController : TowerGunController {
    [SerializeField] private GameObject _reloadDummyPrefab;
    private Container _reloadDummy;
    [SerializeField] private Vector3 _reloadTargetOffset = Vector3.up;
    public override void WakeUp_DontCallMeManually() {
        base.WakeUp_DontCallMeManually();
        if(_reloadDummyPrefab != null) {
            _reloadDummy = ObjectPool.Get(_reloadDummyPrefab);
            _reloadDummy.WakeUp(myTransform.parent, _reloadTargetOffset);
        }
    }

    protected override void shoot() {
        base.shoot();
        
        StartReloadAnimation();
    }

    private void StartReloadAnimation() {
        Animation anim = parentContainer.myGameObject.GetComponent<Animation>();
        // The clip starts only if it exists and no animation is playing, so shots fired during a
        // reload do not restart it.
        if(anim != null && !anim.isPlaying && anim["ExplosiveT3Reload"] != null) {
            anim.Play("ExplosiveT3Reload");
        }
    }
}
