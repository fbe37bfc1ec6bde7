/*
 * Passes Ready and Reset on to the Pusher on theSwitch. Readying the kit therefore arms the
 * switch's trigger, and resetting it refreezes and repositions the switch's objects.
 */
using UnityEngine;

public class Switcher : MonoBehaviour {

    bool ready;
    public GameObject theSwitch;


    public void Ready()
    {
        ready = true;

        theSwitch.GetComponent<Pusher>().Ready();
    }

    public void Reset()
    {
        ready = false;

        theSwitch.GetComponent<Pusher>().Reset();
    }


    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Domino")
        {
        }
            
        if (other.gameObject.tag == "Pusher")
        {
        }

    }
}
