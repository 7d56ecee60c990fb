/*
 * Runs a bomb skill that kills every live non-player unit. It spends a stored free charge if one
 * is left, and otherwise Const.ConsumeDiamond diamonds. When diamonds run short it opens the
 * diamond shop instead. Update places the skill labels once, animates the blink image and shows
 * how many free charges remain.
 */
using System;
using UnityEngine;
using System.Linq;
public sealed class BuildMenuButtonBomb : BlinkingButton
{
	public GameObject explosion;
	public GameObject explosion1;
	public GameObject showdiamond;
	private Container _label;
	public TextBox BombNumber;
	public GameObject skillname;
	public GameObject iconbackground;
	
	public bool ifshow=true;
	protected override void Action()
	{	
		bool consume = true;
		int diamonds=0;
		if (GamePlay.IsPaused()) {
			return;
		}
		// Free charges in PlayerPrefs are spent before diamonds; consume is false when one is
		// used, so no diamonds are taken below.
		int freeCharges = PlayerPrefs.GetInt(Const.BombTimes);
		if (freeCharges > 0) {
			freeCharges--;
			consume = false;
			PlayerPrefs.SetInt(Const.BombTimes, freeCharges);
		} else {
		diamonds = PlayerPrefs.GetInt(Const.Diamonds);
			if (diamonds < Const.ConsumeDiamond) {
				PlayerPrefs.SetInt(Const.gameshop,Const.SkillsDiamond);
					GamePlay.SwitchBillingPause();
				myGUI.ShowMenu("MenuDiamondShop");
				return;
			}
		}
		
		// The visual explosion is skipped when its prefab or the camera's explosion point is
		// missing, but the charge or diamonds are spent either way.
		if (explosion != null && CameraGame.GetExplation() != null) {
			var explosionEffect = ObjectPool.Get(explosion);

			var explosionPosition = CameraGame.GetExplation().position;

			explosionPosition.y -= 15.0f;

			explosionEffect.WakeUp(explosionPosition);
			SoundManager.instance.fx.Play(SoundTrack.large_explosion);
   		}
		if (consume) {
			diamonds -= Const.ConsumeDiamond;
			PlayerPrefs.SetInt(Const.Diamonds, diamonds);
		}
		
		// The scan runs from the end of the list, and after each kill i is reset to Count, so the
		// next pass starts again from the current end and the index stays valid if the damage
		// shrinks the list.
		int count = UnitController.unitList.Count - 1;
		for (int i = count; i >= 0; i--)
		{
			if (i > UnitController.unitList.Count) {
				continue;
			}
			var unit = UnitController.unitList[i];
			if (unit == null || unit.HP == null || !unit.alive) {
				continue;
			}

			if (unit.FriendlyStatus == FriendlyStatuses.Player) {
				continue;
			}
			
			var unitExplosion = ObjectPool.Get(explosion1);
			
			unit.HP.receiveDamage(CastableEffectType.KineticDamage, 1000000f);
			i=UnitController.unitList.Count;
			
		}
   }
	
   private void Update()
   {
		
		// Runs once: the name label and then the price label are placed, and _label keeps the last
		// one placed, which the charge display below moves.
		if (ifshow)
		{
			ifshow=false;
			if(skillname!=null)
			{
				_label = ObjectPool.Get(skillname);
				
				_label.Image.SetImageSize(new Vector2(70, 40));
			
				_label.WakeUp(myTransform,new Vector3(0,55,0));
   			}
			if(showdiamond!=null)
			{
				_label = ObjectPool.Get(showdiamond);
				
				_label.Image.SetImageSize(new Vector2(15, 10));
			
				_label.WakeUp(myTransform,new Vector3(30,-45,0));
   			}
		}
		// speed is always 1 here, so the blink image turns one degree per frame while its local z
		// alternates between 5 and 5.1.
		if (_blink != null){
			float speed = 0.0f;
			speed++;
			_blink.ImageObject.transform.Rotate(new Vector3(0, 0, speed));
			
			if(_blink.ImageObject.transform.localPosition==new Vector3(0,0,5))
			{
			_blink.ImageObject.transform.localPosition=new Vector3(0,0,5.1f);
			}
			else{
			_blink.ImageObject.transform.localPosition=new Vector3(0,0,5);
			}
		}
		
		if (BombNumber != null)
		{
			BombNumber.Text = PlayerPrefs.GetInt(Const.BombTimes).ToString();
			if (PlayerPrefs.GetInt(Const.BombTimes)==0)
			{
				BombNumber.Text = string.Empty;
				// With no free charges left the price label returns beside the button; otherwise
				// it is pushed to x = 1000000, off screen.
				_label.ImageObject.transform.localPosition=new Vector3(30,-45,0);
			}
			else
			{
                _label.ImageObject.transform.localPosition=new Vector3(1000000,-45,0);
			}
			BombNumber.UpdateText();
		}
	}
}
