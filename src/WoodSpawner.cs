/*
 * Breaks a wood piece when any 2D trigger enters it: spawns WoodDestAnim, adds a WoodCollider if
 * the bullet already hit wood, then marks the bullet and destroys itself.
 */
using UnityEngine;

public class WoodSpawner : MonoBehaviour {

    public Transform WoodDestAnim;
    public Transform WoodCollider;
    private GameObject BulletsObj;
    private bool ExplosionInvoked;

    // Use this for initialization
    void Start () {
        // One Bullet-tagged object found at Start is cached, and its flag is read on every later
        // hit.
        BulletsObj = GameObject.FindGameObjectWithTag("Bullet");
	}

    void OnTriggerEnter2D(Collider2D Coll)
    {

        if (ExplosionInvoked == false)
        {
            Debug.Log(" Wood Clone called WWWOOOOOOOOOOOOOOOOOOOOOOODY");
            Instantiate(WoodDestAnim, transform.position, transform.rotation);
            ExplosionInvoked = true;
            if (BulletsObj.GetComponent<_Bullet_Controls>().BoolDidHitWoodBefore == true)
            {
                Instantiate(WoodCollider, transform.position, transform.rotation);
            }
            BulletsObj.GetComponent<_Bullet_Controls>().BoolDidHitWoodBefore = true;
            Destroy(this.gameObject, 0f);
        }
    }
  }
