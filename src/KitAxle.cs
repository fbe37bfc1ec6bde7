/*
 * Fires the animator's HIT trigger whenever an object tagged Domino or Hitter collides with it.
 */
using UnityEngine;

public class KitAxle : MonoBehaviour
{
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Domino" || other.gameObject.tag == "Hitter")
            GetComponent<Animator>().SetTrigger("HIT");
    }
}
