/*
 * Base panel that shows or hides itself by toggling its GameObject's active state.
 */
using UnityEngine;
using DG.Tweening;

public class BasePanelUI : MonoBehaviour
{
    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
