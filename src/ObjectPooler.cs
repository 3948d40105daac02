using UnityEngine;

public class ObjectPooler : MonoSingleton<ObjectPooler>
{
    public GameObject SpawnObject(ObjectPoolType _type, Vector3 _position, Quaternion _rotation)
    {
        return null;
    }
}
