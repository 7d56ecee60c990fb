/*
 * Save-slot selector button: its text shows the slot number and progress percentage, is refreshed
 * whenever a slot is cleared, and stays locked for the active slot. Pressing it switches to this
 * slot, stores and loads it, then reloads the menu level.
 */
using UnityEngine;

public class ButtonGameSlot : ButtonBase
{
    public PersistSlot SlotType;

    protected override void PostWakeUp()
    {
        base.PostWakeUp();

        EventManager.PersistSlotCleared += UpdateSlotInfo;

        UpdateSlotInfo();

        if (GamePlay.Slot == SlotType)
        {
            State = ButtonState.Locked;
        }
    }

    private void UpdateSlotInfo()
    {
        FormatStringParameters.Clear();
        FormatStringParameters.Add((int)SlotType);
        FormatStringParameters.Add(GamePlay.GameProgress.GetPercentageForSlot(SlotType));
        UpdateFormattedText();
    }

    public override void Hibernate_DontCallMeManually()
    {
        EventManager.PersistSlotCleared -= UpdateSlotInfo;
    }

    protected override void Action()
    {
        GamePlay.Slot = SlotType;
        PlayerPrefs.SetInt(SavedParam.Slot.ToString(), (int)SlotType);
        // The key was just written, so this loads SlotType; the Slot1 default cannot apply here.
        Persist.LoadActualPersistSlot((PersistSlot)PlayerPrefs.GetInt(SavedParam.Slot.ToString(), (int)PersistSlot.Slot1));
        Main.LoadMenuLevel();
        GlobalStats.Log(FlurryEvents.MenuOptions_SelectSlot, new[] { "Slot", SlotType.ToString() });
    }
}
