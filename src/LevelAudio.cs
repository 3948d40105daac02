using UnityEngine;

/// <summary>
/// The level's music source.
/// </summary>
public class LevelAudio : MonoBehaviour
{
    public AudioSource music;
}
