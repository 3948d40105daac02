using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Five-second mode HUD: the dirt meter, whose fill the results dial shows.
/// </summary>
public class GUIFiveSecond : MonoBehaviour
{
	public Image dirtFill;
}
