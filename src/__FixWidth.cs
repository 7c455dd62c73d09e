/*
 * Sets the main camera's orthographic size so that the visible width is always 2 × FixedWidth, 31
 * units by default, on any aspect ratio. It then shifts CameraBounds vertically by the size's
 * difference from 9.
 */
using UnityEngine;
using UnityEngine.UI;

public class __FixWidth : MonoBehaviour
{

    float height, width;

    public float FixedWidth = 15.5f;

    Camera cam;
    public GameObject CameraBounds;

    // Use this for initialization
    void Start()
    {
        FixWidth();
    }


    public void FixWidth()
    {
        cam = Camera.main;
        float OrthographicSize = FixedWidth / cam.aspect;
        cam.orthographicSize = OrthographicSize;

        // For example, at a 16:9 aspect the size is about 8.72, so the bounds move down about
        // 0.28. Because the shift is added to the current position, each call moves the bounds
        // again.
        float SizeChange = OrthographicSize - 9f;
        CameraBounds.transform.position = new Vector2(CameraBounds.transform.position.x, CameraBounds.transform.position.y + SizeChange);

        Debug.Log("Change : " + SizeChange);
    }

}
