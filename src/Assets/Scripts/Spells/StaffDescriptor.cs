/*
 * Component that holds one serialized description text, editable in the Unity inspector.
 */
using UnityEngine;

public class StaffDescriptor : MonoBehaviour {
    public string description;
}
