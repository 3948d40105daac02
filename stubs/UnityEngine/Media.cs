// Stand-in for Unity's assets and media components (UnityEngine: Sprite, Font, Texture2D,
// AudioClip, AudioSource, ParticleSystem, MeshFilter, Camera, Screen): plain holders that record
// what they were told.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Font : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public static Texture2D whiteTexture { get; } = new Texture2D { name = "white" };
    }
    public class AudioClip : Object { }
    public class MeshFilter : Component { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>Every clip played on this source, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayDelayed(float delay) => played.Add(clip);
        public void Stop() { }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => played.Add(oneShot);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();
        /// <summary>A plain front view: one world unit is a hundred pixels from the screen centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(Screen.width / 2f + d.x * 100f, Screen.height / 2f + d.y * 100f, d.z);
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
