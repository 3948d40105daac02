using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoSingleton<ObjectPooler>
{
    /// <summary>
    /// The prefab of each ObjectPoolType, in the enum's order.
    /// </summary>
    public List<GameObject> prefabs;

    private List<GameObject>[] _pools = { new List<GameObject>(), new List<GameObject>() };

    /// <summary>
    /// Places and activates a free object of the type's pool, or a new copy of its prefab.
    /// </summary>
    public GameObject SpawnObject(ObjectPoolType _type, Vector3 _position, Quaternion _rotation)
    {
        List<GameObject> pool = _pools[(int)_type];
        GameObject spawned = pool.Find(_pooled => _pooled && !_pooled.activeSelf);
        if (spawned == null)
        {
            spawned = Instantiate(prefabs[(int)_type], transform);
            pool.Add(spawned);
        }
        spawned.transform.position = _position;
        spawned.transform.rotation = _rotation;
        spawned.SetActive(true);
        return spawned;
    }
}
