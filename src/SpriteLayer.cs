/// <summary>
/// Draw layer of a sprite; the int value is the layer passed to Sprite.SetDrawLayer.
/// </summary>
public enum SpriteLayer
{
    l17_Hud = 17,
    l21_MenuBackgrounds = 21,
    l22_MenuBackgrounds = 22,
    l30_MenuText = 30,
}
