using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the cooking indicators shown during a level; the level disposes them when it ends.
/// </summary>
public class GUICookingIndicatorCache : MonoBehaviour
{
    public static GUICookingIndicatorCache Instance;

    public List<GameObject> indicators = new List<GameObject>();

    private void Awake()
    {
        Instance = this;
    }

    public void Dispose()
    {
        foreach (GameObject indicator in indicators)
        {
            Destroy(indicator);
        }
        indicators.Clear();
    }
}
