// Plain stand-in for the Unity parts the game's scripts use (audio, animator, camera, render texture,
// particles, sprites, tilemap, UI graphics): only the members they call. What a player would hear or
// see goes to Debug.Log.
using UnityEngine.Experimental.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// CrossFade here only logs the state name and ignores the transition duration, whereas Unity's
    /// Animator blends into that state over the given normalized time.
    /// </summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;

        public void Play() => Sound(clip, volume);
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Sound(clip, volume * volumeScale);

        void Sound(AudioClip played, float level)
        {
            if (!mute) Debug.Log("Sound " + played?.name + " at volume " + level * AudioListener.volume);
        }
    }

    public static class AudioListener
    {
        /// <summary>The master volume.</summary>
        public static float volume { get; set; } = 1;
    }

    public class Animator : Behaviour
    {
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Debug.Log(name + " animates " + stateName);
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public readonly int width, height, depth;

        public RenderTexture(int width, int height, int depth, DefaultFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
    }

    /// <summary>Plays from the start; a non-looping system dies after its duration.</summary>
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5;
        float age;
        bool playing = true;

        void Update()
        {
            age += Time.deltaTime;
            if (!loop && age >= duration) playing = false;
        }

        /// <summary>
        /// IsAlive ignores withChildren and reads one flag, so Stop makes it false at once; in
        /// Unity, Stop by default only ends emission and IsAlive stays true until the existing
        /// particles die.
        /// </summary>
        public bool IsAlive(bool withChildren) => playing;
        public void Stop() => playing = false;
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size;
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Component
    {
        public Vector3 cellSize = Vector3.one;

        public Vector3Int WorldToCell(Vector3 position)
        {
            Vector3 local = position - transform.position;
            return new Vector3Int((int)System.Math.Floor(local.x / cellSize.x), (int)System.Math.Floor(local.y / cellSize.y), (int)System.Math.Floor(local.z / cellSize.z));
        }

        public Vector3 CellToWorld(Vector3Int cell) => transform.position + Vector3.Scale(new Vector3(cell.x, cell.y, cell.z), cellSize);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget = true;
        public bool maskable = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic { }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.Experimental.Rendering
{
    public enum DefaultFormat { LDR, HDR }
}

namespace UnityEngine.Rendering
{
}
