/*
 * Each frame, slides this object along x to a Bullet-tagged object's x, clamped between the
 * farLeft and farRight x positions, leaving y and z unchanged.
 */
using UnityEngine;

public class ProjectileFollow : MonoBehaviour {

    public Transform projectile;
    public Transform farLeft;
    public Transform farRight;
    GameObject[] bullets;

	// Update is called once per frame
	void Update () {
        bullets = GameObject.FindGameObjectsWithTag("Bullet");
        if (bullets.Length == 0)
            return;
        // GetUpperBound(0) is Length - 1, so with three bullets index 2 is followed.
        int lastBullet = bullets.GetUpperBound(0);
            projectile = bullets[lastBullet].transform;
        Vector3 temp = transform.position;
        temp.x = projectile.position.x;
        temp.x = Mathf.Clamp(temp.x, farLeft.position.x, farRight.position.x);
        transform.position = temp;
	}
}
