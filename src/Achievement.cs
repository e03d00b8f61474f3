/*
 * Holds the editor-set data for one achievement (texts, art, reward and the time mode it belongs
 * to), plus whether it has been earned; instances are read from AchievementMonitor's list by
 * index.
 */
using UnityEngine;

[System.Serializable]
public class Achievement
{
    [Tooltip("What this Achievement is called")]
    public string Title;
    [Tooltip("How to get this Achievement")]
    public string Description;
    [Tooltip("Minified Version of the Achievement")]
    public string MiniDescription;
    [Tooltip("Takes a Unicode for the achievement")]
    public string Art;
    [Tooltip("Takes a small sprite")]
    public Sprite MiniArt;
    [Tooltip("Full art for the Overlay")]
    public Sprite FullArt;
    [Tooltip("Amount of light bugs rewarded for completion")]
    public float Reward;
    [HideInInspector]
    public bool Achieved = false;
    [Tooltip("When this achievement can be achieved")]
    public GameManager.TimeMode timeToAchieve = GameManager.TimeMode.Day;
}
