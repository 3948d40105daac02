using UnityEngine;

/// <summary>
/// Trigger volume below the level: reports every collider that falls into it.
/// </summary>
public class KillZone : MonoBehaviour
{
    public delegate void OnObjectKilled(Collider _collider);

    public event OnObjectKilled ObjectKilled;

    private void OnTriggerEnter(Collider _other)
    {
        if (ObjectKilled != null)
        {
            ObjectKilled.Invoke(_other);
        }
    }
}
