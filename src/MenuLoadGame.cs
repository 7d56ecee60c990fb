/*
 * Fadeable load-game dialog that takes a title box and description box from the pool in Init,
 * places them under its transform at the configured positions on wake-up before the base wake-up
 * runs, and disables them on hibernate before the base hibernate.
 */
using UnityEngine;

public class MenuLoadGame : FadeableContainerComponent
{
    //
    // The Prefab objects you want to instantiate
    //
    public GameObject TitlePrefab;
    public GameObject DescriptionPrefab;
    //
    // The instantiated objects
    //
    private Container _titleBox;
    private Container _descriptionBox;
    //
    // The positions
    //
    public Vector2 TitlePosition;
    public Vector2 DescriptionPosition;
    public Vector2 OkButtonPosition;
    public Vector2 CancelButtonPosition;

    #region Inheritance
    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();
        // TitleBox
        if (TitlePrefab != null)
        {
            // Not parented here; the WakeUp(myTransform, position) calls attach the boxes to this
            // dialog.
            _titleBox = ObjectPool.Get(TitlePrefab);
        }

        // TextBox
        if (DescriptionPrefab != null)
        {
            _descriptionBox = ObjectPool.Get(DescriptionPrefab);
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (_titleBox != null)
        {
            _titleBox.Disable();
        }

        if (_descriptionBox != null)
        {
            _descriptionBox.Disable();
        }

        base.Hibernate_DontCallMeManually();
    }

    public override void WakeUp_DontCallMeManually()
    {
        // Set position and shape of the Title Box
        if (_titleBox != null)
        {
            // These null checks match Init, covering prefabs left unset in the inspector.
            _titleBox.WakeUp(myTransform, TitlePosition);
        }

        // Set position and shape of textbox
        if (_descriptionBox != null)
        {
            _descriptionBox.WakeUp(myTransform, DescriptionPosition);
        }

        base.WakeUp_DontCallMeManually();
    }
    #endregion
}
