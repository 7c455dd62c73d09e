/*
 * Moves this camera target to follow the bullet's x position, clamped between two limit objects
 * and held at the left limit's height. HoldCamera freezes following for a while through a
 * coroutine, then re-enables it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class __CameraTargetScript : MonoBehaviour
{
    #region Base Variables
    public bool MoveCamera = true;
    Transform BulletLocation;
    Transform LeftLimit, RightLimit;
    GameObject ManScripts,TheCamera;
    Vector2 MessagePos;
    #endregion

    #region Quaternions
    public Quaternion rotation = Quaternion.identity;
    #endregion

    #region Start Method
    void Start()
    {
        TheCamera = GameObject.FindGameObjectWithTag("MainCamera");
        ManScripts = GameObject.FindGameObjectWithTag("GameManObj");
        BulletLocation = GameObject.FindGameObjectWithTag("Bullet").transform;
        LeftLimit = GameObject.FindGameObjectWithTag("CamLeftLimit").transform;
        RightLimit = GameObject.FindGameObjectWithTag("CamRightLimit").transform;
    }
    #endregion

    #region Update Method
    void Update()
    {
        float target = BulletLocation.position.x;
        float LeftTarget = LeftLimit.position.x;
        float RightTarget = RightLimit.position.x;
        // The height always comes from the left limit, so the target moves only horizontally.
        float CamHeight = LeftLimit.position.y;
       
        if (MoveCamera == true)
        {
          
           // Uses strict comparisons. If the bullet sits exactly on a limit, no branch runs and
           // the target keeps its last position.
           if (target > LeftTarget && target < RightTarget)
            {
                transform.position = new Vector2(target, CamHeight);
            }
            else if(target < LeftTarget)
            {
                transform.position = new Vector2(LeftTarget,CamHeight);
            }else if(target > RightTarget)
            {
                transform.position = new Vector2(RightTarget, CamHeight);
            }

        }
        
    }
    #endregion

    #region Hold Camera
    public void HoldCamera()
    {
        MoveCamera = false;
        // Each call starts a separate coroutine, looked up by name. With overlapping holds, the
        // first one to finish turns following back on.
        StartCoroutine("WaitForFewSeconds");
    }
    IEnumerator WaitForFewSeconds()
    {
        MessagePos = new Vector2(TheCamera.transform.position.x, TheCamera.transform.position.y);

        #region Wait Time
        // The hold lasts 1 second. When the game manager's __ManBullets reports zero bullets, it
        // lasts 1.3 seconds more, 2.3 seconds in total.
        yield return new WaitForSeconds(1f);

        if (ManScripts.GetComponent<__ManBullets>().NumOfBullets == 0)
        {
           
            yield return new WaitForSeconds(1.3f);

        }
        #endregion

        MoveCamera = true; //Reset back new transform
    }
    #endregion

}
