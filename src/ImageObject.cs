/*
 * Single-sprite image cut from one rectangle of a shared sprite texture. Init creates the sprite
 * hidden. WakeUp shows it and starts the fader and blinker that Update ticks, and Hibernate hides
 * it and drops them. Each LateUpdate can move the object to follow an anchor, projecting the
 * anchor through the game or GUI camera onto the GUI camera. The sprite is asked to refresh its
 * transform only after the position changes.
 */
using Simple2DImages;
using UnityEngine;

public class ImageObject : ImageBase
{
    //Settings
    public Rect UvCoordinates;
    public Transform anchor;
    public bool billboarded = true;
    /// <summary>
    /// Zero means use the size of UvCoordinates, which Init fills in.
    /// </summary>
    public Vector2 spriteSizeOnscreen = Vector2.zero;
    /// <summary>
    /// Added after projection, in GUI camera world units. worldAnchorOffset is added to the anchor
    /// before projection.
    /// </summary>
    public Vector3 anchorOffset = Vector2.zero;
    public Vector3 worldAnchorOffset = Vector3.zero;
    //Patch
	public SpriteMaterials TextureToUse = SpriteMaterials.GUI_Sprites1;
	//Default
    protected Sprite sprite;
    private Vector3 prevPosition;

	private Fader _fader = null;
    public override Fader Fader => _fader;


	private Blinker _blinker = null;
    public override Blinker Blinker => _blinker;
    public Color ImageColor = Color.white;

	public override float CurrentAlpha => sprite.color.a;
	
    //Size
    public override float width => spriteSizeOnscreen.x;
    public override float height => spriteSizeOnscreen.y;

    public bool Hidden
    {
        get { return sprite.hidden; }
        set { sprite.hidden = value; }
    }
    
    
    public override void SetAlpha(float alpha)
    {
	    float newAlpha = Mathf.Clamp01(alpha);

	    Color color = sprite.color;
	    color.a = newAlpha;
	    
	    sprite.SetColor(color);
    }

    public override void Init_DontCallMeManually()
    {
        if (spriteSizeOnscreen == Vector2.zero)
        {
            spriteSizeOnscreen = new Vector2(UvCoordinates.width, UvCoordinates.height);
        }

        sprite = Sprites.Get(TextureToUse).AddSprite(gameObject, spriteSizeOnscreen.x, spriteSizeOnscreen.y,
            (int)UvCoordinates.x, (int)UvCoordinates.y, (int)UvCoordinates.width, (int)UvCoordinates.height, billboarded);
        sprite.SetColor(ImageColor);
        sprite.SetDrawLayer((int)ImageLayer);
        // The sprite stays hidden until WakeUp.
        sprite.hidden = true;
        prevPosition = Vector3.zero;
    }
    
    public void SetSpriteParameters(float x, float y, float theWidth, float theHeight)
    {
	    UvCoordinates.x = x;
	    UvCoordinates.y = y;
	    UvCoordinates.width = theWidth;
	    UvCoordinates.height = theHeight;
		sprite.RequestTransform();
    }

    public override void WakeUp_DontCallMeManually()
    {
        sprite.hidden = false;
        // Recording the current position stops LateUpdate from refreshing the transform on the
        // first frame unless the object has moved.
        prevPosition = myTransform.position;
		
        _fader = new Fader(this);
        _blinker = new Blinker(this);
    }

	public override void Hibernate_DontCallMeManually()
    {
        _fader = null;
        _blinker = null;

        sprite.hidden = true;
    }

    protected virtual void Update()
    {
        if (_fader != null)
        {
            _fader.Update();
        }
        if (_blinker != null)
        {
            _blinker.Update();
        }
    }

    protected virtual void LateUpdate()
    {
        if (anchor != null)
        {
            Camera cam;
            // Anchors on layers 8 and 9 are projected through the GUI camera, and all others
            // through the game camera. Either way, the GUI camera converts the viewport point back
            // to world space, so the image lands over the anchor in the GUI view.
            if (anchor.gameObject.layer == 9 || anchor.gameObject.layer == 8) //to GUI 
            {
                cam = CameraGUI.Get();
            }
            else
            {
                cam = CameraGame.Get();
            }
            
            if (cam != null)
            {
                var newPos = cam.WorldToViewportPoint(anchor.position + worldAnchorOffset);
                newPos = CameraGUI.Get().ViewportToWorldPoint(newPos);

                newPos += anchorOffset;
                myTransform.position = newPos;
            }
        }
        
        // The empty catch swallows any exception here, for example the one raised when Init has
        // not yet created the sprite.
        try
        {
            if (myTransform.position != prevPosition)
            {
                sprite.RequestTransform();
                prevPosition = myTransform.position;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Width and height of Image
    /// </summary>
    /// <param name="imageSize">Desired image size</param>
    public override void SetImageSize(Vector2 imageSize)
    {
        // Unlike ImageBlock, the size is used as given, with no padding or rounding.
        spriteSizeOnscreen = imageSize;
        sprite.SetSizeXY(imageSize.x, imageSize.y);
        sprite.RequestTransform();
    }

    public override void SetColor(Color newColor)
    {
	    sprite.SetColor(newColor);
    }

    public void RequestTransform()
    {
	    sprite.RequestTransform();
    }
}
