/*
 * Fills the about panel's description and version labels from the first row of the global static
 * data table on Awake, skipping any label that is unassigned.
 */
using UnityEngine;
using GameJamEngine;
using TMPro;
public class AboutPanelUI : BasePanelUI
{
    public TextMeshProUGUI descLabel;
    public TextMeshProUGUI versionLabel;
    // Start is called before the first frame update
    void Awake()
    {
        if (descLabel != null)
        {
            descLabel.text = DataCache.tables.TbGlobalStatic.DataList[0].ABOUTDESC;
        }

        if (versionLabel != null)
        {
            versionLabel.text = DataCache.tables.TbGlobalStatic.DataList[0].ABOUTVERSIONLOG;
        }
    }
}
