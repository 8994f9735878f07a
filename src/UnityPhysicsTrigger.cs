using UnityEngine;

/// <summary>
/// Remembers which object is inside this object's trigger; string.Empty when none.
/// </summary>
public class UnityPhysicsTrigger : MonoBehaviour
{
    public string object_name = string.Empty;

    void OnTriggerEnter(Collider other)
    {
        object_name = other.name;
    }

    void OnTriggerExit(Collider other)
    {
        if (object_name == other.name)
        {
            object_name = string.Empty;
        }
    }
}
