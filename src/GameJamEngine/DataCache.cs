using System.IO;
using System.Threading.Tasks;
using SimpleJSON;
using UnityEngine;

namespace GameJamEngine
{
    /// <summary>
    /// The config tables, read from StreamingAssets.
    /// </summary>
    public static class DataCache
    {
        public static cfg.Tables tables;

        /// <summary>
        /// Reads each table's JSON file off the frame thread.
        /// </summary>
        public static async Task Setup()
        {
            tables = await Task.Run(() => new cfg.Tables(file => JSON.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file + ".json")))));
        }
    }
}
