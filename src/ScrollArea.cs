using UnityEngine;

/// <summary>
/// Scroll panel that re-casts picks through a second camera so clipped content can be pressed, and
/// turns a drag past scrollThreshold into scrolling by eating the press.
/// </summary>
[AddComponentMenu("User Interfaces/Scroll Area")]
class ScrollArea : GuiObject
{    
    //The scrollRate is the number of world units that the object moves per T. The scrollThreshold is the 
    //scroll amount that must be exceeded before it counts as a scroll instead of a press.
    public float scrollRate = 0.1f, scrollThreshold = 0.01f;
	//scrollEnabled is true if we will even try to scroll...if it is false we either find
	//that the extents of the virtual window are less than the scissor area, or the
	//bool overrides are set to false (an example would be the Tips dialog)
	public bool scrollEnabled = true;
	public bool horizontal = false;

	//T is the current scroll percentage, or the 'time' through the content bounds to start rendering 
	//the windowed content.  
	public float t = 0;
	//Returns t value if scrolling is possible, else returns 0
	public float T {
		get {
			if (scrollEnabled)
				return t;
			else
				return 0;
		}
		set { 
			// Every write is clamped to 0..1, so callers may pass values outside that range.
			t = Mathf.Clamp01(value); 
		}
	}
	public bool IsScrollEnabled {
		get {
			return scrollEnabled;
		}
		set {
			scrollEnabled = value;
		}
	}

	// the last hit on the ScrollArea.  must update every time the mouse moves over it
	public RaycastHit lastHit;
	// if this scrollarea has it's virtual window turned on
	public bool virtualWindow;
	public Camera virtualWindowCamera;
	public GameObject virtualWinCamPrefab;
	public Camera masterCamera;
	// whether or not we're being pressed
	private bool lastPressed;
	// whether input is being eaten instead of passed on to child objects
	public bool eatInput;
	//If we are touching a child object it will be noted
	private GuiObject overObject;
	// Keeps track of whether or not we're still in the same button after a release
	private bool sameObject;
	// T at the start of the current press
	private float startT;

	// When I hit a hit on this ScrollArea, I need to translate it into a virtual pick, where is hit in the 
	// virtual window object.  That could be a child object that will process the Recast.
	public override void Recast(ref RaycastHit hit)
	{
		// If this scroll area doesn't have a virtual window, its not interesting to me
		if (!virtualWindow) return;
		// If this scroll area is eating input, we don't do anything
		if (eatInput) return;
		
		Vector3 position = hit.point;
		// The hit lies in the master camera's world, so it is taken to screen space first and then
		// re-cast through the virtual window camera.
		position = masterCamera.WorldToScreenPoint(position);
		// Set the z of the position to the near clip plane
		position.z = virtualWindowCamera.nearClipPlane;
		
		// re-project this back into the virtual world
		Ray ray = virtualWindowCamera.ScreenPointToRay(position);
		// RaycastAll gives no particular order, so the first qualifying GuiObject in the array
		// wins, not necessarily the nearest one.
		RaycastHit[] hits = Physics.RaycastAll(ray);
		
		GuiObject guiObject = null;
		foreach (RaycastHit h in hits)
		{
			// Layer collision checks
			int objectLayerMask = 1 << h.collider.gameObject.layer;
			// If this objects layer isn't in the virtual camera cullingMask, its not allowed to collide and we don't care about it
			if ((objectLayerMask & virtualWindowCamera.cullingMask) != objectLayerMask )
				continue;
			// If we didn't get a hit on a GUIObject, do another object
			guiObject = h.collider.gameObject.GetComponent(typeof(GuiObject)) as GuiObject;
			if (guiObject == null)
				continue;
			// if we hit a GuiObject, break and hit it
			break;
		}

		// if our item changed
		if(overObject != guiObject)
		{
			// if we were over an object and don't have eat input set
			if(overObject && eatInput == false)
				// leave it
				overObject.OnInputLeave();
			// if our new item is active and we don't have the eat input set
			if(guiObject && eatInput == false)
				// enter the new object. (send this hit)
				guiObject.OnInputEnter(ref hit);
			// Reset our special cases
			sameObject = false;
			// sameObject is cleared on every change, so a release after moving off and back onto a
			// child no longer counts as a click on it.
			overObject = guiObject;
		}
		// we can do this last as it will check to see if we got over this object
		base.Recast(ref hit);
	}

    public override void OnInputMove(ref RaycastHit hit, bool pressed)
	{
		// The child gets the move before the scroll check, so it still tracks the pointer while
		// scrolling is disabled.
		if(overObject && !eatInput)
		{
			overObject.OnInputMove(ref hit, pressed);
		}
		//If scrolling is disabled this effectively eats the input
		if (scrollEnabled == false)
			return;

		if (pressed)
		{		
			// A delta needs the previous pressed sample, so the first move of a press only records
			// lastHit.
			if (lastPressed == true)
			{
				Vector3 oldPoint = lastHit.point;
				Vector3 newPoint = hit.point;

				bool dragUp = false;
				if (horizontal)
				{
					oldPoint.y = 0;
					newPoint.y = 0;
					// Only the axis being scrolled contributes to the delta; the other axes are
					// zeroed before the magnitude is taken.
					dragUp = oldPoint.x < newPoint.x;
				}
				else
				{
					oldPoint.x = 0;
					newPoint.x = 0;
					dragUp = oldPoint.y > newPoint.y;
				}
				oldPoint.z = 0;
				newPoint.z = 0;
				
				Vector3 delta = oldPoint - newPoint;
				
				// T changes by distance divided by scrollRate. With 2 units of overflow, a 0.5
				// unit drag moves T by 0.25.
				if (dragUp)
					T -= delta.magnitude/(scrollRate);
				else
					T += delta.magnitude/(scrollRate);
				
				
				// This repeats the clamp already done by the T setter.
				T = Mathf.Min(1.0f, Mathf.Max(0.0f, T));
				
				// if we exceed our press threshold
				if (Mathf.Abs(startT - T) > scrollThreshold)
				{
					// tell the touched item it is gone, if it exists before we eat it
					if (overObject && !eatInput)
					{
						overObject.OnInputLeave();
					}
					// Once the drag passes the threshold, the child is told to leave before input
					// is eaten, so it never receives a release for this press.
					eatInput = true;
				}
			}

			lastHit = hit;
		}
		lastPressed = pressed;
		
		}

	public override void OnInputRelease (bool releasedOverObject)
	{
        if (!eatInput && overObject != null )
		{
			// The child gets a click only if the release happened over it and the pointer never
			// left it during the press.
			overObject.OnInputRelease(releasedOverObject && !eatInput && sameObject);
		}
		lastPressed = false;
		// eatInput is reset here, so each new press starts out forwarding input to children.
		eatInput = false;
        base.OnInputRelease(releasedOverObject);
    }

	public override void OnInputPress ()
	{
		// The T at press time is the reference point for the scroll threshold. A press also
		// cancels any animated scroll in progress.
		startT = T;
		enableScrollToY = false;

		//If we're touching an object, tell the object about the press
		if(overObject)
		{
			if(!eatInput)
			{
				overObject.OnInputPress ();
				sameObject = true;
			}
				
			// While a child is under the pointer, the press is not passed to the base class, even
			// when input is being eaten.
			return;
		}
		base.OnInputPress ();
	}

	public override void OnInputLeave ()
	{
		if(overObject)
		{
			if(!eatInput)
			{
				overObject.OnInputLeave ();
			}
			sameObject = false;
			return;
		}
		base.OnInputLeave ();
	}

	public override void OnInputEnter (ref RaycastHit hit)
	{
		//If we're touching an object, tell the object about our enter		
		if(overObject)
		{
			if(!eatInput)
			{
				overObject.OnInputEnter (ref hit);
			}
			return;
		}
		base.OnInputEnter (ref hit);
	}

#region Virtual Window - to work the scroll area, we create a new camera (to make eveything renderable, and
//pick enabled).
	public GameObject virtualWindowHolder; //holds everything that we're scrolling
	public Bounds contentBounds, scissorBounds;
	
	//Getter to provide access to the hierarchy that needs be scissor-clipped
	public GameObject VirtualWindowItemHolder
	{
		get
		{
			return virtualWindowHolder;
		}
	}
	
	public int ScrollLayer
	{
		get
		{
			// A lower limit for this layer is the reserved layer of 8..ie. the layer must be > 8
			// except that it must be one more than this screens layer
			return (gameObject.layer < 8 ? 8 : gameObject.layer + 1 );
		}
	}
	
	private void CreateCamera()
	{
		// Any previous camera is destroyed first, so repeated calls never leave two cameras
		// rendering the same layer.
		if (virtualWindowCamera)
			DestroyObject(virtualWindowCamera.gameObject);
		
		GameObject virtualCam = Instantiate(virtualWinCamPrefab, 
			masterCamera.transform.position, 
			this.transform.rotation) as GameObject;
		virtualWindowCamera = virtualCam.GetComponent<Camera>();
		Camera camera = virtualWindowCamera.GetComponent<Camera>();
		// The camera sees only the scroll layer and is drawn at depth equal to that layer number,
		// which Update uses to detect a changed setup.
		camera.cullingMask = 1 << ScrollLayer;
		camera.depth = ScrollLayer; // make sure we can see the stuff
		
		CameraScissor scissor = virtualCam.GetComponent<CameraScissor>();
		
		if (scissor != null)
		{
			scissor.scrollArea = gameObject;
			scissor.masterCamera = masterCamera;
		}
	}
	
	void OnDestroy()
	{
		if (virtualWindowCamera)
			DestroyObject(virtualWindowCamera.gameObject);
		
		if (virtualWindowHolder)
			DestroyObject(virtualWindowHolder);
	}

	//Awake needs to be called after all GUIObjects call their reg functions, but before
	//other game objects can (ie. contents) call their awake functions, so GuiObject can
	//assign guid values.
	void Awake()
	{
		masterCamera = Camera.main;
		//Do this here because Unity's findByType function ignores disabled objects.
		foreach(Camera c in GameObject.FindObjectsOfType(typeof(Camera)))
		{
			// The last camera whose mask includes this object's layer replaces Camera.main; if
			// none matches, Camera.main is kept.
			if((c.cullingMask & (1 << gameObject.layer)) != 0)
			{
				masterCamera = c;
			}			
		}
		
		if(virtualWindowHolder == null)
		{
			virtualWindowHolder = new GameObject("Virtual Window Holder");
			virtualWindowHolder.AddComponent<ScrollActor>();
			virtualWindowHolder.transform.parent = transform;
			virtualWindowHolder.transform.localPosition = Vector3.zero;
		}

		{
			// The holder is moved to the scroll layer before the camera is created, so the new
			// camera's culling mask covers it.
			Utils.SetObjectLayer(virtualWindowHolder, ScrollLayer);
			CreateCamera();
		}
		RefreshContentBounds ();
	}
	
	//Get the bounds of an object and its children, treating the _Bounds colliders as bounding,
	//not solid objects.
	Bounds EncapsulateChildBounds( GameObject g )
	{
		// Every visited object is moved to the scroll layer as a side effect, so content added
		// later becomes visible once bounds are refreshed.
		g.layer = ScrollLayer;
		Bounds? bnds = null;
		// Objects named "_Bounds" contribute their BoxCollider's bounds instead of renderer
		// bounds, so a layout can reserve empty space.
		if(g.name == "_Bounds")
		{
			BoxCollider collider = g.GetComponent<BoxCollider>();
			bnds = collider.bounds;
		}
		else if(g.GetComponent<Renderer>() != null)
		{
			bnds = g.GetComponent<Renderer>().bounds;
		}
		
		for( int i = 0; i < g.transform.childCount; i++)
		{
			Bounds childBounds = EncapsulateChildBounds(g.transform.GetChild(i).gameObject);
			if(bnds != null)
			{
				childBounds.Encapsulate((Bounds)bnds);
			}
			bnds = childBounds;
		}
		//If this is null, no renderer was found in this object - return a bounds at the object's position.
		if(bnds != null)
		{
			return (Bounds)bnds;
		}
		else
		{
			// With nothing to measure, the result is a zero-size box at the object's position.
			// That box still gets merged by the parent.
			return new Bounds(g.transform.position, Vector3.zero);
		}
	}

    public void RefreshContentBounds()
    {
        BoxCollider b = GetComponent<BoxCollider>();
        if (b != null)
        {
            scissorBounds = b.bounds;
        }
        contentBounds = EncapsulateChildBounds(virtualWindowHolder);
        Vector3 min = contentBounds.min;
        // The content is extended 0.2 units downward, giving extra room at the bottom when
        // scrolled fully.
        min.y -= .2f;
        contentBounds.min = min;
        Debug.DrawLine(contentBounds.min, contentBounds.max, Color.green);
        // scrollRate is overwritten with the overflow height (width when horizontal), so any value
        // set in the inspector is lost. One full sweep of T moves the content by exactly this amount.
        scrollRate = horizontal ? contentBounds.size.x - scissorBounds.size.x : contentBounds.size.y - scissorBounds.size.y;

        ScrollActor s = virtualWindowHolder.GetComponent<ScrollActor>();
        if (s != null)
        {
            s.scrollArea = this;
            if (scrollRate > 0)
            {
                s.delta = (horizontal ? Vector3.left : Vector3.up) * scrollRate;
                scrollEnabled = true;
            }
            else
            {
                s.delta = Vector3.zero;
                // When the content fits inside the window, scrolling is turned off, and the T
                // getter then reports 0.
                scrollEnabled = false;
            }
        }
    }
    public void Update()
    {
        // Debugging switch of scissor/not scissor
        if (virtualWindowCamera && virtualWindowCamera.depth != ScrollLayer)
        {
            // If the camera depth no longer matches ScrollLayer, for example because this object's
            // layer changed, the camera is rebuilt.
            CreateCamera();
        }
        // Bounds are recomputed every frame, so the scroll range follows content added or removed
        // at runtime.
        RefreshContentBounds();
        if (enableScrollToY)
        {
            scrollToYElapsed += Time.deltaTime;
            if (scrollToYElapsed >= scrollToYDuration)
            {
                T = scrollToYEndT;
                enableScrollToY = false;
            }
            else
            {
                float p = scrollToYElapsed / scrollToYDuration;
                p = Tween.Interpolate(Tween.Interpolation.SmoothStep, p);
                T = Mathf.Lerp(scrollToYStartT, scrollToYEndT, p);
            }
        }
    }

    // Scroll to Y code
    private bool enableScrollToY = false;
    private float scrollToYStartT, scrollToYEndT;
    private float scrollToYDuration, scrollToYElapsed;
    public void AnimatedScrollToY(float y)
    {
        enableScrollToY = true;
        scrollToYStartT = T;
        // y is treated as a downward offset: with 4 units of overflow, y = -1 gives a target T of
        // 0.25.
        scrollToYEndT = Mathf.Clamp01(-y / (contentBounds.size.y - scissorBounds.size.y));
        scrollToYDuration = 1.0f;
        scrollToYElapsed = 0f;
    }
#endregion
}
