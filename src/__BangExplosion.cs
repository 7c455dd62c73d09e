/*
 * Grows the object uniformly every frame until its scale passes maxSize, then destroys it.
 */
using UnityEngine;

public class __BangExplosion : MonoBehaviour
{
  
    public float maxSize = 9;
    public float growthRate = 1.5f;

    public float scale = 1;

    void Update()
    {
        transform.localScale = Vector2.one * scale;
        // With the defaults, growing from 1 to past 9 at 1.5 per second takes about 5.3 seconds.
        scale += growthRate * Time.deltaTime;
        if (scale > maxSize)
            Destroy(gameObject);
    }
}
