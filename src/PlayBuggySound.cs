using UnityEngine;

public class PlayBuggySound : MonoBehaviour {

    // Update is called once per frame
    void Update () {
        SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, "ragdoll_walla1");
    }
}
