/*
 * Entering the state plays the player's waitingSound on the voice channel, but only while the HUD
 * reports the Playing state.
 */
using UnityEngine;

public class PlayWaitingSound : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (HUDManager.Instance.GetState() == HUDManager.HUDState.Playing)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, animator.GetComponent<Player_FSM_Handler>().waitingSound);
        }
    }
}
