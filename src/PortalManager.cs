using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalManager : MonoBehaviour
{
    /// <summary>
    /// Portals in pairs: 0 with 1, 2 with 3, and so on.
    /// </summary>
    public List<Portal> portals;

    /// <summary>
    /// Moves the traveller onto the entered portal's pair, which stays shut for 3 s so as not to
    /// send it straight back.
    /// </summary>
    public void Teleport(GameObject _portal, GameObject _traveller)
    {
        Portal exit = portals[portals.FindIndex(_p => _p.gameObject == _portal) ^ 1];
        _traveller.transform.position = exit.transform.position;
        _traveller.GetComponentInParent<RiceBall>().canAttach = true;
        exit.appearEffect.Play();
        StartCoroutine(Shut(exit));
    }

    private IEnumerator Shut(Portal _exit)
    {
        _exit.triggerable = false;
        yield return new WaitForSeconds(3f);
        _exit.triggerable = true;
    }
}
