/*
 * Counts the distinct other objects touching this one in the latest physics step. FixedUpdate
 * clears the tally and OnCollisionStay refills it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropCollisionTracker : MonoBehaviour
{
    private List<Transform> colObjects = new List<Transform>();
    public int collidingObjects;

    private void FixedUpdate()
    {
        collidingObjects = 0;
        colObjects.Clear();
    }

    private void OnCollisionStay(Collision _other)
    {
        AddCollision(_other);
    }

    private void AddCollision(Collision _other)
    {
        // Skips self-contacts and transforms already counted this step.
        if (_other.transform == transform || colObjects.Contains(_other.transform))
            return;

        colObjects.Add(_other.transform);
        collidingObjects++;
    }
}
