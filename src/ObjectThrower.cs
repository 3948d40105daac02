/*
 * Pushes every non-kinematic rigidbody in the scene with one shared velocity change and torque,
 * skipping objects in the exclude list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectThrower : MonoBehaviour
{
    public List<GameObject> excludeList;

    public bool throwObj;

    public void ThrowObjects(float x, float y, float z, float torqueX, float torqueY, float torqueZ)
    {
        // The scene is searched on each call, so the cost grows with the number of active
        // rigidbodies.
        var physicsObjects = FindObjectsOfType<Rigidbody>();
        for (int i = 0; i < physicsObjects.Length; i++)
        {

            if (!excludeList.Contains(physicsObjects[i].gameObject))
            {

                // get kinematic for each object 
                if (!physicsObjects[i].isKinematic)
                {
                    // Input is scaled down: x = 10 adds 0.7 units per second of velocity
                    // regardless of mass.
                    physicsObjects[i].AddForce(new Vector3(x, y, z) * 0.07f, ForceMode.VelocityChange);
                    physicsObjects[i].AddTorque(new Vector3(torqueX, torqueY, torqueZ) * 5);
                }

            }
        }
        // Clears the request flag once the throw has been applied.
        throwObj = false;
    }

    public void ThrowRadius(Vector3 pos, float radius, float x, float y, float z, float torqueX, float torqueY, float torqueZ)
    {

    }


}
