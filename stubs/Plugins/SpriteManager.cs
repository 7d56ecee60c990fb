// Stand-in for the SpriteManager library (the in-house copy behind Sprites.Get): sprite records
// with their size, UVs, colour, visibility and draw layer. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class Sprite
{
    internal Sprite(SpriteManager manager, GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions)
    {
        this.manager = manager;
        this.client = client;
        this.lowerLeftUV = lowerLeftUV;
        this.uvDimensions = uvDimensions;
        color = Color.white;
        SetSizeXY(width, height);
    }

    public SpriteManager manager { get; private set; }
    public GameObject client { get; private set; }
    public float width { get; private set; }
    public float height { get; private set; }
    public Vector2 lowerLeftUV { get; set; }
    public Vector2 uvDimensions { get; private set; }
    public Color color { get; private set; }
    public bool hidden { get; set; }
    public int drawLayer___DoNotAccessExternally { get; private set; }

    public void SetSizeXY(float width, float height)
    {
        this.width = width;
        this.height = height;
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

    /// <summary>Empties the record: no client, no size, hidden.</summary>
    public void Clear()
    {
        client = null;
        width = height = 0f;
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
        var sprite = new Sprite(this, client, width, height, PixelCoordToUVCoord(left, bottom), PixelCoordToUVCoord(pixelWidth, pixelHeight));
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
