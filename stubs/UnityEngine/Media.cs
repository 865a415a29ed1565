// Stand-in for the game engine (Unity), not the engine itself: sprites, text, sound and particles.
// Nothing is drawn or heard: art and clips are blank named placeholders, and a source that starts
// playing prints its clip's name.
using System;

namespace UnityEngine
{
    public enum TextAnchor
    {
        LowerCenter
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool isPlaying;

        public void Play()
        {
            if (clip)
            {
                isPlaying = true;
                Console.WriteLine("sound: " + clip.name);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // Particles are not drawn.
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }
}
