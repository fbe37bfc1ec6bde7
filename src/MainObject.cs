/*
 * Points at another object, and SaveLoad reads the Identity from Main instead of from this object.
 */
using UnityEngine;

public class MainObject : MonoBehaviour {

    public GameObject Main;
}
