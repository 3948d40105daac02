using UnityEngine;

/// <summary>
/// The level's audio.
/// </summary>
public class LevelAudio : MonoBehaviour
{
}
