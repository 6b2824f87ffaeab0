/*
 * Holds shared resource paths, the menu scene name and a hell-mode flag, plus small tile and
 * random helpers.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace GameJamEngine
{
public static class GlobalConst {
    public static string cloudBoxPath = "dialogBox/cloud";
    public static string balloonBoxPath = "dialogBox/balloon";
    public static string ladderBoxPath = "dialogBox/ladder";
    public static string stepBoxPath = "dialogBox/steps";
    public static string elasticBoxPath = "dialogBox/elasticpad";
    public static string explodeBoxPath = "dialogBox/exponsion";
    public static string defaultBoxPath = "dialogBox/defaultBox";

    public static string menuSceneName = "Menu";

    public static string playerPath = "player";

    public static string npcPath_folder = "NPCprefab";

    public static string npcWordsSumPath = "NPC_words_sum(2)";

    public static string npcSpritePath = "Prefabs/NPC/image/npc";



    /// <summary>
    /// Snaps a world position to its cell's origin: with one-unit cells at the origin, (2.7, 1.2,
    /// 0) lands in cell (2, 1, 0) and returns (2, 1, 0).
    /// </summary>
    public static Vector3 placeToStdTilePos(Vector3 pos, Tilemap stdTile) {
        return stdTile.CellToWorld(stdTile.WorldToCell(pos));
    }

    /// <returns>1 or -1</returns>
    public static int randomOne() {
        // The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1
        // with even odds.
        if(Random.Range(0,2) != 0) {
            return (1);
        } else {
            return (-1);
        }
    }

    public static bool IsHellMode = false;


}
}
