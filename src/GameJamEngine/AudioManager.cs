using UnityEngine;

namespace GameJamEngine
{
    /// <summary>
    /// Plays the game's sounds through one kept AudioSource and holds the master volume.
    /// </summary>
    public class AudioManager : Singleton<AudioManager>
    {
        private AudioSource _source;

        public float Volume
        {
            get { return AudioListener.volume; }
            set { AudioListener.volume = value; }
        }

        /// <summary>
        /// Makes the AudioSource that PlaySound uses, kept across scene loads.
        /// </summary>
        public void Setup()
        {
            GameObject go = new GameObject("[AudioManager]");
            _source = go.AddComponent<AudioSource>();
            SingletonManager.Retain(go);
        }

        public void PlaySound(AudioClip clip, float volume)
        {
            _source.PlayOneShot(clip, volume);
        }
    }
}
