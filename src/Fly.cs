/*
 * Pushes a body along its forward axis and spawns one Detonator effect when it climbs to height 10
 * or touches a Domino. The effect is removed after two seconds.
 */
using UnityEngine;

public class Fly : MonoBehaviour {
	public GameObject Detonator;
    bool done = false;

    // Update is called once per frame
    void Update () {
        base.GetComponent<Rigidbody> ().AddForce (transform.forward * Time.deltaTime * 500f);
        if (transform.position.y>=10) {
            Explode ();
        }
    }

    /// <summary>
    /// The done flag stops repeat calls from spawning more effects.
    /// </summary>
    void Explode() {
        if (!done) {
            done = true;
            GameObject d = Instantiate (Detonator, transform.position, Quaternion.identity);
            Destroy (d, 2f);
        }
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Domino") {
            Destroy (gameObject);
            Explode ();
        }
    }
}
