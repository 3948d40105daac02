/*
 * An empty behaviour that adds no data or logic to its GameObject.
 */
using UnityEngine;

public class HotDog : MonoBehaviour
{
}
