/*
 * Holds a set of switch objects frozen at their recorded start poses until an object tagged
 * Domino, Hitter or Ball enters its trigger, then releases them. Ready enables the trigger
 * collider. Reset disables it, refreezes the objects and moves them back. done limits the release
 * to the first qualifying entry after each Reset.
 */
using UnityEngine;

public class Pusher : MonoBehaviour
{

	public GameObject[] SwitchObject;
    /// <summary>
    /// Must have at least as many entries as SwitchObject, because Start fills both arrays by the
    /// same index.
    /// </summary>
    public Vector3[] startpos;
    public Quaternion[] startrot;
    bool ready;
    bool done;

    void Start()
    {
        int i = 0;
        foreach (var go in SwitchObject)
        {
            startpos[i] = go.transform.position;
            startrot[i] = go.transform.rotation;

            i++;
        }
    }

    public void Ready()
    {
        ready = true;
        Init();
    }

    public void Reset()
    {
        ready = false;
        done = false;

        Init();
        // ready is false at this point, so Push sets every body kinematic before ResetPos restores
        // the poses.
        Push();
        ResetPos();
    }

    void Init()
    {
        GetComponent<Collider>().enabled = ready;
    }

    void Push()
    {
        int i = 0;
        foreach (var go in SwitchObject)
        {

            go.GetComponent<Rigidbody>().isKinematic = !ready;

            i++;
        }
    }

    void ResetPos()
    {
        int i = 0;
        foreach (var go in SwitchObject)
        {
            go.transform.position = startpos[i];
            go.transform.rotation = startrot[i];

            i++;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (done)
            return;

        // The collider is enabled only after Ready, so this release cannot happen while the kit is
        // reset.
        if (other.gameObject.tag == "Domino" || other.gameObject.tag == "Hitter" || other.gameObject.tag == "Ball")
        {
            done = true;

            Push();
        }

    }

}
