using UnityEngine;

/// <summary>
/// A player's place in the level: where it started and the bounds it is in.
/// </summary>
public class PlayerToken : MonoBehaviour
{
    public Vector3 startPosition;
    public BoundsLogic currentBounds;
}
