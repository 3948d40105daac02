// Stand-in for Unity's assets and media components (UnityEngine: Sprite, Font, Texture2D,
// AudioClip, AudioSource, ParticleSystem, MeshFilter, Camera, Screen): plain holders; sound and
// particles are not played.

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
        public void PlayDelayed(float delay) { }
        public void Stop() { }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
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
