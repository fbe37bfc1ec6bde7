/*
 * Declares a component that has no fields or methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DominoPen : MonoBehaviour
{

}
