/*
 * Publishes itself as a static Instance on Start. At game over it mutes the battle audio, plays
 * the over sound, opens the result panel and compares the score with the best score stored in
 * PlayerPrefs.
 */
using UnityEngine;
using TMPro;
using GameJamEngine;

public class BattleUI : MonoBehaviour
{
    public static BattleUI Instance;

    public BattleResultPanel _resultPanel;
    public AudioClip overSound;
    public AudioSource _as;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    public void ShowResultPanel(int score)
    {
        _as.mute = true;
        Singleton<AudioManager>.Instance.PlaySound(overSound, 1f);
        _resultPanel.Open();
        int bestScore = PlayerPrefs.GetInt("GameHisScore", 0);
        // A tie is not a record, and the best shown is the old value: a score of 120 over a best
        // of 100 shows 120 and 100.
        if (score > bestScore)
        {
            PlayerPrefs.SetInt("GameHisScore", score);
            _resultPanel.descLabel.text = string.Format("<b>恭喜打破历史记录！</b>\n本次分数：{0}\n历史最高：{1}", score, bestScore);
        }
        else
        { 
            _resultPanel.descLabel.text = string.Format("本次分数：{0}\n历史最高：{1}", score, bestScore);
        }
    }
}
