using UnityEngine;

/// <summary>
/// The two team cameras of a split screen: CameraA for team A, CameraB for the other.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance;

    public GameObject CameraA;
    public GameObject CameraB;

    private void Awake()
    {
        Instance = this;
    }
}
