/*
 * Tests effect, camera, UI and helper components in the game. Each test builds objects through
 * World's Make, drives them with UnityHost.RunFrame or Run, and then reads transforms, flags, UI
 * text or the captured log. Tests that pass false to Make finish their setup and then call
 * SetActive(true) themselves.
 */
using System.Reflection;
using GameJamEngine;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

public class EffectTests : World
{
    /// <summary>
    /// Vectors count as equal when they are less than 0.01 apart, and a failure message shows both
    /// values.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);

    [Fact]
    public void HitEffectCrossfadesToHitAndPlaysItsSound()
    {
        Singleton<AudioManager>.Instance.Setup();
        HitEffComp hit = Make<HitEffComp>("HitEff");
        hit.gameObject.AddComponent<Animator>();
        hit.maskSound = new AudioClip { name = "HitSound" };
        // One frame lets Start run on the new components before Play is called.
        UnityHost.RunFrame(0.02f);

        hit.Play();
        Assert.Contains("HitEff animates hit", log);
        // Volume 1 is the source volume 1 times the master volume 1.
        Assert.Contains("Sound HitSound at volume 1", log);
    }

    [Fact]
    public void MaskBlocksClicksUntilLiftedAndOutlivesSceneLoads()
    {
        RCanvasController mask = Mask();
        Assert.False(mask.bg.raycastTarget);

        mask.ToMask();
        Assert.True(mask.bg.raycastTarget && mask.bg.maskable);
        Assert.Contains("RCanvas animates RCanvasToMask", log);
        Assert.Contains("Sound Mask at volume 1", log);
        // A Single-mode load destroys every root object that is not kept, so finding the same
        // instance alive afterwards shows the mask is kept.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Any");
        UnityHost.RunFrame(0.02f);
        Assert.Same(mask, RCanvasController.Instance);
        Assert.True(mask != null);

        mask.ToNoMask();
        Assert.False(mask.bg.raycastTarget || mask.bg.maskable);
        Assert.Contains("RCanvas animates RCanvasToNoMask", log);
        Assert.Contains("Sound NoMask at volume 1", log);
    }

    [Fact]
    public void ShurikenEffectIsDestroyedOnceItsParticlesAreDead()
    {
        CFX_AutoDestructShuriken effect = Make<CFX_AutoDestructShuriken>("Shuriken");
        ParticleSystem particles = effect.GetComponent<ParticleSystem>();
        particles.loop = false;
        particles.duration = 1;

        // At 0.02 s a frame, this is 45 frames, and the particle age reaches 0.9, short of the 1 s
        // duration, so the object must still exist.
        UnityHost.Run(0.9f);
        Assert.True(effect.gameObject != null);
        // The age is now 1.6, past the duration, so the particles are dead and the whole object is
        // gone.
        UnityHost.Run(0.7f);
        Assert.True(effect.gameObject == null);
    }

    [Fact]
    public void ShurikenEffectOnlyDeactivatesWhenAskedAndIsWatchedAgainWhenReused()
    {
        CFX_AutoDestructShuriken effect = Make<CFX_AutoDestructShuriken>("Shuriken");
        effect.OnlyDeactivate = true;
        // Stopping makes IsAlive false at once, so only the OnlyDeactivate path decides what
        // happens next.
        effect.GetComponent<ParticleSystem>().Stop();

        UnityHost.Run(0.6f);
        Assert.False(effect.gameObject.activeSelf);
        // The object is only deactivated, not destroyed: the component still compares unequal to
        // null.
        Assert.True(effect != null);
        // After reactivation the component must notice the dead particles again and deactivate the
        // object a second time.
        effect.gameObject.SetActive(true);
        UnityHost.Run(0.6f);
        Assert.False(effect.gameObject.activeSelf);
    }

    [Fact]
    public void LoopedEffectStopsAfterItsDurationAndStopsMoving()
    {
        CFX_AutoStopLoopedEffect effect = Make<CFX_AutoStopLoopedEffect>("Looped", false);
        effect.effectDuration = 0.5f;
        CFX_Demo_Translate move = effect.gameObject.AddComponent<CFX_Demo_Translate>();
        effect.gameObject.SetActive(true);
        ParticleSystem particles = effect.GetComponent<ParticleSystem>();

        // With effectDuration 0.5, the particles are still alive and the mover still enabled at
        // 0.4 s, and by 0.6 s both have stopped.
        UnityHost.Run(0.4f);
        Assert.True(particles.IsAlive(true) && move.enabled);
        UnityHost.Run(0.2f);
        Assert.False(particles.IsAlive(true) || move.enabled);
    }

    [Fact]
    public void EffectsTurnAndMove()
    {
        CFX_AutoRotate rotate = Make<CFX_AutoRotate>("Rotate");
        rotate.rotation = new Vector3(0, 90, 0);
        CFX_Demo_RandomDir randomDir = Make<CFX_Demo_RandomDir>("RandomDir");
        randomDir.min = new Vector3(0, 10, 0);
        randomDir.max = new Vector3(0, 20, 0);
        CFX_Demo_RandomDirectionTranslate scatter = Make<CFX_Demo_RandomDirectionTranslate>("Scatter");
        scatter.speed = 1;
        scatter.baseDir = new Vector3(1, 0, 0);
        scatter.gravity = true;
        CFX_Demo_Translate translate = Make<CFX_Demo_Translate>("Translate");
        translate.speed = 1;
        translate.rotation = Vector3.up;

        // Over 1 s: rotate turns 90 degrees about y; randomDir ends with a y angle inside its 10
        // to 20 range; scatter moves 1 unit along x at speed 1, falls by Physics.gravity.y, and
        // drifts randomly between 0 and about 1 on z; translate moves one unit along its own
        // forward.
        UnityHost.Run(1f);
        Assert.Equal(90f, rotate.transform.eulerAngles.y, 0.1f);
        Assert.InRange(randomDir.transform.eulerAngles.y, 9.99f, 20.01f);
        Assert.Equal(1f, scatter.transform.position.x, 0.01f);
        Assert.Equal(Physics.gravity.y, scatter.transform.position.y, 0.01f);
        Assert.InRange(scatter.transform.position.z, 0f, 1.01f);
        Near(translate.transform.rotation * Vector3.forward, translate.transform.position);
    }

    [Fact]
    public void CameraRotatesAroundItsCenterWhileTheSharedSwitchIsOn()
    {
        CFX_Demo_RotateCamera camera = Make<CFX_Demo_RotateCamera>("Camera");
        camera.rotationCenter = new GameObject("Center").transform;
        camera.transform.position = new Vector3(10, 0, 0);
        camera.speed = 90;

        // rotating is static, so this one switch governs every CFX_Demo_RotateCamera.
        CFX_Demo_RotateCamera.rotating = true;
        UnityHost.Run(1f);
        // At 90 degrees a second about a center at the origin, (10, 0, 0) turns a quarter turn
        // about y in 1 s and ends at (0, 0, -10).
        Near(new Vector3(0, 0, -10), camera.transform.position);
        CFX_Demo_RotateCamera.rotating = false;
        UnityHost.Run(1f);
        // No frame runs after the switch goes back on, so the position checked is still where the
        // camera stopped.
        CFX_Demo_RotateCamera.rotating = true;
        Near(new Vector3(0, 0, -10), camera.transform.position);
    }

    [Fact]
    public void CameraSnapsToItsTargetThenFollows()
    {
        Camera2DFollowTarget camera = Make<Camera2DFollowTarget>("Camera");
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(1, 2, 0);
        camera.SetTarget(target);
        // SetTarget moves the camera onto the target at once, before any frame runs.
        Near(target.position, camera.transform.position);

        camera.IsSmooth = false;
        camera.Offset = new Vector3(0, 0, -10);
        target.position = new Vector3(3, 4, 0);
        UnityHost.RunFrame(0.1f);
        // Without smoothing, the camera sits at the target plus Offset: (3, 4, 0) + (0, 0, -10).
        Near(new Vector3(3, 4, -10), camera.transform.position);
        camera.LockX = true;
        target.position = new Vector3(5, 6, 0);
        UnityHost.RunFrame(0.1f);
        // LockX keeps x at 3 while y follows the target to 6.
        Near(new Vector3(3, 6, -10), camera.transform.position);
        camera.LockX = false;
        camera.IsSmooth = true;
        target.position = new Vector3(13, 6, 0);
        UnityHost.RunFrame(0.1f);
        // With smoothing, one 0.1 s frame moves x from 3 to 5, a fifth of the way to the target at
        // 13.
        Near(new Vector3(5, 6, -10), camera.transform.position);
        camera.SetTarget(null);
        UnityHost.RunFrame(0.1f);
        // With no target, the camera stays where it was.
        Near(new Vector3(5, 6, -10), camera.transform.position);
    }

    [Fact]
    public void WallFollowsTheTargetsHeightOnly()
    {
        WallFollow wall = Make<WallFollow>("Wall");
        wall.transform.position = new Vector3(1, 0, 2);
        wall.Traget = new GameObject("Target").transform;
        wall.Traget.position = new Vector3(7, 5, 9);

        UnityHost.RunFrame(0.02f);
        // Only y is copied from the target; the wall keeps its own x of 1 and z of 2.
        Near(new Vector3(1, 5, 2), wall.transform.position);
    }

    [Fact]
    public void CameraAndImageShareARenderTextureOfTheImagesSize()
    {
        Camera2RawImage view = Make<Camera2RawImage>("View");
        view.camera = view.gameObject.AddComponent<Camera>();
        view.image = view.gameObject.AddComponent<RawImage>();
        view.image.rectTransform.rect = new Rect(0, 0, 320.7f, 200);
        // A second Camera2RawImage has an image but no camera, which should log the error checked
        // below.
        Make<Camera2RawImage>("NoCamera").image = view.image;

        UnityHost.RunFrame(0.02f);
        Assert.Same(view.camera.targetTexture, view.image.texture);
        // A rect 320.7 wide gives a 320-pixel texture, so the width is cut down, not rounded.
        Assert.Equal((320, 200), (view.camera.targetTexture.width, view.camera.targetTexture.height));
        Assert.Contains("Camera2RawImage error !", log);
    }

    [Fact]
    public void SpriteIsTheParentTextsSizePlusItsPadding()
    {
        TextMeshPro text = Make<TextMeshPro>("Label");
        text.rectTransform.rect = new Rect(0, 0, 4, 1);
        SpriteRenderAnchor2Text3D anchor = Make<SpriteRenderAnchor2Text3D>("Sprite", false);
        anchor.transform.SetParent(text.transform);
        SpriteRenderer sprite = anchor.gameObject.AddComponent<SpriteRenderer>();
        anchor.gameObject.SetActive(true);

        UnityHost.RunFrame(0.02f);
        // The sprite comes out one unit larger on each axis than the 4 by 1 text rect.
        Assert.Equal((5f, 2f), (sprite.size.x, sprite.size.y));
    }

    [Fact]
    public void DropdownSampleShowsTheSelectionOrTheError()
    {
        DropdownSample sample = Make<DropdownSample>("Sample");
        TextMeshProUGUI text = sample.gameObject.AddComponent<TextMeshProUGUI>();
        TMP_Dropdown without = new GameObject("Without").AddComponent<TMP_Dropdown>();
        TMP_Dropdown with = new GameObject("With").AddComponent<TMP_Dropdown>();
        foreach ((string field, object value) in new (string, object)[] { ("text", text), ("dropdownWithoutPlaceholder", without), ("dropdownWithPlaceholder", with) })
        {
            // The sample's text and dropdown fields are private, so reflection sets them.
            typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        }

        without.value = 2;
        with.value = 1;
        sample.OnButtonClick();
        // The dropdown values 2 and 1 appear in order in the selection text.
        Assert.Equal("Selected values:\n2 - 1", text.text);
        // A value of -1 on the dropdown with a placeholder makes the sample show an error instead.
        with.value = -1;
        sample.OnButtonClick();
        Assert.StartsWith("Error", text.text);
    }

    [Fact]
    public void DigitValidatorAppendsDigitsOnly()
    {
        TMP_DigitValidator validator = new TMP_DigitValidator();
        string text = "12";
        int pos = 2;

        // A digit is returned and inserted at pos, which then moves past it.
        Assert.Equal('3', validator.Validate(ref text, ref pos, '3'));
        Assert.Equal(("123", 3), (text, pos));
        // A non-digit returns '\0' and leaves both the text and pos unchanged.
        Assert.Equal('\0', validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal(("123", 3), (text, pos));
    }

    [Fact]
    public void PlayBGMPlaysItsSourceOnStart()
    {
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "Theme" };
        music.AddComponent<PlayBGM>();

        // Nothing plays before the first frame, so the sound must come from Start.
        Assert.Empty(log);
        UnityHost.RunFrame(0.02f);
        Assert.Contains("Sound Theme at volume 1", log);
    }

    [Fact]
    public void TilePositionsSnapToTheCellCornerAndRandomOneIsASign()
    {
        Tilemap tiles = Make<Tilemap>("Tiles");
        tiles.transform.position = new Vector3(0.5f, 0, 0);
        tiles.cellSize = new Vector3(2, 2, 1);
        // The map origin is at x 0.5 with 2 by 2 by 1 cells. The local point (3.2, -0.5, 0.4)
        // floors to cell (1, -1, 0), whose corner is at 0.5 + 2 = 2.5, -2 and 0.
        Near(new Vector3(2.5f, -2, 0), GlobalConst.placeToStdTilePos(new Vector3(3.7f, -0.5f, 0.4f), tiles));

        bool sawPlus = false, sawMinus = false;
        // In 200 draws, both signs should appear; if each sign is equally likely, missing one of
        // them has a chance of 2 to the power -199.
        for (int i = 0; i < 200; i++)
        {
            int sign = GlobalConst.randomOne();
            Assert.True(sign == 1 || sign == -1);
            sawPlus |= sign == 1;
            sawMinus |= sign == -1;
        }
        Assert.True(sawPlus && sawMinus);
    }
}
