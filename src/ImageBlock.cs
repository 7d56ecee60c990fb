/*
 * Draws a nine-slice image. It builds nine sprites from the nine texture rectangles in
 * ImageFrames, keeps the corners at their texture size, and stretches the edges and centre so the
 * whole fills the requested size. SetImageSize must run before WakeUp because it creates the
 * sprites; waking earlier only logs a message. WakeUp shows the sprites and creates the fader and
 * blinker, which Update ticks each frame. LateUpdate asks the visible sprites to refresh their
 * transforms only when the object has moved.
 */
using System.Linq;
using Simple2DImages;
using UnityEngine;

public sealed class ImageBlock : ImageBase
{
	//Patch 
	public SpriteMaterials TextureToUse = SpriteMaterials.GUI_Sprites1;
    /// <summary>
    /// Nine rectangles in pixel coordinates, ordered row by row from the top-left corner: 0 to 2
    /// form the top row, 3 to 5 the middle and 6 to 8 the bottom.
    /// </summary>
    public Rect[] ImageFrames = new Rect[9];
    /// <summary>
    /// Added to both dimensions in SetImageSize before rounding to even.
    /// </summary>
    public float sizeFix = 24;

    //Default
    private Sprite[] _spritesImage;
	private Vector3 _prevPosition;


	private Fader _fader = null;
    public override Fader Fader => _fader;


	private Blinker _blinker = null;
    public override Blinker Blinker => _blinker;

	public override float CurrentAlpha
	{
		get
		{
			var sprite = _spritesImage.FirstOrDefault();
			// An empty sprite array gives float.MinValue. The first sprite's alpha stands for the
			// whole image, because SetAlpha gives all nine the same value.
			return sprite != null ? sprite.color.a : float.MinValue;
		}
	}
	
	//Size
    private Vector2 _imageSize = Vector2.zero;
    public override float width => _imageSize.x;
    public override float height => _imageSize.y;
    
    
    public override void SetAlpha(float alpha)
    {
	    // Values outside 0 to 1 are clamped. The same alpha is then written to all nine sprites,
	    // and the rest of each colour is kept.
	    float newAlpha = Mathf.Clamp01(alpha);
	    
	    foreach (var sprite in _spritesImage)
	    {
		    Color color = sprite.color;
		    color.a = newAlpha;
		    sprite.SetColor(color);
	    }
    }

    public override void Init_DontCallMeManually()
    {
        
    }

    public override void WakeUp_DontCallMeManually()
    {
	    // The sprites exist only after SetImageSize, so waking earlier leaves the image hidden and
	    // without a fader or blinker.
	    if (_spritesImage == null)
	    {
		    Debug.Log("SetImageSize first!");
		    return;
	    }

	    _fader = new Fader(this);
	    _blinker = new Blinker(this);
	    foreach (var sprite in _spritesImage)
		    sprite.hidden = false;
    }

    public override void Hibernate_DontCallMeManually()
    {
		foreach (var sprite in _spritesImage)
			sprite.hidden = true;
    }


    private Sprite[] CreateImageSprites(System.Collections.Generic.IList<Rect> frameUVCoords)
    {
        var imagesSizes = CalculateImagesSizes();

        var sprites = new Sprite[frameUVCoords.Count];
        // Iterates over ImageFrames, which is the same array SetImageSize passes in as
        // frameUVCoords, so the two counts match.
        for (int i = 0; i < ImageFrames.Length; i++)
        {
            //	Новый объект - держак для картинки
            var frameHolder = new GameObject("ImageFrameHolder");
            // Each slice gets its own child object so it can be positioned separately inside the
            // block.
            frameHolder.transform.parent = myTransform;

            //	Создаем спрайт
            sprites[i] = Sprites.Get(TextureToUse).AddSprite(frameHolder, 													 
															imagesSizes[i].x, imagesSizes[i].y,
															(int) frameUVCoords[i].x, (int) frameUVCoords[i].y, (int) frameUVCoords[i].width, (int) frameUVCoords[i].height, 
															true);

            sprites[i].SetDrawLayer((int) ImageLayer);	
			// Slices start hidden and are shown only by WakeUp.
			sprites[i].hidden = true;
        }
		
        SetImagePartsLocalPosition(sprites, imagesSizes);

        return sprites;
    }

    private Vector2[] CalculateImagesSizes()
    {
        // Every slice starts at its texture size, and then the edges and centre are stretched. The
        // top edge is as wide as the image minus the two top corners, and the left edge is as tall
        // as the image minus the top-left and bottom-left corners. Example: an image 100 wide with
        // top corners 10 and 12 wide gives a top edge 78 wide. The centre takes that width and the
        // left edge's height, the right edge copies that height, and the bottom edge copies the
        // top width.
        var sizes = new Vector2[ImageFrames.Length];
        for (int i = 0; i < sizes.Length; i++)
        {
            sizes[i].x = ImageFrames[i].width;	 
            sizes[i].y = ImageFrames[i].height;
        }

        //	Fix sizes of frames{
        sizes[1].x = _imageSize.x - ImageFrames[0].width - ImageFrames[2].width;
        sizes[3].y = _imageSize.y - ImageFrames[0].height - ImageFrames[6].height;
        sizes[4] = new Vector2(sizes[1].x, sizes[3].y);
        sizes[5].y = sizes[3].y;
        sizes[7].x = sizes[1].x;
        //	}
        return sizes;
    }

    private void SetImagePartsLocalPosition(System.Collections.Generic.IList<Sprite> sprites, System.Collections.Generic.IList<Vector2> imageSizes)
    {
        // Horizontal offsets from the centre, using the widths of slices 0 and 2 for all three
        // rows. A left slice sits half the centre width plus half its own width to the left; a
        // centre 78 wide and a corner 10 wide give -44.
        float indX = (-imageSizes[4].x - imageSizes[0].x)/2.0f;
        float indXRight = (imageSizes[4].x + imageSizes[2].x)/2.0f;

        // Vertical centres. The top row sits half the top-left height below the top edge, and the
        // bottom row sits half the bottom-left height above the bottom edge. The middle row is
        // centred in the space between them.
        float indYUp = _imageSize.y/2.0f - imageSizes[0].y/2.0f;
        float indYMid = -_imageSize.y/2.0f + imageSizes[6].y + imageSizes[3].y/2.0f;
        float indYDown = -_imageSize.y/2.0f + imageSizes[6].y/2.0f;
		

        sprites[0].client.transform.localPosition = new Vector3(indX, indYUp, 0f);
        sprites[1].client.transform.localPosition = new Vector3(0f, indYUp, 0f);
        sprites[2].client.transform.localPosition = new Vector3(indXRight, indYUp, 0f);

        sprites[3].client.transform.localPosition = new Vector3(indX, indYMid, 0f);
        sprites[4].client.transform.localPosition = new Vector3(0f, indYMid, 0f);
        sprites[5].client.transform.localPosition = new Vector3(indXRight, indYMid, 0f);

        sprites[6].client.transform.localPosition = new Vector3(indX, indYDown, 0f);
        sprites[7].client.transform.localPosition = new Vector3(0f, indYDown, 0f);
        sprites[8].client.transform.localPosition = new Vector3(indXRight, indYDown, 0f);
    }


    private void Update()
    {
        if (_blinker != null)
        {
            _blinker.Update();
        }
        if (_fader != null)
        {
            _fader.Update();
        }
    }

    private void LateUpdate()
    {
        if (_spritesImage == null) return;
        // Skips the transform refresh while the object has not moved since the last refresh.
        if (myTransform.position == _prevPosition) return;
        foreach (var sprite in _spritesImage.Where(t => !t.hidden))
        {
            sprite.RequestTransform();
        }
        _prevPosition = myTransform.position;
    }
	
    /// <summary>
    /// Width and height of Image
    /// </summary>
    /// <param name="imageSize">Desired image size</param>
    public override void SetImageSize(Vector2 imageSize)
	{
		// Example: a request of 51 by 40 with sizeFix 24 gives 75 by 64, then 76 by 64 after
		// rounding odd values up.
		imageSize.x += sizeFix;
		imageSize.y += sizeFix;
		
		//	Because of blurry pixels problem, we must set even sizes of image
		// Round up if size is odd
		if (imageSize.x % 2!=0) imageSize.x += 1;
		if (imageSize.y % 2!=0) imageSize.y += 1;


        // The comparison happens after padding and rounding, so repeating the same request keeps
        // the existing sprites.
        if (_imageSize == imageSize) return;

        if (_spritesImage != null)
        {
            // The old slices are destroyed and removed from their manager before new ones are
            // built. The new slices start hidden, so a resize after WakeUp leaves the image hidden
            // until it is woken again.
            foreach (var sprite in this._spritesImage)
            {
                Destroy(sprite.client);
                sprite.manager.RemoveSprite(sprite);
                sprite.Clear();
            }
            _spritesImage = null;
        }
        this._imageSize = imageSize;
        _spritesImage = CreateImageSprites(ImageFrames);
    }

    public override void SetColor(Color newColor)
    {
	    
    }
}
