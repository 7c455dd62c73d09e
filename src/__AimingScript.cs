/*
 * Drives touch aiming for the cannon. Each frame, while aiming is allowed, it converts the first
 * finger's screen position to world space, clamps it to a box ahead of the cannon, moves the
 * aiming target there and stretches point 1 of the cannon's line renderer to it. It also starts or
 * stops the bullet's _Bullet_Controls based on the camera's x position. Aiming needs all of these:
 * AimingSheetShowable set, the camera not halted, the bullet's Rigidbody2D kinematic, the game not
 * paused, no cancelled touch and no StopShooting. Start hides the sheet, so
 * ShowAimingSheetShowable must be called before any aiming happens.
 */
using UnityEngine;

public class __AimingScript : MonoBehaviour
{

    #region Base Variable
    Renderer SpriteAiming;
    Transform Target;
    GameObject CannonPos;
    float CannonPosX, CannonPosY;
    Vector2 TouchPoint;
    Renderer SpriteRedCurser;
    /// <summary>
    /// Minimum horizontal reach of a touch. It is subtracted again after clamping, so the target's
    /// x ends up between the cannon's x and 30 units past it.
    /// </summary>
    public float DistanceOfTouch = 5f;
    public bool AimingSheetShowable = true;
    GameObject GameManScripts;
    /// <summary>
    /// CanceledTouch is set when a second finger lands and cleared only when the first finger ends,
    /// so one cancelled gesture cannot re-aim.
    /// </summary>
    bool ShootingStopped = false, CanceledTouch;
    GameObject BulletsScripts;
   LineRenderer Line;

    Transform CameraObj;
    public bool CheckOnce;
    /// <summary>
    /// Recomputed every frame from the camera's x position. While it is true, touches do not aim.
    /// </summary>
    public bool CameraHult;
    #endregion

    #region  Bullets
    Rigidbody2D RbBullets;
    #endregion

    #region Start method
    void Start()
    {
        //Find transform stuff
        Target = GameObject.FindGameObjectWithTag("AimingTarget").transform;

        //Find Sprite renderer
        SpriteAiming = GameObject.FindGameObjectWithTag("AimingSheet").GetComponent<Renderer>();
        SpriteRedCurser = GameObject.FindGameObjectWithTag("RedCurser").GetComponent<Renderer>();

        GameManScripts = GameObject.FindGameObjectWithTag("GameManObj");

        CannonPos = GameObject.FindGameObjectWithTag("Player");
        BulletsScripts = GameObject.FindGameObjectWithTag("Bullet");

        //Find Main Camera
        CameraObj = GameObject.FindGameObjectWithTag("MainCamera").transform;

        //Find Bullet RBS
        RbBullets = BulletsScripts.GetComponent<Rigidbody2D>();

        // The cannon position is cached once here, so the clamp box does not follow the cannon if
        // it moves later.
        CannonPosX = CannonPos.transform.position.x;
        CannonPosY = CannonPos.transform.position.y;
        
        // The LineRenderer lives on the Player object. Point 0 is anchored at the cannon once, and
        // only point 1 moves afterward.
        Line = CannonPos.GetComponent<LineRenderer>();

        SpriteAiming.enabled = false;
        SpriteRedCurser.enabled = false;

        SetupLineRenderer();
        HideAimingSheetShowable();
    }
    #endregion

    #region Update Method
    void Update()
    {
        #region Camera Bullets
        // Runs every frame, even with no touch. A camera x below 4 resumes bullet shooting; any
        // other x stops it and blocks aiming.
        if (CameraObj.position.x < 4f)
        {
            BulletsScripts.GetComponent<_Bullet_Controls>().ResumeShooting();
            CameraHult = false;

        }
        else
        {
            BulletsScripts.GetComponent<_Bullet_Controls>().StopShooting();
            CameraHult = true;
        }
        #endregion

        #region Touch
        if (Input.touchCount > 0) //Checking for at least one touch
        {
            // A kinematic bullet is used as the sign that no shot is in flight.
            if (AimingSheetShowable == true && CameraHult == false && RbBullets.isKinematic == true) //If the aiming sheet is true
            {
                if (GameManScripts.GetComponent<_ManagerScript>().paused == false && CanceledTouch == false && ShootingStopped == false)
                {

                    if (ShootingStopped == false)
                    {
                        //Get the touch first finger
                        TouchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

                        //Clamp this value to limit vertical and horizontal
                          TouchPoint.x = Mathf.Clamp(TouchPoint.x, CannonPosX + DistanceOfTouch, CannonPosX + 35f);
                          TouchPoint.y = Mathf.Clamp(TouchPoint.y, CannonPosY , CannonPosY + 35f);
                        // Example: with the cannon at x 0 and DistanceOfTouch 5, a touch at x 50
                        // clamps to 35 and then becomes 30, and a touch at x 2 clamps to 5 and
                        // then becomes 0.
                        TouchPoint.x = TouchPoint.x - DistanceOfTouch;
                        //Set the transform according to this value
                        Target.position = TouchPoint;

                        //Set the line renderer
                        Line.SetPosition(1, new Vector3(TouchPoint.x,TouchPoint.y, -0.01f));
                    }
                   
                    //if the finger lifts
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        // The target already sits at TouchPoint, so only z changes, from -0.01 to
                        // 0.1.
                        Line.SetPosition(1, new Vector3(Target.position.x, Target.position.y, 0.1f));
                    }

                    //Ok if he touches the screen
                    if (Input.GetTouch(0).phase == TouchPhase.Began && ShootingStopped == false || Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        SpriteAiming.enabled = true;
                        SpriteRedCurser.enabled = true;
                    }

                    //If the finger lifts, hide the aiming sprites
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        SpriteAiming.enabled = false;
                        SpriteRedCurser.enabled = false;
                    }

                    //If more than 1 Touches
                    if (Input.touchCount > 0 && Input.touchCount > 1)
                    {
                        if (Input.GetTouch(1).phase == TouchPhase.Began)
                        {
                            CanceledTouch = true;
                            SpriteAiming.enabled = false;
                            SpriteRedCurser.enabled = false;

                            Line.SetPosition(1, new Vector3(Target.position.x, Target.position.y, 0.1f));
                        }
                    }
                    
                }
                // This sits outside the pause and cancel check so that lifting the first finger
                // can clear CanceledTouch even while that check is failing.
                if(Input.touchCount > 0)
                {
                    if(Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        CanceledTouch = false;
                    }
                }
                 

            }//End if

            // Runs for any touch, whatever the sheet state, so the aim stays hidden for as long as
            // the bullet is non-kinematic.
            if (RbBullets.isKinematic == false) //Stopping any aiming while bullet is flying
            {
                SpriteAiming.enabled = false;
                SpriteRedCurser.enabled = false;
                Line.SetPosition(1, new Vector3(Target.position.x, Target.position.y, 0.1f));
            }
        }
        #endregion
    }
    #endregion

    #region Setup Line Renderer
    void SetupLineRenderer()
    {
        Line.SetPosition(0, CannonPos.transform.position);
        // The line draws on the "Play" sorting layer at order 0.
        Line.sortingLayerName = "Play";
        Line.sortingOrder = 0;
    }
    #endregion

   /// <summary>
   /// Sets the flag that blocks aiming and hides the aim visuals at once. ResumeShooting only
   /// clears the flag, and the sprites reappear on the next touch Began or Moved.
   /// </summary>
   public void StopShooting()
    {
        Debug.Log("Stop Shooting Is Called");
        ShootingStopped = true;
        Line.SetPosition(1, new Vector3(Target.position.x, Target.position.y, 0.1f));

        SpriteAiming.enabled = false;
        SpriteRedCurser.enabled = false;

    }

    public void ResumeShooting()
    {
        ShootingStopped = false;
    }

    public void ShowAimingSheetShowable()
    {
        AimingSheetShowable = true;
    }

    public void HideAimingSheetShowable()
    {
        AimingSheetShowable = false;
    }


}
