/*
 * Turns this object from touch drags that start inside a screen zone. One finger at a time is
 * tracked through lastFingerId, and the angles are clamped to limits picked per mission from the
 * saved "Value". Start sets those limits and the saved sensitivity, and Update does nothing while
 * timeScale is 0. Each frame, MouseLookFps also keeps a tap count and fire-button flags for the
 * tracked finger.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	/// <summary>
	/// Picks the mode: yaw and pitch together, yaw only without a clamp, or pitch only.
	/// </summary>
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	public float minimumX = -60F;
	public float maximumX = 60F;
	public float minimumY = -60F;
	public float maximumY = 60F;

    /// <summary>
    /// Accumulated pitch and yaw in degrees. Both start at 0, so under mission 0 the first drag
    /// pushes yaw straight to 100.
    /// </summary>
    float rotationY = 0F;
    float rotationX = 0F;
    float Swidth;
    float Sheight;
    Vector2 ratio;
    public ArcherControll a_Cntrl;
    public CNAbstractController MovementJoystick;
	/// <summary>
	/// Id of the finger that drives the rotation, or -1 when no finger is tracked.
	/// </summary>
	int lastFingerId = -1;
	/// <summary>
	/// Length of the tap window that opens on the first tap.
	/// </summary>
	float tapTimeDelta = 0.3f;
	float fingerDownTime;
	int tapCount;
	float tapTimeWindow;
	Rect touchZoneMouse;
	bool touchPad;
	bool Fire_Btn;
	bool Fire_Btn_down;
	Vector2 touch_Pos;
    void Awake()
    {
        // a_Cntrl must be assigned in the inspector before Awake runs.
        a_Cntrl.mouseAim = true;
        Swidth = 1280f;
        Sheight = 800f;
        // Screen size relative to a 1280×800 layout; the touch handling does not read it.
        ratio.x = Screen.width / Swidth;
        ratio.y = Screen.height / Sheight;
         if (Application.loadedLevelName == "MainScene")
         {
             // In MainScene the zone covers the top 1/1.28 of the screen, starting 20 pixels from
             // the left; on an 800-high screen that is 625 pixels. Elsewhere it is the left half.
             // The rectangle is in top-left-origin coordinates, which is why touch Y is flipped
             // later.
             touchZoneMouse = new Rect(20, 0, Screen.width, Screen.height / 1.28f);
         }
         else
         {
             touchZoneMouse = new Rect(0,0 , Screen.width/2, Screen.height);
         }
    }

    void OnGUI()
    {
    }
	// Update is called once per frame
	void Update () {
        // Pausing sets timeScale to 0, which stops all looking.
        if (Time.timeScale == 0.0f)
            return;

            MouseLookFps();
		
	}
	void Start ()
    {
        // Sets the clamp limits before any Update can use them.
        Set_ArcherValues();
		// Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;

        // The saved sensitivity replaces the current one; with no key saved the current one stays.
        sensitivityX =  PlayerPrefs.GetFloat("senstivityValue", sensitivityX);
        sensitivityY =  PlayerPrefs.GetFloat("senstivityValue", sensitivityY);
	}
    void MouseLookFps()
    {
        #region Touch
        
        int touchCount = Input.touchCount;
        // Iterate through them and see if any are hitting the designated buttons      
        for (int i = 0; i < touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            bool touchedHitZone = false;
            Vector2 point = touch.position;        // So we have a point, but we need to flip the Y to get it under the (0,0) is top left
            point.y = Screen.height - point.y;     // So the new point is the screenheight minus the previous Y Value

            // Check if this touch was in one of our zone
            if (touchZoneMouse.Contains(point))
            {
                touchedHitZone = true;
            }

            // If we found a new finger in our zone handle the touch
            if (touchedHitZone && (lastFingerId != touch.fingerId || lastFingerId == -1))
            {
                lastFingerId = touch.fingerId;
                // Within an open window each new finger adds a tap; otherwise the count restarts
                // at 1 and a 0.3-second window opens.
                if (tapTimeWindow > 0)
                {
                    tapCount += 1;
                }
                else
                {
                    tapCount = 1;
                    tapTimeWindow = tapTimeDelta;
                }
                if (touch.phase == TouchPhase.Began)
                {
                    // Fire_Btn_down stays true for at most the frame the finger began. Any touch
                    // that does not take over tracking clears it, even a later one in the same
                    // loop.
                    Fire_Btn_down = true;
                }
            }
            else
            {
                Fire_Btn_down = false;
            }
            // We need to listen for when that finger is up so we know when to stop
            if (lastFingerId == touch.fingerId)
            {

                // Lifting or cancelling the tracked finger frees the slot for the next touch;
                // while it stays down, Fire_Btn is held true.
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                   Fire_Btn = false;
                    Fire_Btn_down = false;
                    lastFingerId = -1;
                }
                else
                {
                    Fire_Btn = true;
                }
 				if (axes == RotationAxes.MouseXAndY) {

				// Horizontal drag changes yaw and inverted vertical drag changes pitch. For
				// example, at sensitivity 15, a 2-pixel drag to the right adds 30 degrees before
				// the clamp.
				rotationX += touch.deltaPosition.x * sensitivityX ;
				rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
	
				rotationY += touch.deltaPosition.y * sensitivityY*-1f;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
	
				transform.localEulerAngles = new Vector3(rotationY, rotationX, 0);

            }
            else if(axes == RotationAxes.MouseX) 
                     {
                          // Yaw-only mode turns relative to the current rotation and ignores
                          // minimumX and maximumX.
                          transform.Rotate(0, touch.deltaPosition.x * sensitivityX, 0);

				    }
			        else 
                { 
				// Pitch-only mode keeps the current yaw and applies the negated pitch.
				rotationY += touch.deltaPosition.y * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
	
				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
				}
			}
        }
        #endregion
    }
    void Set_ArcherValues()
    {
        // Clamp ranges for each mission index 0–24; any other index keeps the inspector defaults
        // of ±60. Missions 21–24 allow yaw from -340, so the view can turn more than a full
        // circle.
        int missionVal = PlayerPrefs.GetInt("Value");
        if (missionVal == 0)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 100f; maximumX = 220f; minimumY = -20f; maximumY = 30f;
        }
        if (missionVal == 1)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 90f; maximumX = 240f; minimumY = -20f; maximumY = 40f;
        }
        if (missionVal == 2)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 90f; maximumX = 240f; minimumY = -20f; maximumY = 32f;
        }
        if (missionVal == 3)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 30f; maximumX = 190f; minimumY = -20f; maximumY = 32f;
        }
        if (missionVal == 4)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 120f; maximumX = 240f; minimumY = -20f; maximumY = 32f;
        }
        if (missionVal == 5)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 120f; maximumX = 220f; minimumY = -20f; maximumY = 32f;
        }
        if (missionVal == 6)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 90f; maximumX = 240f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 7)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 130f; maximumX = 250f; minimumY = -30f; maximumY = 36f;
        }
        if (missionVal == 8)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 120f; maximumX = 220f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 9)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 110f; maximumX = 230f; minimumY = -15f; maximumY = 43f;
        }
        if (missionVal == 10)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 120f; maximumX = 250f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 11)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 90f; maximumX = 250f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 12)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 130f; maximumX = 250f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 13)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 80f; maximumX = 280f; minimumY = -25f; maximumY = 38f;
        }
        if (missionVal == 14)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 70f; maximumX = 220f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 15)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 120f; maximumX = 250f; minimumY = -25f; maximumY = 38f;
        }
        if (missionVal == 16)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 125f; maximumX = 320f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 17)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 80f; maximumX = 280f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 18)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 50f; maximumX = 250f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 19)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 80f; maximumX = 230f; minimumY = -25f; maximumY = 38f;
        }
        if (missionVal == 20)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = 20f; maximumX = 250f; minimumY = -20f; maximumY = 38f;
        }
        if (missionVal == 21)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = -340f; maximumX = 380f; minimumY = -25f; maximumY = 38f;
        }
        if (missionVal == 22)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = -340f; maximumX = 580f; minimumY = -25f; maximumY = 38f;
        }
        if (missionVal == 23)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = -340f; maximumX = 580f; minimumY = -25f; maximumY = 38f;
        }
        if (missionVal == 24)
        {
            Debug.Log("mission # " + missionVal + 1 + " .. mission value = " + missionVal);
            minimumX = -340f; maximumX = 580f; minimumY = -25f; maximumY = 38f;
        }
    }


}
