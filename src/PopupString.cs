using UnityEngine;

/// <summary>
/// Floating text over the game field, such as the money earned for a kill: shown at the screen
/// point of a world position, it rises, fades out at the end of its life and returns to the pool.
/// </summary>
public class PopupString : ContainerComponent
{
    private const float LifeTime = 1.5f;
    private const float FadeTime = 0.5f;
    private const float RiseSpeed = 40f;

    private ToolkitTextComponent _text;
    private float _timeLeft;

    public override void Init_DontCallMeManually()
    {
        // The GUI layer makes the label keep its local place under this object.
        gameObject.layer = 8;
    }

    public void ShowMessage(string message, Vector3 position, Vector3 offset, Color color)
    {
        Vector3 viewportPoint = CameraGame.Get().WorldToViewportPoint(position);
        Vector3 guiPoint = CameraGUI.Get().ViewportToWorldPoint(viewportPoint) + offset;
        guiPoint.z = 0f;
        myTransform.position = guiPoint;

        if (_text != null)
        {
            _text.ReturnToPool();
        }
        _text = Strings.Create(message, myTransform, Vector3.zero, HorizontalAlign.Center, VerticalAlign.Center, FontType.Small, 1f);
        _text.Mesh.color = color;
        _text.DrawLayer = SpriteLayer.l17_Hud;
        _text.Commit();
        _timeLeft = LifeTime;
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (_text != null)
        {
            _text.ReturnToPool();
            _text = null;
        }
    }

    private void Update()
    {
        if (_text == null)
        {
            return;
        }
        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0f)
        {
            ReturnToPool();
            return;
        }
        myTransform.position += Vector3.up * RiseSpeed * Time.deltaTime;
        if (_timeLeft < FadeTime)
        {
            _text.SetAlpha(_timeLeft / FadeTime);
        }
    }
}
