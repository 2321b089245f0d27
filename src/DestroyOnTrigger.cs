/*
 * Destroys any object whose collider enters this object's trigger.
 */
using UnityEngine;

public class DestroyOnTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other) {
        Destroy(other.gameObject);
    }
}
