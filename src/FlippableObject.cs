using UnityEngine;

/// <summary>
/// A food character the players flip around. Remembers where it spawned so it can be put back.
/// </summary>
public class FlippableObject : MonoBehaviour
{
    public bool possessed;
    public Vector3 _spawnPosition;

    private void Awake()
    {
        _spawnPosition = transform.position;
    }

    /// <summary>
    /// Puts the character back at its spawn, at rest. A fallen character is also let go of by its
    /// player (_dropPossession).
    /// </summary>
    public void ResetCharacter(bool _dropPossession)
    {
        transform.position = _spawnPosition;
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;
        }
        if (_dropPossession)
        {
            possessed = false;
        }
    }
}
