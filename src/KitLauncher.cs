/*
 * Launches a projectile once per arming: Ready unfreezes the body, and the first Domino or Hitter
 * collision while armed refreezes it and spawns ToFly at FakeToFly's position and rotation.
 */
using UnityEngine;

public class KitLauncher : MonoBehaviour
{
    public GameObject ToFly;
    public GameObject FakeToFly;

    bool ready;

    public void Ready()
    {
        ready = true;
        GetComponent<Rigidbody>().isKinematic = false;
       
    }

    public void Reset() { ready = false; }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Domino" || other.gameObject.tag == "Hitter")
        {
            if (ready)
            {
                GetComponent<Rigidbody>().isKinematic = true;
                Instantiate(ToFly, FakeToFly.transform.position, FakeToFly.transform.rotation);
                // Clearing the flag stops later hits from spawning more until Ready is called
                // again.
                ready = false;
            }
        }
    }
}
