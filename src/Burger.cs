/*
 * Has no members; the kitchen props add it to burger foods as their kind.
 */
using UnityEngine;

public class Burger : MonoBehaviour
{
}
