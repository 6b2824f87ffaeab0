/*
 * Creates a RenderTexture, sets it as the camera's target and shows it in the RawImage, so the
 * camera's view appears in the UI.
 */
using GameJamEngine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Experimental.Rendering;

public class Camera2RawImage : MonoBehaviour
{
    public Vector2Int size = new Vector2Int(Screen.width, Screen.height);
    public int depth = 1;
    public Camera camera;
    public RawImage image;
    public UnityEngine.Experimental.Rendering.DefaultFormat format;
    // Start is called before the first frame update
    void Start()
    {
        ResetRenderTexture(true);
    }

    public void ResetRenderTexture(bool auto)
    {
        // If either reference is missing, it logs an error and leaves both the camera and the
        // image unchanged.
        if(camera==null|| image == null)
        {
            GameDebuger.LogError("Camera2RawImage error !");
            return;
        }
        if (auto)
        {
            // With auto, the texture matches the image rect truncated to whole pixels: a width of
            // 640.7 gives 640. Otherwise the size field is used as set.
            size = new Vector2Int((int)image.rectTransform.rect.width, (int)image.rectTransform.rect.height);
        }
        RenderTexture rt = new RenderTexture(size.x, size.y, depth, format);
        camera.targetTexture = rt;
        image.texture = rt;
    }
}
