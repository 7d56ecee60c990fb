namespace Simple2DImages
{
    /// <summary>
    /// Sprite atlases; Sprites.Get returns the manager of each.
    /// </summary>
    public enum SpriteMaterials
    {
        GUI_Sprites1,
    }
}
