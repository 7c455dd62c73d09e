using UnityEngine;

public class ProjectileFollow : MonoBehaviour {

    public Transform projectile;
    public Transform farLeft;
    public Transform farRight;
    GameObject[] something;

	// Update is called once per frame
	void Update () {
        // Searched again every frame, so newly spawned bullets are picked up and an empty result
        // leaves the camera where it is.
        something = GameObject.FindGameObjectsWithTag("Bullet");
        if (something.Length == 0)
            return;
        int i = 0;
        // The highest index of the found array, e.g. 3 bullets gives index 2.
        int something1 = something.GetUpperBound(i);
            projectile = something[something1].transform;
        Vector3 temp = transform.position;
        temp.x = projectile.position.x;
        // Only x follows the bullet, held between farLeft and farRight; y and z stay unchanged.
        temp.x = Mathf.Clamp(temp.x, farLeft.position.x, farRight.position.x);
        transform.position = temp;
	}
}
