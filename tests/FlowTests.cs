using System.IO;
using GameJamEngine;
using UnityEngine;
using Xunit;

public class FlowTests : World
{
    [Fact]
    public void LauncherLoadsTablesSetsUpAudioAndOpensSplash()
    {
        DataCache.tables = null;
        Make<Launcher>("Launcher");

        RunUntil(() => log.Contains("Scene Splash loaded"));

        string desc = DataCache.tables.TbGlobalStatic.DataList[0].ABOUTDESC;
        Assert.NotEmpty(desc);
        Assert.Contains(desc, File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "table_tbglobalstatic.json")));
        Singleton<AudioManager>.Instance.PlaySound(new AudioClip { name = "Ping" }, 1);
        Assert.Contains("Sound Ping at volume 1", log);
    }
}
