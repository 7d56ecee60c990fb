/*
 * Forwards a touch on this collider to the TowerController on its parent object, ignoring touches
 * while the time scale is near zero.
 */
using UnityEngine;

public class TowerCollider : MonoBehaviour, IColliderController {

    private TowerController _tower;

    private void Start() {
        // The tower is looked up once; if the parent has none, touches do nothing.
        _tower = transform.parent.GetComponent<TowerController>();
    }

    public virtual void OnTouchDown() {
        if (_tower != null && Time.timeScale > 0.01f )
        {
		    _tower.OnSelect();
        }
	}
	
    public virtual void OnTouchUp()
    {
    }

    public virtual void OnTouchDrag(TouchEventArgs eventArgs)
    { 
    }

	public virtual void OnTouchCancel()
    { 
    }
}
