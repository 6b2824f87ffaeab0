/*
 * Transition overlay that outlives scene loads and is reached through a static Instance. ToMask
 * plays the mask animation and sound and makes the background block raycasts, and ToNoMask
 * reverses this.
 */
using UnityEngine;
using DG.Tweening;
using GameJamEngine;
using UnityEngine.UI;

public class RCanvasController : MonoBehaviour
{
    public static RCanvasController Instance;
    public Animator _anim;
    public Image bg;

    public AudioClip maskSound;
    public AudioClip noMaskSound;
    void Awake()
    {
        // Keeping the overlay across scene loads lets MenuUI call ToNoMask after the next scene
        // has loaded.
        DontDestroyOnLoad(this.gameObject);
        Instance = this;
        _anim = this.GetComponent<Animator>();
        // Starts unmasked so the overlay does not block clicks.
        bg.raycastTarget = false;
        bg.maskable = false;
    }

    public void ToMask()
    {
        bg.raycastTarget = true;
        bg.maskable = true;
        _anim.CrossFade("RCanvasToMask", 0);
        Singleton<AudioManager>.Instance.PlaySound(maskSound, 1.0f);
    }

    public void ToNoMask()
    {
        _anim.CrossFade("RCanvasToNoMask",0);
        Singleton<AudioManager>.Instance.PlaySound(noMaskSound, 1.0f);
        bg.raycastTarget = false;
        bg.maskable = false;
    }
}
