/*
 * Spins the object about its local Y axis at speed degrees per second.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour
{
    [SerializeField] private float speed;
    private void Start()
    {
    }
    private void Update()
    {
        transform.localEulerAngles += new Vector3(0, 1.0f, 0) * speed * Time.deltaTime;
    }
}
