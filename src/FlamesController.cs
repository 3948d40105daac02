using UnityEngine;

/// <summary>
/// Sets its napalm off every 5 seconds.
/// </summary>
public class FlamesController : MonoBehaviour
{
    public Napalm napalm;

    private void Start()
    {
        InvokeRepeating("Ignite", 5f, 5f);
    }

    private void Ignite()
    {
        StartCoroutine(napalm.Kaboom());
    }
}
