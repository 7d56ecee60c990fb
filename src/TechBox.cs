/*
 * A pooled pickup that bobs up and down and adds to GamePlay.Tech. Touching it grants the full
 * amount; letting its lifetime run out grants half. Either path returns it to the pool.
 */
using System.Globalization;

using UnityEngine;

public class TechBox : ContainerComponent, IColliderController
{
	private float _activeTime = 0.0f;
	private float _baseY = 0.0f;
	private float _lifeTimer = 0.0f;
	private float _lifetime = 10.0f;
	
	private int _amount = 1;
	
	public override void Init_DontCallMeManually()
	{
		gameObject.AddComponent<BoxCollider>();

		(GetComponent<Collider>() as BoxCollider).center = Vector3.zero;
		(GetComponent<Collider>() as BoxCollider).size = new Vector3(1.5f, 1.5f, 1.5f);
	}
	
    /// <summary>
    /// Resets per-use state because pooled instances are reused. The amount falls back to 1 here,
    /// so setAmount only takes effect if it is called after wake-up.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
	{
		_activeTime = 0.0f;
		_baseY = myTransform.position.y;
		
		_amount = 1;
		_lifeTimer = 0f;
		_lifetime = GameSettings.settings.system.tech_lifetime;
	}
	
    public override void Hibernate_DontCallMeManually()
    {
    }
	
	/// <summary>
	/// Touches are ignored while the build menu is hidden or waiting for turret approval. Otherwise
	/// the touch is flagged as handled before the tech is granted.
	/// </summary>
	public void OnTouchDown() {
        MenuBuildTurret menu = myGUI.GetMenuInstance("MenuBuildTurret").Menu as MenuBuildTurret;
        if(menu != null) {
            if(menu.State == MenuState.Hidden || menu.State == MenuState.TurretApprove) {
                return;
            }
        }
		if(Time.timeScale <= 0.0f) { // Игра на паузе
			return;
		}
        HPColliderHolder.ActionHandled = true;
		achiveTech(_amount);
		ReturnToPool();
	}
	
	public void OnTouchUp() { }

	public void OnTouchDrag(TouchEventArgs eventArgs) { }

	public void OnTouchCancel() { }
	
	private void achiveTech(int theAmounth)
	{
		// Below a time scale of 0.05 no tech is added and no popup appears, but callers still
		// return the box to the pool.
		if (Time.timeScale > 0.05f)
        {
            GamePlay.Tech += theAmounth;
		
            myGUI.HUD.ShowPopupStringMessage("物资" + theAmounth.ToString(CultureInfo.InvariantCulture), myTransform.position, Const.blue);
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		_activeTime += Time.deltaTime;
		
		// Sine bob around the wake-up height, with an amplitude of 0.1.
		float newY = _baseY + Mathf.Sin(_activeTime) / 10f;
		myTransform.position = new Vector3(myTransform.position.x, newY, myTransform.position.z);
		
		_lifeTimer += Time.deltaTime;
		if (_lifeTimer >= _lifetime)
		{
			// Expiry grants half the amount, truncated to an integer: 5 gives 2 and 1 gives 0.
			achiveTech((int)(_amount * 0.5f));
			ReturnToPool();
		}
	}
	
	/// <summary>
	/// Установить количество получаемых технологий
	/// </summary>
	public void setAmount(int theAmounth)
	{
		_amount = theAmounth;
	}
}
