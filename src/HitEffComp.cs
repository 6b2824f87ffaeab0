/*
 * Plays the hit animation state at once and a sound; Play needs the Animator cached in Start.
 */
using GameJamEngine;
using UnityEngine;

public class HitEffComp : MonoBehaviour
{
    public AudioClip maskSound;
    private Animator m_Animator;
    private void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    public void Play()
    {
        m_Animator.CrossFade("hit", 0);
        Singleton<AudioManager>.Instance.PlaySound(maskSound, 1f);
    }
}
