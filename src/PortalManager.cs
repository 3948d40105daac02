using UnityEngine;

public class PortalManager : MonoBehaviour
{
    public void Teleport(GameObject _portal, GameObject _traveller)
    {
    }
}
