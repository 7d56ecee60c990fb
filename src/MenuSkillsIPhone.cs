/*
 * Shows the skills menu content on screen. On show it takes the content from the pool, places it
 * at (695, 525), scales the menu by _scale and fades the content in. On hide it fades the content
 * out over one second and returns it to the pool after the same delay. Escape while MenuSkills is
 * active goes back to missions or planets according to MenuSkills.Preceeder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuSkillsIPhone : MenuBase
{
	[SerializeField]
	private GameObject			_menuSkillsContentPrefab;
	private Container			_menuSkillsContent;

	[SerializeField]
	private float				_contentFadeTime = 2f;

    [SerializeField]
    private float               _scale = 0.77f;

	protected override void OnMenuShow()
	{
		base.OnMenuShow();

		_menuSkillsContent = ObjectPool.Get(_menuSkillsContentPrefab);
		_menuSkillsContent.WakeUp(myTransform, new Vector3(695, 525));
		FadeableContainerComponent fadeableContainerComponent = _menuSkillsContent.myGameObject.GetComponent<FadeableContainerComponent>();

        myTransform.localScale = Vector3.one * _scale;
        Const.ScaleChildren(1.0f, myTransform, myTransform);

        // Snaps to fully transparent first, so the fade-in over _contentFadeTime always starts
        // from 0.
        fadeableContainerComponent.Fade(0, 0);
		fadeableContainerComponent.Fade(1, _contentFadeTime);
	}

	protected override void OnMenuHide()
	{
		FadeableContainerComponent fadeableContainerComponent = _menuSkillsContent.myGameObject.GetComponent<FadeableContainerComponent>();
		fadeableContainerComponent.Fade(0, 1);
		// The delay matches the one-second fade-out above.
		StartCoroutine(Hide(1));
		
		base.OnMenuHide();
	}

	private IEnumerator Hide(float delay)
	{
		// The content being hidden is handed back, not the one of a show within the delay.
		Container content = _menuSkillsContent;
		yield return new WaitForSeconds(delay);

		content.ReturnToPool();
		if (_menuSkillsContent == content)
		{
			_menuSkillsContent = null;
		}
	}

	public override void Command(Hashtable args)
	{
	}

	private void Update()
	{
		if (myGUI.IsActiveMenu("MenuSkills") && Input.GetKeyDown(KeyCode.Escape))
		{
			myGUI.HideMenu("MenuSkills");
	
			if (MenuSkills.Preceeder == MenuSkillsPreceeder.Mission || MenuSkills.Preceeder == MenuSkillsPreceeder.Nothing)
			{
				myGUI.ShowMenu("MenuMissions");
			}
			else
			{
				myGUI.ShowMenu("MenuPlanets");
			}
		}
	}
}
