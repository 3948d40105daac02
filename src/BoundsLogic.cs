using UnityEngine;

/// <summary>
/// The play area of a level, given by the box of its collider.
/// </summary>
public class BoundsLogic : MonoBehaviour
{
    public Collider area;

    public bool PointInBounds(Vector3 _point)
    {
        return area.bounds.Contains(_point);
    }
}
