using UnityEngine;

public class FlamesController : MonoBehaviour
{
    public Napalm napalm;
}
