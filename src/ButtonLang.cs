/*
 * Selects one language. The button is locked while that language is already current; pressing it
 * stores the language, saves, and reloads the MainMenu scene.
 */
using System;

public class ButtonLang : ButtonBase
{
    [UnityEngine.SerializeField]
    private Lang _language = Lang.En;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        if (Strings.Language == _language)
            State = ButtonState.Locked;
    }

	protected override void Action()
	{
        Strings.Language = _language;
        Persist.SetValue<string>(SavedParam.Lang, Strings.Language.ToString());
        // The handlers write the language again just before saving, and they load MainMenu once
        // the save has finished.
        EventManager.onBeforeSave += () => { Persist.SetValue(SavedParam.Lang, Strings.Language.ToString()); } ;
        EventManager.onAfterSave += () => { Main.LoadLevel("MainMenu"); };
        Persist.Save(false);
    }
}
