/*
 * Moves this object to the first touch's world point, kept inside a box above and right of the
 * cannon, and draws a line from the cannon to Target. Start caches the cannon position and sets
 * the line's start, while Update moves the line's end and shows the AimingSheet sprite while a
 * touch is held.
 */
using UnityEngine;

public class TouchAim : MonoBehaviour
{

    public Transform Target;
    public GameObject CannonPos;
    GameObject AimingSheet;

    private float CannonPosX;
    private float CannonPosY;
    private Vector2 TouchPoint;

    public LineRenderer Line;

    // Use this for initialization
    void Start()
    {
        AimingSheet = GameObject.FindGameObjectWithTag("AimingSheet");
        // Read once, so the clamp box does not follow a cannon that moves later.
        CannonPosX = CannonPos.transform.position.x;
        CannonPosY = CannonPos.transform.position.y;
        SetupLineRenderer();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            TouchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            // With the cannon at x=2, a touch at x=20 is held at 14 and one at x=-5 at 2.
            TouchPoint.x = Mathf.Clamp(TouchPoint.x, CannonPosX, CannonPosX + 12);
            TouchPoint.y = Mathf.Clamp(TouchPoint.y, CannonPosY, CannonPosY + 35);
            gameObject.transform.position = TouchPoint;
            Line.SetPosition(1, new Vector3(Target.position.x, Target.position.y, -0.01f));
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                AimingSheet.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Line.SetPosition(1, new Vector3(Target.position.x, Target.position.y, +0.1f));
                AimingSheet.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    void SetupLineRenderer()
    {
        // Set only here, so the line's start stays at the cannon's position at Start.
        Line.SetPosition(0, CannonPos.transform.position);
        Line.sortingLayerName = "Play";
        Line.sortingOrder = 0;
    }
}
