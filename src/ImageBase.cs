using UnityEngine;

/// <summary>
/// Base of the sprite-drawn images (ImageObject, ImageBlock): size, colour, alpha and draw layer,
/// with a Fader and a Blinker to animate the alpha.
/// </summary>
public abstract class ImageBase : ContainerComponent, IBlinkable, IFadeable, IAlphaChangable
{
    public SpriteLayer ImageLayer;

    public abstract Blinker Blinker { get; }

    public abstract Fader Fader { get; }

    public abstract float CurrentAlpha { get; }

    public abstract float width { get; }

    public abstract float height { get; }

    public abstract void SetAlpha(float alpha);

    public abstract void SetColor(Color newColor);

    public abstract void SetImageSize(Vector2 imageSize);
}
