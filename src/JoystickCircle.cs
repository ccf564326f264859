/*
 * An on-screen virtual joystick built from two GUITextures: a thumb area and a thumb finger drawn
 * inside it. Each frame Update calls TouchControlForJoystick. When no finger is tracked, it claims
 * a touch inside areaAvailable, remembers its fingerId, fades the textures in, and then passes
 * that finger's position to showThumbFinger. showThumbFinger writes outputAngleRad, outputXY and
 * outputForce for other components to read. When the tracked finger leaves the area or the touches
 * stop, Reset zeroes the outputs, slides the finger back and fades the textures out. A linked
 * joystick is switched on while this one is pushed and off on reset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class JoystickCircle : MonoBehaviour
{
    private Component[] thumbComponents;
    private GUITexture guiThumbArea;
    private GUITexture guiThumbFinger;
    private Transform transformThumbArea;
    private Transform transformThumbFinger;

    public bool isActive = true; //Usefull to make the joystick See-Through
    /// <summary>
    /// When true, the first touch moves the thumb area to the touch point; when false the area
    /// stays put and the first touch already produces output.
    /// </summary>
    public bool isDynamicLocation = true;

    /// <summary>
    /// Fraction of screen width and height; Start turns it into the pixel touchOffset subtracted
    /// from every touch position.
    /// </summary>
    public Vector2 touchOffsetRatio = new Vector2(0, 0);
    private Vector2 touchOffset; //offset between actual finger touch position and its position on the screen.

    /// <summary>
    /// Fractions of screen size converted to pixels in Start; touches are hit-tested against it
    /// with their raw position, before touchOffset is subtracted.
    /// </summary>
    public Rect areaAvailableRatio = new Rect(0, 0, 0.5f, 1); //half of the screen starting at 0,0
    private Rect areaAvailable;

    public bool isThumbAreaAlwaysVisible = false;
    public bool isThumbFingerAlwaysVisible = false;

    public float timeFadeInThumbArea = 0.4f;
    public float timeFadeOutThumbArea = 0.4f;

    public float timeFadeInThumbFinger = 0.4f;
    public float timeFadeOutThumbFinger = 0.4f;
    public float timeReturnBackOrigin = 0.2f;

    /// <summary>
    /// Radius as a fraction of screen width; a result that is not positive falls back to half the
    /// area texture's width in pixels.
    /// </summary>
    public float radiusThumbAreaRatio = 0.0f;
    private float radiusThumbArea;

    //Current position location of the center of thumb Area on the screen.
    //It is also a initial position of the center of thumb Area which is used invoking 'ResetJoystick()'.
    private Vector2 positionInitialThumbArea;

    /// <summary>
    /// Joystick whose isActive this one sets true while being pushed and false in Reset.
    /// </summary>
    public JoystickCircle otherJoystickToControl;
    public OutputForceType forceOutputType = OutputForceType.Linear; //e.g. Quadratic, Linear...
    /// <summary>
    /// Angle from screen-up toward screen-right; outputXY is its unit vector as (sin, cos), and
    /// outputForce runs from 0 at the center to 1 at the rim.
    /// </summary>
    public float outputAngleRad;
    public Vector2 outputXY = Vector2.zero;
    public float outputForce = 0;

    /// <summary>
    /// -1 means no finger is tracked; otherwise only the touch with this fingerId drives the
    /// joystick.
    /// </summary>
    private int lastFingerId = -1; //this will be filled with fingerId once the joystick is pushedlong
    /// <summary>
    /// Set once Reset has run after the last touch, so the idle branches in Update and
    /// TouchControlForJoystick reset only once.
    /// </summary>
    private bool isResetPreviously = true;
    /// <summary>
    /// Editor alphas, read before Start hides the textures, used later as fade-in targets.
    /// </summary>
    private float alphaInitialThumbArea;
    private float alphaInitialThumbFinger;

    /// <summary>
    /// Counts down in Update; at zero it sets Global.showTouchArea and restarts at 10 seconds,
    /// while a tracked touch pushes it back to 20.
    /// </summary>
    public float touchTimer = 0.0f;
	// Use this for initialization
	public virtual void Start () {
        //get gui textures of the parent (self) and its child
        thumbComponents = GetComponentsInChildren(typeof(GUITexture));
        // Assumes GetComponentsInChildren returns at least two textures, the first used as the
        // area and the second as the finger.
        guiThumbArea = thumbComponents[0] as GUITexture;
        guiThumbFinger = thumbComponents[1] as GUITexture;
        // Captured before the hiding below so that fades restore the authored alpha, not zero.
        alphaInitialThumbArea = guiThumbArea.color.a;
        alphaInitialThumbFinger = guiThumbFinger.color.a;

        //get transforms to adjust its position later
        transformThumbArea = guiThumbArea.transform;
        transformThumbFinger = guiThumbFinger.transform;

        //Ratio to pixel
        areaAvailable.x = areaAvailableRatio.x * Screen.width;
        areaAvailable.y = areaAvailableRatio.y * Screen.height;
        areaAvailable.width = areaAvailableRatio.width * Screen.width;
        areaAvailable.height = areaAvailableRatio.height * Screen.height;

        touchOffset = new Vector2(touchOffsetRatio.x*Screen.width, touchOffsetRatio.y*Screen.height);

        // For example, a ratio of 0.1 on a 960-pixel-wide screen gives 96 px; a ratio of 0 with
        // localScale.x 0.2 gives 0.2 × 960 / 2 = 96 px as well.
        radiusThumbArea = radiusThumbAreaRatio * Screen.width;
        if (!(radiusThumbArea > 0))
            radiusThumbArea = transformThumbArea.localScale.x * Screen.width / 2f;

        positionInitialThumbArea = new Vector2(transformThumbArea.position.x, transformThumbArea.position.y);

        // Textures start fully transparent unless flagged always visible; a claimed touch fades
        // them in.
        if (!isThumbAreaAlwaysVisible)
        {
            Color color = guiThumbArea.color;
            color.a = 0;
            guiThumbArea.color = color;
        }

        if (!isThumbFingerAlwaysVisible)
        {
            Color color = guiThumbFinger.color;
            color.a = 0;
            guiThumbFinger.color = color;
        }
        // The first automatic Global.showTouchArea prompt comes 10 seconds after start unless a
        // touch is tracked before then.
        touchTimer = 10.0f;
	}
	
    /// <summary>
    /// Deactivating the GameObject stops Update and any running fade or return coroutines.
    /// </summary>
    public virtual void Disable()
    {
        this.gameObject.active = false;
    }

    /// <summary>
    /// Ends the current input. The outputs are zeroed at once, while the finger slide and fades run
    /// as coroutines over the next frames. Each call starts new coroutines without stopping ones
    /// already running.
    /// </summary>
    public virtual void Reset()
    {
        if (otherJoystickToControl)
            otherJoystickToControl.isActive = false;

        StartCoroutine(ReturnBackThumbFingerToOrigin(timeReturnBackOrigin));

        outputForce = 0;
        outputAngleRad = 0;
        outputXY = Vector2.zero;

        //Turn off the Thumb Area States
        lastFingerId = -1;

        if (!isThumbAreaAlwaysVisible)
            StartCoroutine(FadeOutCoroutine(guiThumbArea, timeFadeOutThumbArea, 0));

        if (!isThumbFingerAlwaysVisible)
            StartCoroutine(FadeOutCoroutine(guiThumbFinger, timeFadeOutThumbFinger, 0));
    }

    /// <summary>
    /// Moves the finger's pixelInset in a straight line from its current offset to (0,0), one step
    /// per frame. The clamp makes the last step land exactly on zero: from (40, -30) over 0.2 s,
    /// the inset is (20, -15) after 0.1 s.
    /// </summary>
    public virtual IEnumerator ReturnBackThumbFingerToOrigin(float timeToReturnBack)
    {
        float initialPositionX = guiThumbFinger.pixelInset.x;
        float initialPositionY = guiThumbFinger.pixelInset.y;
        float time = 0;

        while (time <= timeToReturnBack)
        {
            time += Time.deltaTime;
            float timePercent = Mathf.Clamp(time / (timeToReturnBack), 0, 1);
            Rect inset = guiThumbFinger.pixelInset;
            inset.x = initialPositionX + ( - initialPositionX * timePercent);
            inset.y = initialPositionY + ( - initialPositionY * timePercent);
            guiThumbFinger.pixelInset = inset;

            yield return null;
        }
    }

    /// <summary>
    /// Takes a pixel position and converts it to viewport fractions for both GUITexture transforms,
    /// so (240,160) on a 960×640 screen becomes (0.25,0.25). It then stores the pixel position as
    /// the center that showThumbFinger measures from.
    /// </summary>
    public virtual void showThumbArea(Vector2 centerPositionThumbArea)
    {
        float fractionX = centerPositionThumbArea.x / Screen.width;
        float fractionY = centerPositionThumbArea.y / Screen.height;

        Vector3 areaPosition = transformThumbArea.position;
        areaPosition.x = fractionX;
        areaPosition.y = fractionY;
        transformThumbArea.position = areaPosition;

        Vector3 fingerPosition = transformThumbFinger.position;
        fingerPosition.x = fractionX;
        fingerPosition.y = fractionY;
        transformThumbFinger.position = fingerPosition;

        positionInitialThumbArea = centerPositionThumbArea;
    }

    /// <summary>
    /// Works from the finger's pixel offset to the area center. Atan2(dx, dy) measures the angle
    /// from up toward right, so an offset of (30,40) gives outputXY (0.6,0.8) and a distance of 50.
    /// </summary>
    public virtual void showThumbFinger(Vector2 touchPositionFinger)
    {
        float distance = Vector2.Distance(touchPositionFinger,this.positionInitialThumbArea); //display the distance between the two vectors
 	    
	    outputAngleRad = Mathf.Atan2(touchPositionFinger.x - this.positionInitialThumbArea.x, touchPositionFinger.y - this.positionInitialThumbArea.y);
	    outputXY = new Vector2(Mathf.Sin(outputAngleRad), Mathf.Cos(outputAngleRad)); //this will be used for velocity and rotation of player

	    if (distance <= radiusThumbArea)
	    {
	        // With radius 100 and distance 50: Linear gives 0.5, Cubic gives 0.25, and Exponential
	        // gives (e^0.5 − 1)/(e − 1) ≈ 0.38; every curve is 0 at the center and 1 at the rim.
	        if (forceOutputType==OutputForceType.Linear)
	            outputForce = distance / radiusThumbArea;
	        else if (forceOutputType==OutputForceType.Cubic)
	            outputForce = (distance * distance) / (radiusThumbArea * radiusThumbArea);
	        else if (forceOutputType==OutputForceType.Exponential)
	            outputForce = (Mathf.Exp(distance / radiusThumbArea) - 1) / (Mathf.Exp (1) - 1);
	        else
	            print("Error - Unknown output force Type " + forceOutputType);
	        
            // The finger texture's pixelInset is its offset from the area center, so inside the
            // rim the texture follows the touch exactly.
            Rect inset = guiThumbFinger.pixelInset;
            inset.x = touchPositionFinger.x - this.positionInitialThumbArea.x;
            inset.y = touchPositionFinger.y - this.positionInitialThumbArea.y;
            guiThumbFinger.pixelInset = inset;
	    }
	    else
	    {
	        // Beyond the rim the force saturates and the finger is pinned at the radius along the
	        // same direction: radius 100 with outputXY (0.6,0.8) gives inset (60,80).
	        outputForce = 1;
	        Rect inset = guiThumbFinger.pixelInset;
	        inset.x = radiusThumbArea * Mathf.Sin(outputAngleRad);
	        inset.y = radiusThumbArea * Mathf.Cos(outputAngleRad);
	        guiThumbFinger.pixelInset = inset;
	    }

        // Pushing this joystick turns the linked one on; Reset turns it off again.
        if (otherJoystickToControl)
        {
            if (!otherJoystickToControl.isActive)
                otherJoystickToControl.isActive = true;
        }
    }

    /// <summary>
    /// Moves the texture's alpha linearly from its current value to alphaAfterFadeIn, stepping at
    /// most every 0.01 s. For example, from 0 to 0.5 over 0.4 s, alpha is 0.25 after 0.2 s.
    /// </summary>
    public virtual IEnumerator FadeInCoroutine(GUITexture guiTextureForFadeIn, float timeFadeIn, float alphaAfterFadeIn)
    {
        float alphaInitial = guiTextureForFadeIn.color.a;
        float time = 0;

        while (time <= timeFadeIn)
        {
            time += Time.deltaTime;
            float timePercent = time / (timeFadeIn);
            Color color = guiTextureForFadeIn.color;
            color.a = alphaInitial + (alphaAfterFadeIn - alphaInitial) * timePercent;
            guiTextureForFadeIn.color = color;
     
	        yield return new WaitForSeconds(0.01f);
	    }
        
        //recheck - for case time > timeFadeIn;
        Color finalColor = guiTextureForFadeIn.color;
        finalColor.a = alphaAfterFadeIn;
        guiTextureForFadeIn.color = finalColor;
    }

    /// <summary>
    /// Same linear interpolation as FadeInCoroutine but stepped every frame; Reset uses it with a
    /// target alpha of 0.
    /// </summary>
    public virtual IEnumerator FadeOutCoroutine(GUITexture guiTextureForFadeOut, float timeFadeOut, float alphaAfterFadeOut)
    {
        float alphaInitial = guiTextureForFadeOut.color.a;
        float time = 0;

        while (time <= timeFadeOut)
        {
            time += Time.deltaTime;
            float timePercent = time / (timeFadeOut);
            Color color = guiTextureForFadeOut.color;
            color.a = alphaInitial - (alphaInitial - alphaAfterFadeOut) * timePercent;
            guiTextureForFadeOut.color = color;

            yield return null;
        }
        
        //recheck - for case time > timeFadeOut;
        Color finalColor = guiTextureForFadeOut.color;
        finalColor.a = alphaAfterFadeOut;
        guiTextureForFadeOut.color = finalColor;
    }

    /// <summary>
    /// An inactive joystick ignores touches but still resets once, guarded by isResetPreviously;
    /// the prompt timer runs in both cases.
    /// </summary>
    public virtual void Update()
    {
        if (isActive)   TouchControlForJoystick();
        else if (!isResetPreviously)
        {
            Reset();
            isResetPreviously = true;
        }

        touchTimer -= Time.deltaTime;
        if (touchTimer <= 0)
        {
            // Raises the global prompt flag when the countdown runs out, then restarts the
            // countdown.
            Global.showTouchArea = true;
            touchTimer = 10.0f;
        }
    }

    /// <summary>
    /// Scratch state for the touch loop, overwritten for each touch every frame.
    /// </summary>
    private Touch touch;
    private Vector2 touchPositionFinger;
    private bool isHitOnRect;
    private bool hasTouchOnButton = false; //this shows that at least one touch on a button (e.g. button, joystick)

    /// <summary>
    /// Scans every touch each frame. A touch inside the area is claimed when no finger is tracked.
    /// The tracked finger drives the output while it stays inside the area and causes a reset once
    /// it leaves.
    /// </summary>
    public virtual void TouchControlForJoystick()
    {
        int tc = Input.touchCount;
        if (tc > 0)
        {
            isResetPreviously = false;
            // Cleared each frame so the check after the loop knows whether the tracked finger was
            // inside the area this frame.
            hasTouchOnButton = false; //initialise this first

	        for (int i=0; i < tc; i++)
	        {
 		        touch = Input.GetTouch(i);
 		        touchPositionFinger = touch.position - touchOffset;
 	 	        isHitOnRect = areaAvailable.Contains(touch.position);
 	 	   	
 	 	        //if touch on button area and new finger is detected
 	 	        if (isHitOnRect && lastFingerId == -1)
 	 	        {
 	 	            hasTouchOnButton = true;
 	 	            // Once set, later touches in the same frame no longer match lastFingerId ==
 	 	            // -1, so only one touch is claimed.
 	 	            lastFingerId = touch.fingerId;
                    PlayerPrefs.SetInt("showtoucharea", 2); //not yet shown
                    Global.showTouchArea = false;
                    touchTimer = 20.0f;

                    if (!isThumbAreaAlwaysVisible)
                        StartCoroutine(FadeInCoroutine(guiThumbArea, timeFadeInThumbArea, alphaInitialThumbArea));

                    if (!isThumbFingerAlwaysVisible)
                        StartCoroutine(FadeInCoroutine(guiThumbFinger, timeFadeInThumbFinger, alphaInitialThumbFinger));

                    // In dynamic mode the first touch only recenters the area and output begins
                    // next frame; in fixed mode that first touch already produces output.
                    if (isDynamicLocation)
                        showThumbArea(touchPositionFinger);
                    else
                        showThumbFinger(touchPositionFinger);
                }
	 	        else if (isHitOnRect && lastFingerId == touch.fingerId)
                {
                    hasTouchOnButton = true;

                    showThumbFinger(touchPositionFinger);

                    PlayerPrefs.SetInt("showtoucharea", 2); //not yet shown
                    Global.showTouchArea = false;
                    touchTimer = 20.0f;
                }
	 	        else if (lastFingerId == touch.fingerId)
	 	        {
                    // The tracked finger moved outside the area: input ends even though the touch
                    // itself continues.
                    Reset();
                    isResetPreviously = true;
	 	        }
	        }
	        
	        // Also fires when the tracked finger is no longer among this frame's touches.
	        if (!hasTouchOnButton && lastFingerId != -1)
	        {
                //just in case when the touch release was not deteced by the controller device
                Reset();
                isResetPreviously = true;
	        }
   
        }
        else if (!isResetPreviously)
        {
            // With no touches at all, reset once after the last frame that had touches.
            Reset();
            isResetPreviously = true;
	    }
    }
}
