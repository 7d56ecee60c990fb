/*
 * Sprite image that switches between frames laid side by side in the texture. Init records the
 * lower-left coordinate of each frame, and WakeUp shows the default frame. LateUpdate moves to the
 * next or a random frame each time the interval elapses, then lets the base class follow the
 * anchor.
 */
using UnityEngine;

public sealed class ImageObjectAnimated : ImageObject
{

	// задают параметры анимации в UV координатах
	// можно задать каждый изображение в виде отдельного параметра UV
	// но проще (и функциональней) описать один кадр
	// и указать их количество
	public int FramesCount;
    /// <summary>
    /// Seconds of real time between frame changes. Zero or less turns the animation off.
    /// </summary>
    public float FramesChangeInterval;
    public int DefaultFrame;
    public bool RandomizeFrameSequence = true;
	
	private Vector2[] FramesUV;		// список текстурных координат кадров анимации
   
    private int curFrame;			
    private float AnimationTimer;
    private float timestamp;

	

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();

        FramesUV = new Vector2[FramesCount];
		
		
        // Frames start at the UvCoordinates corner and step right by its width. For example, x
        // 100, width 32 and three frames give x values of 100, 132 and 164 at the same y.
        int x = (int)UvCoordinates.x;
        int y = (int)UvCoordinates.y;
 
		
		// список координат в порядке слева - направо 		
        for (int i = 0; i < FramesCount; i++)
        {
            FramesUV[i] = sprite.manager.PixelCoordToUVCoord(x, y);
            x += (int)UvCoordinates.width;		
        }
    }

    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        timestamp = Time.realtimeSinceStartup;
        SetFrame(DefaultFrame);
    }

    protected override void LateUpdate()
    {
        if (FramesChangeInterval > 0)
        {
            // Counts down by the real time since the last LateUpdate, so it runs independently of
            // Time.timeScale.
            AnimationTimer -= Time.realtimeSinceStartup - timestamp;
            timestamp = Time.realtimeSinceStartup;

            if (AnimationTimer < 0)
            {
                SetNextFrame();
                AnimationTimer = FramesChangeInterval;
            }
        }

        base.LateUpdate();
    }

    private void SetNextFrame()
    {
        if (RandomizeFrameSequence)
        {
            // Random.Range with int bounds excludes the upper bound. It picks 0 to FramesCount
            // minus 1 and may repeat the current frame.
            curFrame = Random.Range(0, FramesCount);
        }
        else
        {
            curFrame++;

            if (curFrame >= FramesCount)
            {
                curFrame = 0;
            }
        }

        if (sprite != null && FramesUV != null && curFrame < FramesUV.Length)
            sprite.lowerLeftUV = FramesUV[curFrame];
    }

    public void SetFrame(int frame)
	{
		// Out-of-range frames are ignored, and the current frame is kept.
		if (frame >= 0 && frame < FramesCount)
		{
			curFrame = frame;
			sprite.lowerLeftUV = FramesUV[curFrame];
		}
	}
}
