/*
 * Each frame, turns this object about the z axis so its x axis points at Target; a target straight
 * above gives 90 degrees.
 */
using UnityEngine;

public class _CannonPoint : MonoBehaviour {

    public GameObject Target;
    Vector3 vec;

    // Update is called once per frame
    void Update()
    {
        Vector3 diff = Target.transform.position - transform.position;

        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
    }
}
