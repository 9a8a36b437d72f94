/*
 * Marker component that lets other scripts recognise a head with GetComponent.
 */
using UnityEngine;

public class Head : MonoBehaviour {
}
