using UnityEngine;

/// <summary>
/// The shell: flies from the cannon toward the aiming target when a live aim is lifted, and goes
/// back to rest at the cannon when it lands.
/// </summary>
public class _Bullet_Controls : MonoBehaviour
{
    #region Base Variables
    public bool BoolDidHitWoodBefore;
    public float ShootingPower = 1.5f;
    GameObject GameManScripts, CannonPos, TheCamera, AimingTarget;
    Renderer SpriteAiming;
    Rigidbody2D RbBullets;
    Vector3 RestPosition;
    bool AimWasShown;
    #endregion

    #region Start Method
    void Start()
    {
        GameManScripts = GameObject.FindGameObjectWithTag("GameManObj");
        CannonPos = GameObject.FindGameObjectWithTag("Player");
        TheCamera = GameObject.FindGameObjectWithTag("MainCamera");
        AimingTarget = GameObject.FindGameObjectWithTag("AimingTarget");
        SpriteAiming = GameObject.FindGameObjectWithTag("AimingSheet").GetComponent<Renderer>();
        RbBullets = GetComponent<Rigidbody2D>();
        RestPosition = transform.position;
    }
    #endregion

    #region Fire
    /// <summary>
    /// Runs after every Update, so the sheet seen here is the one __AimingScript left in the frame
    /// before the lift: a cancelled aim has hidden it, and nothing fires.
    /// </summary>
    void LateUpdate()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && AimWasShown == true
            && RbBullets.isKinematic == true && GameManScripts.GetComponent<__ManBullets>().NumOfBullets > 0)
        {
            RbBullets.isKinematic = false;
            RbBullets.velocity = (AimingTarget.transform.position - CannonPos.transform.position) * ShootingPower;
            GameManScripts.GetComponent<__ManBullets>().ShootBullets();
        }
        AimWasShown = SpriteAiming.enabled;
    }
    #endregion

    #region Landing
    void OnCollisionEnter2D(Collision2D Coll)
    {
        if (RbBullets.isKinematic == true)
            return;

        RbBullets.isKinematic = true;
        RbBullets.velocity = Vector2.zero;
        transform.position = RestPosition;

        TheCamera.GetComponent<__CameraTargetScript>().HoldCamera();
        if (GameManScripts.GetComponent<__ManBullets>().NumOfBullets == 0)
        {
            GameManScripts.GetComponent<__CountDownScript>().WaitAndSwitchMenu();
        }
    }
    #endregion

    #region Stop & Resume Shooting
    public void StopShooting()
    {
        AimingTarget.GetComponent<__AimingScript>().StopShooting();
    }

    public void ResumeShooting()
    {
        AimingTarget.GetComponent<__AimingScript>().ResumeShooting();
    }

    public void StopShootingAfterWin()
    {
        StopShooting();
    }
    #endregion
}
