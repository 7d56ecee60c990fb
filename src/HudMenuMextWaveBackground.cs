using UnityEngine;

/// <summary>
/// Pooled background strip built from a left piece, an optional stretched middle piece and a right
/// piece, laid out left to right under this container.
/// </summary>
public class HudMenuMextWaveBackground : ContainerComponent
{
    /// <summary>
    /// left part are crop on form for next wave period when colors around next wave
    /// </summary>
    public GameObject LeftPartPrefab;

    /// <summary>
    /// additional part are crop on form for next wave period when colors around next wave 
    /// when only one unit in wave
    /// </summary>
    public GameObject AdditionalPartPrefab;

    /// <summary>
    /// right part are crop on form for next wave period when colors around next wave
    /// </summary>
    public GameObject RightPartPrefab;
    
    private Container _leftPart;
    private Container _rightPart;
    private Container _additionalPart;

    /// <summary>
    /// width for additional part - need for mission tasks ladder
    /// </summary>
    public int AdditionalWidth
    {
        get; set;
    }

    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
        Vector3 localLeftPosition = Vector3.zero;
        Vector3 localRightPosition = Vector3.zero;
        Vector3 localAdditionalPosition = Vector3.zero;
        
        _leftPart = ObjectPool.Get(LeftPartPrefab);
        _rightPart = ObjectPool.Get(RightPartPrefab);
        
        // Without a middle piece the right piece sits edge to edge with the left: e.g. left 40 and
        // right 60 wide gives x = 20 + 30 = 50.
        if (AdditionalWidth == 0)
        {
            localRightPosition.x = _leftPart.ImageObject.spriteSizeOnscreen.x / 2 + _rightPart.ImageObject.spriteSizeOnscreen.x / 2;
        }
        else
        {
            // The right piece is pushed further right by the middle width; with left 40, right 60,
            // width 100 it lands at 150 and the middle centre at 20 + 50 = 70.
            localRightPosition.x = _leftPart.ImageObject.spriteSizeOnscreen.x / 2 + _rightPart.ImageObject.spriteSizeOnscreen.x / 2 + AdditionalWidth;
            localAdditionalPosition.x = _leftPart.ImageObject.spriteSizeOnscreen.x / 2 + AdditionalWidth / 2f;

            _additionalPart = ObjectPool.Get(AdditionalPartPrefab);
            _additionalPart.ImageObject.SetImageSize(new Vector2(AdditionalWidth, _additionalPart.ImageObject.spriteSizeOnscreen.y));
        }

        _leftPart.WakeUp(myTransform, localLeftPosition);
        _rightPart.WakeUp(myTransform, localRightPosition);

        // The middle piece is only placed when it was created; its x is never zero here once
        // AdditionalWidth is nonzero, so this test stands in for that.
        if (localAdditionalPosition != Vector3.zero)
        {
            _additionalPart.WakeUp(myTransform, localAdditionalPosition);
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        _leftPart.ReturnToPool();
        _rightPart.ReturnToPool();

        // The middle piece exists only when AdditionalWidth was nonzero at wake-up.
        if (_additionalPart != null)
        {
            _additionalPart.ReturnToPool();
        }

        _leftPart     = null;
        _additionalPart = null;
        _rightPart    = null;
    }
}
