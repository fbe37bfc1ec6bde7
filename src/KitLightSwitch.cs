/*
 * Sets every Light-tagged object's intensity to the current level, either at once on Reset or when
 * a Domino or Pusher collides with it.
 */
using UnityEngine;

public class KitLightSwitch : MonoBehaviour {


    bool ready;
    GameObject[] lights;

    float intense = 0.75f;

    void Start()
    {
        lights = GameObject.FindGameObjectsWithTag("Light");
    }

    public void Ready()
    {
        ready = true;

        // The dim level is only stored here and takes effect at the next qualifying collision,
        // while Reset applies 0.75 immediately.
        intense = 0.05f;
    }

    public void Reset()
    {
        ready = false;
        intense = 0.75f;
        SwitchLight();
    }

    void SwitchLight()
    {

        foreach (var l in lights)
        {
            l.GetComponent<Light>().intensity = intense;
        }
    }



    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Domino" || other.gameObject.tag == "Pusher")
        {
            SwitchLight();
        }
    }
}
