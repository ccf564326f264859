/*
 * Declares an empty Unity component with no fields, methods or callbacks.
 */
using UnityEngine;

public class AmazonIAPManager : MonoBehaviour {
}
