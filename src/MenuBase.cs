/*
 * Base for slide-in menus. On Init it anchors its start and onscreen positions to a screen point,
 * spawns its button prefabs from the pool and, when it hides on focus loss, adds a box collider
 * sized to its active zone. WakeUp brings in a pooled background, registers the menu as blocking
 * if flagged, runs PostWakeUp and parks the menu at InitialPosition. Show and Hide move it between
 * the two positions and keep a static list of shown blocking menus. ProcessTouch and the OnTouch
 * callbacks together decide whether a touch landed outside the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public abstract class MenuBase : ContainerComponent, IColliderController
{
	/// <summary>
	/// Screen point that SetMenuPosition adds to InitialPosition and FinalOnscreenPosition, so both
	/// are set as offsets from it.
	/// </summary>
	public enum Axis
	{
		TopLeft,
		
		TopCenter,
		TopRight,
		
		BottomLeft,
		BottomCenter,
		BottomRight,
		
		LeftCenter,
		RightCenter,
		
		MiddleCenter,
	}
	
			protected	bool				isRealTouch;

    public	GameObject			Background;
    private	Container			_background;
    
	public	GameObject[]		buttonsPrefabs;
	protected	Container[]			buttons;
		
	public		bool				animateAppear			= false;
    
    public		Vector2				backgroundWindowSize	= Vector2.zero;
    public		Vector2				backgroundOffset		= Vector2.zero;
    public		Vector2				activeZoneSize			= Vector2.zero;
    public		float				slideTime				= 0.4f;

    public		Axis				AxisOrigin				= Axis.TopCenter;
    private		Vector3				AxisAdjustVector		= Vector3.zero;
    
    public		bool				IsBlockingMenu			= false;
    /// <summary>
    /// Prefab names registered as blocking, and on the next line the ones currently shown, kept in
    /// show order; both lists are static and shared by every menu.
    /// </summary>
    private	static List<string>	_blockingMenus	= new List<string>(8);
    private	static List<string>	_activeBlockingMenus = new List<string>(8);
    
    public static bool IsAnyBlockingMenuActive { get { return _activeBlockingMenus.Count > 0; } }
    /// <summary>
    /// The last name added, which is the most recently shown blocking menu; null when none is
    /// shown.
    /// </summary>
    public static string HighestBlockingMenuName { get { return _activeBlockingMenus.LastOrDefault(); } }
    
    /// <summary>
    /// Registers the name if new and marks it shown; calling it again for a shown name adds a
    /// second entry, and List.Remove in RemoveBlockingMenu drops only one entry per call.
    /// </summary>
    public static void SetBlockingMenu(string name)
    {
    	if (!_blockingMenus.Contains(name))
    		_blockingMenus.Add(name);
    	
    	_activeBlockingMenus.Add(name);
    }
    
    public static void RemoveBlockingMenu(string name)
    {
    	if (_activeBlockingMenus.Contains(name))
    		_activeBlockingMenus.Remove(name);
    }
    
    public	bool				hideOnFocusLoss			= true;
    private	bool				focusLost				= true;
    public		Vector3				InitialPosition;
    public		Vector3				FinalOnscreenPosition;
    
    public	bool				iFreeAdaptor			= true;
    protected		bool				isActive;
    
    public abstract void Command(Hashtable args);
    
    public	bool		IsActive
    {
    	get
    	{
    		return isActive;
    	}
    	set
    	{
    		isActive = value;
    	}
    }
    
    public	override void	Init_DontCallMeManually()
    {
    	gameObject.layer = 8;
    	
    	myTransform.parent = myGUI.MyTransform;
    	
    	SetMenuPosition();
    	CreateButtons();
    	
    	// With no explicit active zone the window size is used, e.g. backgroundWindowSize
    	// (600,400) gives a 600 by 400 collider centered on the menu with zero depth.
    	if (activeZoneSize==Vector2.zero && backgroundWindowSize!=Vector2.zero)
    		activeZoneSize = backgroundWindowSize;
    	
    	if (hideOnFocusLoss && activeZoneSize!=Vector2.zero)
    	{
    		if (activeZoneSize == Vector2.zero)
    		{
    			Debug.Log("Menu is supposed to track focus loss, but menu window size is not specified, set activeZoneSize or provide background ImageObject");
    		}
    		gameObject.AddComponent<BoxCollider>();
    		
    		((BoxCollider)GetComponent<Collider>()).center = Vector3.zero;
    		((BoxCollider)GetComponent<Collider>()).size = new Vector3(activeZoneSize.x, activeZoneSize.y, 0f);
    	}
    	
        PostInit();
    }
    
    protected virtual void	PostInit()
    {
    }

    /// <summary>
    /// Buttons keep their prefab's index, so a null prefab leaves a null slot that Hibernate skips;
    /// each button is parented to the menu and told its parent menu.
    /// </summary>
    private	void CreateButtons()
    {
    	if (buttonsPrefabs.Length == 0)
    	{
    		return;
    	}
    	
		buttons = new Container[ buttonsPrefabs.Length ];
    	
    	for (int i = 0; i < buttonsPrefabs.Length; ++i)
    	{
    		if	(buttonsPrefabs[i] == null)
    			{continue;}
    		
    		buttons[i] = ObjectPool.Get(buttonsPrefabs[i]);
			buttons[ i ].myTransform.parent = myTransform;
			buttons[ i ].Button.SetParentMenu(this);
    	}
    }
    
    /// <summary>
    /// Picks the point for AxisOrigin, e.g. TopCenter gives (ScreenWidth / 2, ScreenHeight, 0), and
    /// adds it to both positions; because it adds rather than assigns, a second call would shift
    /// them again.
    /// </summary>
    private	void SetMenuPosition()
    {
    	switch (AxisOrigin)
    	{
	    	case Axis.TopLeft:
	    		AxisAdjustVector = new Vector3(0, Const.ScreenHeight, 0);
    			break;
    		case Axis.TopCenter:
    			AxisAdjustVector = new Vector3(Const.ScreenWidth / 2, Const.ScreenHeight, 0);
    			break;
    		case Axis.TopRight:
    			AxisAdjustVector = new Vector3(Const.ScreenWidth, Const.ScreenHeight, 0);
    			break;
    			
    		case Axis.LeftCenter:
    			AxisAdjustVector = new Vector3(0, Const.ScreenHeight / 2, 0);
    			break;
    		case Axis.RightCenter:
    			AxisAdjustVector = new Vector3(Const.ScreenWidth, Const.ScreenHeight / 2, 0);
    			break;
    			
    		case Axis.BottomLeft:
    			AxisAdjustVector = new Vector3(0, 0, 0);
    			break;
    		case Axis.BottomCenter:
    			AxisAdjustVector = new Vector3(Const.ScreenWidth / 2, 0, 0);
    			break;
    		case Axis.BottomRight:
    			AxisAdjustVector = new Vector3(Const.ScreenWidth, 0, 0);
    			break;
    			
    		case Axis.MiddleCenter:
    			AxisAdjustVector = new Vector3(Const.ScreenWidth * 0.5f, Const.ScreenHeight * 0.5f, 0);
    			break;
    	}
    	InitialPosition += AxisAdjustVector;
    	FinalOnscreenPosition += AxisAdjustVector;
    }
    
    public	override void	WakeUp_DontCallMeManually()
    {
    	if (this.Background != null)
    	{
    		_background = ObjectPool.Get(this.Background);
    		
    		if (_background != null)
    		{
    			// Scale is reset to 1 before the small-screen check so a 0.8 scale set on a pooled
    			// instance earlier does not stay.
    			_background.transform.localScale = Vector3.one * 1f;
    			Const.ScaleChildren(1f, _background.transform, _background.transform);
    			
    			if (Screen.width <= 480)
    			{
    				if (Background.gameObject.name == "ShopMenuBackGround" || Background.gameObject.name == "MenuBackGround")
    				{
    					_background.transform.localScale = Vector3.one * 0.8f;
   						Const.ScaleChildren(0.8f, _background.transform, _background.transform);
	    			}
    			}
    		}
    		
	   		if (_background.Image!=null)
	   		{
		    	// A zero backgroundWindowSize is filled from the image size; a set size is pushed
		    	// onto the image instead.
		    	if (backgroundWindowSize == Vector2.zero)
	    		{
		    		backgroundWindowSize = new Vector2(_background.Image.width, _background.Image.height);
	    		}
	    		else
	    		{
	    			_background.Image.SetImageSize(backgroundWindowSize);
	    		}
	    	}
	    	
	    	if (Screen.width <= 480)
	    	{
	    		if (Background.gameObject.name == "ShopMenuBackGround" || Background.gameObject.name == "MenuBackGround")
	    		{
	    			// The 85-unit left shift applies only to this WakeUp call and is undone right
	    			// after, so backgroundOffset keeps its configured value for the next wake-up.
	    			backgroundOffset.x -= 85;
	    			_background.WakeUp(myTransform, backgroundOffset);
	    			backgroundOffset.x += 85;
	    		}
	    		else
	    		{
	    			_background.WakeUp(myTransform, backgroundOffset);
	    		}
	    	}
	    	else
	    	{
	    		_background.WakeUp(myTransform, backgroundOffset);
	    	}
    	}
    	
    	// Blocking status is keyed by the parent container's prefab name, the same key Show and
    	// Hide use.
    	if (IsBlockingMenu && !_blockingMenus.Contains(parentContainer.Prefab.name))
    	{
    		Debug.Log("Added to blockers: " + parentContainer.Prefab.name);
    		_blockingMenus.Add(parentContainer.Prefab.name);
    	}
    	
    	PostWakeUp();
    	
    	myTransform.position = InitialPosition;
    }
    
    protected virtual void	PostWakeUp()
    {
    }
    
    /// <summary>
    /// Marks the menu shown in the blocking list only if its prefab name was registered, then
    /// starts the show movement.
    /// </summary>
    public	void Show()
    {
    	if (_blockingMenus.Contains(parentContainer.Prefab.name))
    		_activeBlockingMenus.Add(parentContainer.Prefab.name);
    	
    	PlayShowAnimation();
    	IsActive = true;
    	OnMenuShow();
    }
    
    public	void Hide()
    {
    	// The menu leaves the blocking list before the hide movement starts; the container itself
    	// is disabled only in HideAnimationFinished.
    	if (_blockingMenus.Contains(parentContainer.Prefab.name) && _activeBlockingMenus.Contains(parentContainer.Prefab.name))
    		_activeBlockingMenus.Remove(parentContainer.Prefab.name);
    	
    	PlayHideAnimation();
    	IsActive = false;
    	OnMenuHide();
    }
    
	/// <summary>
	/// Returns the background to the pool and disables each spawned button; the buttons array is
	/// kept.
	/// </summary>
	public	override void	Hibernate_DontCallMeManually()
	{
    	if (_background!=null)
    	{
    		_background.ReturnToPool();
    		_background = null;
    	}
    	
    	if (buttons!=null)
    	{
    		for (int i = 0; i < buttons.Length; ++i)
    		{
    			if	(buttons[i] == null)
    				{continue;}
    			
    			buttons[i].Disable();
    		}
    	}
    	
    	PostHibernate();
	}
	
	protected virtual void	PostHibernate()
	{
	}
	
	protected virtual void OnMenuHide()
	{}
	
	protected virtual void OnMenuShow()
	{}
	
	public virtual	void	ProcessTouch(Vector2 pos, TouchPhase phase)
	{
		// focusLost is set back to true after every phase, and only an OnTouch callback between
		// two ProcessTouch calls clears it; so an Ended phase with no such callback since the
		// previous phase counts as a touch outside the menu.
		switch (phase)
		{
			case TouchPhase.Ended:
				if (focusLost)
				{
    				processFocusLoss();
    			}
				break;
			case TouchPhase.Moved:
				isRealTouch = true;
				break;
			case TouchPhase.Began:
				isRealTouch = false;
				break;
		}
		focusLost = true;
	}
	
    public	bool	isAdaptor
    {
  		get
  		{
   			return iFreeAdaptor;
  		}
   		set
  		{
   			if	(iFreeAdaptor == value)
   				{return;}
   			iFreeAdaptor	= value;
   		}
    }
    
    public	bool	FocusLost
    {
        get
        {
            return focusLost;
        }
        set
        {
 			if	(focusLost == value)
 				{return;}
            focusLost = value;
        }
    }
    
    /// <summary>
    /// Only plays the hide movement; unlike Hide, IsActive and the blocking list are left as they
    /// are.
    /// </summary>
    protected virtual void processFocusLoss()
    {
    	if (hideOnFocusLoss)
    	{
    		PlayHideAnimation();
    	}
    }
    
    public void OnTouchUp()
    {
    	FocusLost = false;
    }
    public void OnTouchCancel()
    {
    	FocusLost = false;
    }
    public void OnTouchDown()
    {
    	FocusLost = false;
    }
    public void OnTouchDrag(TouchEventArgs eventArgs)
	{
    	FocusLost = false;
    }
	
	#region animation
	
	/// <summary>
	/// Does nothing when already onscreen; otherwise stops any running tween and either slides from
	/// InitialPosition to FinalOnscreenPosition over slideTime, with iTween sending
	/// ShowAnimationFinished at the end, or snaps there at once.
	/// </summary>
	protected void PlayShowAnimation()
	{
		if (myTransform.position == FinalOnscreenPosition)
			return;
	    if (gameObject != null)
			iTween.Stop(gameObject);
	    
 		if (animateAppear)
 		{
			myTransform.position = InitialPosition;
			iTween.MoveTo(gameObject, iTween.Hash("position", FinalOnscreenPosition, "time", slideTime, "easetype", "easeOutQuad", "oncomplete", "ShowAnimationFinished", "ignoretimescale", true));
 		}
 		else
 		{
 			ShowAnimationFinished();
 		}
	}

	/// <summary>
	/// Mirrors PlayShowAnimation; in both branches HideAnimationFinished ends up disabling the
	/// parent container.
	/// </summary>
	protected void PlayHideAnimation()
	{
		if (myTransform!=null && myTransform.position==InitialPosition)
			return;
		if	(gameObject)
			iTween.Stop(gameObject);
		if (animateAppear)
		{
			myTransform.position = FinalOnscreenPosition;
			iTween.MoveTo(gameObject, iTween.Hash("position", InitialPosition, "time", slideTime, "easetype", "easeInQuad", "oncomplete", "HideAnimationFinished", "ignoretimescale", true));
		}
 		else
 		{
 			HideAnimationFinished();
 		}
	}
	
	protected void HideAnimationFinished()
	{
		myTransform.position = InitialPosition;
		parentContainer.Disable();
	}
		
	protected void ShowAnimationFinished()
	{
		myTransform.position = FinalOnscreenPosition;
	}
	
    protected void MoveItemTo(GameObject item, Vector3 position, float time)
    {
        item.transform.position = position;
    }


	
	#endregion
	
	/// <summary>
	/// Clears only the shown list; names registered as blocking stay registered.
	/// </summary>
	public static void ClearBlockingMenus()
	{
		_activeBlockingMenus.Clear();
	}
}
