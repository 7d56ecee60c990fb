/*
 * Button that wipes one save slot: it deletes the slot's persisted data, resets its progress
 * percentage and raises PersistSlotCleared for listeners such as ButtonGameSlot, locking itself on
 * wake-up when the slot shows zero progress.
 */
using UnityEngine;

public class ButtonClearSlot : ButtonBase
{
    [SerializeField] private PersistSlot _slot = PersistSlot.Slot1;

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        if (GamePlay.GameProgress.GetPercentageForSlot(_slot) == 0)
        {
            // Can't clear non existing slot
            State = ButtonState.Locked;
        }
    }

    protected override void Action()
    {
        Persist.DeletePersistSlot(_slot);
        GamePlay.GameProgress.ClearPercentageForSlot(_slot);

        if (EventManager.PersistSlotCleared != null)
        {
            EventManager.PersistSlotCleared();
        }
    }

}
