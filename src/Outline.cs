using UnityEngine;

/// <summary>
/// Highlight drawn around an object while enabled.
/// </summary>
public class Outline : MonoBehaviour
{
    public void Disable()
    {
        enabled = false;
    }
}
