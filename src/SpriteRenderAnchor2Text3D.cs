/*
 * Resizes a sprite renderer every frame to a TextMeshPro text's rect plus _expendSize, so a
 * background tracks the text's bounds.
 */
using UnityEngine;
using TMPro;

public class SpriteRenderAnchor2Text3D : MonoBehaviour
{
    [Tooltip("扩展的尺寸")]
    public Vector2 _expendSize = Vector2.one;
    public SpriteRenderer _sr;
    public TextMeshPro _targetText;

    void Awake()
    {
        if(_sr==null)
        {
            _sr = transform.GetComponent<SpriteRenderer>();
        }

        if(_targetText==null && transform.parent!=null)
        {
            // GetComponentInParent checks this object before its ancestors.
            _targetText = transform.GetComponentInParent<TextMeshPro>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(_targetText!=null && _sr!=null)
        {
            // With the default padding, a text rect of 3 by 1 gives a sprite of 4 by 2.
            _sr.size = new Vector2(_targetText.rectTransform.rect.width, _targetText.rectTransform.rect.height) + _expendSize;
        }
    }
}
