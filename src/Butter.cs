using UnityEngine;

/// <summary>
/// The butter pat; goes back to where it started when it falls off the level.
/// </summary>
public class Butter : MonoBehaviour
{
    private Vector3 _spawnPosition;

    private void Awake()
    {
        _spawnPosition = transform.position;
    }

    public void ResetButter()
    {
        transform.position = _spawnPosition;
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.velocity = Vector3.zero;
        }
    }
}
