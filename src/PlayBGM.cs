using UnityEngine;

public class PlayBGM : MonoBehaviour
{
    private AudioSource audioSource;
    private AudioClip audioClip;
    void Awake()
    {
        // Requires an AudioSource on this object; Start plays it.
        audioSource = this.gameObject.GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        audioSource.Play();
    }
}
