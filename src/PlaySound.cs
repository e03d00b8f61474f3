/*
 * Entering the state plays soundName through SoundManager on the chosen channel, which is SFX by
 * default.
 */
using UnityEngine;

public class PlaySound : StateMachineBehaviour {
    public string soundName;
    public SoundManager.SoundType _type = SoundManager.SoundType.SFX;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SoundManager.Instance.PlaySound(_type, soundName);
    }
}
