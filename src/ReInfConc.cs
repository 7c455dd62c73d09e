/*
 * Makes a block take two bullet hits: the first swaps its sprite to ConcAfterImpact and sets
 * WasHitBefore, the second spawns ReInfConcExpAnim at its pose and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReInfConc : MonoBehaviour {

    public Transform ReInfConcExpAnim;
    public bool WasHitBefore;
    public Sprite ConcAfterImpact;

    void OnCollisionEnter2D(Collision2D Coll)
    {
        // WasHitBefore is public, so a block set true in the scene breaks on its first bullet.
        if (Coll.gameObject.tag == "Bullet" && WasHitBefore == true)
        {
            Instantiate(ReInfConcExpAnim, transform.position, transform.rotation);
            Destroy(gameObject, 0f);
        }
        else if (Coll.gameObject.tag == "Bullet" && WasHitBefore == false)
        {
            StartCoroutine(whatWillHappenOnCollision());
        }
    }


    IEnumerator whatWillHappenOnCollision()
  {
  GetComponent<SpriteRenderer>().sprite = ConcAfterImpact;
  WasHitBefore = true;
  yield return new WaitForSeconds (5.5f);
  }
    }
