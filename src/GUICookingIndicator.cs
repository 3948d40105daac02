using UnityEngine;

/// <summary>
/// Cooking progress shown over a food, facing the camera of the food's team.
/// </summary>
public class GUICookingIndicator : MonoBehaviour
{
    public Camera mainCamera;
}
