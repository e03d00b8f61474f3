/*
 * Plays the undo system sound whenever the Button on the same GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UndoButtonSound : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => { PlayClickSound(); });
    }

    void PlayClickSound()
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundType.System, "undo");
    }
}
