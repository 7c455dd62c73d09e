/*
 * Schedules this object to be destroyed lifetime seconds (3.5 by default) after Start.
 */
using UnityEngine;

public class __DestroyAfterTime : MonoBehaviour
{

    public float lifetime = 3.5f;

    void Start()
    {
        DestroyExplosion();
    }

    public void DestroyExplosion()
    {
        Destroy(gameObject, lifetime);
    }
}
