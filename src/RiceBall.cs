/*
 * Holds the canAttach flag, which PortalManager sets to true after it teleports a ball.
 */
using UnityEngine;

public class RiceBall : MonoBehaviour
{
    public bool canAttach = true;
}
