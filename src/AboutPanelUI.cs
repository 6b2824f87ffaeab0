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
            // Texts come from the first row of TbGlobalStatic, so DataCache must be set up before
            // this panel wakes.
            string str = DataCache.tables.TbGlobalStatic.DataList[0].ABOUTDESC;
            descLabel.text = str;
        }

        if (versionLabel != null)
        {
            string str = DataCache.tables.TbGlobalStatic.DataList[0].ABOUTVERSIONLOG;
            versionLabel.text = str;
        }
    }
}
