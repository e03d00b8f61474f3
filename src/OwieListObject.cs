/*
 * Shows one saved replay as a list row and starts its playback when the row is selected. Index
 * must be assigned before Start, which reads ReplaysFull[Index] to keep its Replay_ID and to fill
 * the title (height with a foot mark, then level) and the creation time in local date and time.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using VoxelBusters.NativePlugins;

public class OwieListObject : MonoBehaviour 
{
    [SerializeField]
    private Text m_Title;
    [SerializeField]
    private Text m_DateTime;
    [SerializeField]
    private Text m_Likes;

    #region Database

    [HideInInspector]
    public int Index;
    [SerializeField]
    private string ReplayID;
    private Replay m_Replay;

    // Use this for initialization
    void Start () 
    {
        ReplayID = ReplayManager.Instance.ReplaysFull[Index].Replay_ID;
        m_Title.text = ReplayManager.Instance.ReplaysFull[Index].Height + "' " + ReplayManager.Instance.ReplaysFull[Index].Level;
        m_DateTime.text = ReplayManager.Instance.ReplaysFull[Index].CreationDateTime.ToLocalTime().ToShortDateString() + " " + ReplayManager.Instance.ReplaysFull[Index].CreationDateTime.ToLocalTime().ToShortTimeString();
    }

    public void SelectReplay()
    {
        // With ShamReplay set, the replay is rebuilt through the web path from the ID prefixed
        // with "#"; otherwise it is fetched by ID, and its Level string must match a LevelArt
        // name, since Enum.Parse throws otherwise. Both paths set currentArt before switching to
        // the Replay state.
        if(GameManager.Instance.ShamReplay)
        {
            ReplayManager.Instance.HashFromWeb = "#" + ReplayID;
            ReplayManager.Instance.CreateWebReplay();
            LevelManager.Instance.currentArt = ReplayManager.Instance.WebReplay.Level;
        }
        else
        {
            ReplayManager.Instance.CurrentReplay = ReplayManager.Instance.RetrieveReplay(ReplayID);
            LevelManager.Instance.currentArt = (LevelManager.LevelArt)System.Enum.Parse(typeof(LevelManager.LevelArt), ReplayManager.Instance.CurrentReplay.Level);
        }
        GameManager.Instance.SetState(GameManager.GameState.Replay);
    }    

    #endregion
}
