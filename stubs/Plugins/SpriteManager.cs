// Stand-in for the SpriteManager library (the in-house copy behind Sprites.Get): sprite records
// with their UVs, colour, visibility and draw layer. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class Sprite
{
    internal Sprite(SpriteManager manager, GameObject client, Vector2 lowerLeftUV)
    {
        this.manager = manager;
        this.client = client;
        this.lowerLeftUV = lowerLeftUV;
        color = Color.white;
    }

    public SpriteManager manager { get; private set; }
    public GameObject client { get; private set; }
    public Vector2 lowerLeftUV { get; set; }
    public Color color { get; private set; }
    public bool hidden { get; set; }
    public int drawLayer___DoNotAccessExternally { get; private set; }

    public void SetSizeXY(float width, float height)
    {
    }

    public void SetColor(Color c)
    {
        color = c;
    }

    public void SetDrawLayer(int v)
    {
        drawLayer___DoNotAccessExternally = v;
    }

    /// <summary>Asks for the sprite to follow its client's transform; with no mesh there is nothing to update.</summary>
    public void RequestTransform()
    {
    }

    /// <summary>Empties the record: no client, hidden.</summary>
    public void Clear()
    {
        client = null;
        color = Color.white;
        hidden = true;
    }
}

public class SpriteManager : MonoBehaviour
{
    /// <summary>Size in pixels of the texture the sprites are cut from; the scene may set it.</summary>
    public int textureWidth = 1024;
    public int textureHeight = 1024;

    private readonly List<Sprite> sprites = new List<Sprite>();

    public Sprite AddSprite(GameObject client, float width, float height, int left, int bottom, int pixelWidth, int pixelHeight, bool billboarded)
    {
        var sprite = new Sprite(this, client, PixelCoordToUVCoord(left, bottom));
        sprites.Add(sprite);
        return sprite;
    }

    public void RemoveSprite(Sprite sprite)
    {
        sprites.Remove(sprite);
        sprite.Clear();
    }

    public Vector2 PixelCoordToUVCoord(int x, int y)
    {
        return new Vector2(x / (float)textureWidth, y / (float)textureHeight);
    }
}
