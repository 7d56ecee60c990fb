/*
 * Shows star progress as a pooled text box reading collected/maximum, e.g. "12/45", beside a
 * pooled star icon, each at its serialized offset. Hibernation returns both to the pool.
 */
using UnityEngine;

public class StarsLabelContent : FadeableContainerComponent
{
    [SerializeField]
    private GameObject _textBoxPrefab;
    [SerializeField]
    private GameObject _iconStarsPrefab;

    private Container _textBox;
    private Container _starsIcon;

    [SerializeField]
    private Vector2 _textBoxOffset = Vector2.zero;
    [SerializeField]
    private Vector2 _iconOffset = Vector2.zero;

    public override void WakeUp_DontCallMeManually()
    {
        if (_textBoxPrefab != null)
        {
            _textBox = ObjectPool.Get(_textBoxPrefab);
            // The text is built once per wake-up, so it shows the totals at that moment.
            string text = string.Format("{0}/{1}", GamePlay.GameProgress.GetTotalStars(), GamePlay.GameProgress.GetMaxStars());
            _textBox.TextBox.Text = text;
            _textBox.WakeUp(myTransform, _textBoxOffset);
        }

        if (_iconStarsPrefab != null)
        {
            _starsIcon = ObjectPool.Get(_iconStarsPrefab);
            _starsIcon.WakeUp(myTransform, _iconOffset);
        }

        // The base wake-up runs only after both children exist.
        base.WakeUp_DontCallMeManually();
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (_textBox != null)
        {
            _textBox.ReturnToPool();
            // Clearing the fields lets a later hibernate skip objects that were already returned.
            _textBox = null;
        }

        if (_starsIcon != null)
        {
            _starsIcon.ReturnToPool();
            _starsIcon = null;
        }
        base.Hibernate_DontCallMeManually();
    }
}
