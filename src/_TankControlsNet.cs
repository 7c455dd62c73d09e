using UnityEngine;

public class _TankControlsNet : MonoBehaviour
{
    public GameObject Bullets, AimingSheet, Cannon;
    Vector2 VectorCannon;
    public GameObject Clone;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Cached every frame so ShootBullets spawns at the cannon's current position rather than
        // where it started.
        VectorCannon = new Vector2(Cannon.transform.position.x, Cannon.transform.position.y);
    }

    #region Shoot Bullets
    public void ShootBullets()
    {
        // Spawns one unit above the cannon and takes the cannon's local rotation, so parenting the
        // cannon changes the shell's heading.
        Clone = Instantiate(Bullets, new Vector2(VectorCannon.x, VectorCannon.y + 1), Cannon.transform.localRotation);

        Debug.Log(" Cordenates -- -- -- " + VectorCannon.x + VectorCannon.y);

        // The force is relative to the shell's own rotation, along its +x axis, which _CannonPoint
        // turns toward the target.
        Clone.GetComponent<Rigidbody2D>().AddRelativeForce(Vector3.right);
    }
    #endregion
}
